// Part of the replacement for the Path Creator core (written from its callers).
namespace PathCreation
{
    public enum PathSpace
    {
        xyz,
        xy,
        xz
    }
}
