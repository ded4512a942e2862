// The attribute kinds that enemies carry and projectiles must match to damage them
public enum DamageAttribute
{
    Physical,
    Fire,
    Ice,
    Electric,
    Armored
}
