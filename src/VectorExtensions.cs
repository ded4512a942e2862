/*
 * Extension methods that build new vectors from existing ones by zeroing or dropping components,
 * replacing a single component, or converting between Vector2, Vector3 and Vector4. Each returns a
 * new value and leaves its argument unchanged, since Unity vectors are structs.
 */
using UnityEngine;

// some of these are very useful to know in other scripts
public static class VectorExtensions
{
    public static Vector2 xy(this Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }

    public static Vector3 WithX(this Vector3 v, float x)
    {
        return new Vector3(x, v.y, v.z);
    }

    public static Vector3 WithY(this Vector3 v, float y)
    {
        return new Vector3(v.x, y, v.z);
    }

    public static Vector3 WithZ(this Vector3 v, float z)
    {
        return new Vector3(v.x, v.y, z);
    }

    public static Vector2 WithX(this Vector2 v, float x)
    {
        return new Vector2(x, v.y);
    }

    public static Vector2 WithY(this Vector2 v, float y)
    {
        return new Vector2(v.x, y);
    }

    public static Vector3 WithZ(this Vector2 v, float z)
    {
        return new Vector3(v.x, v.y, z);
    }

    /// <summary>
    /// XZ stays three-dimensional with y set to 0, which projects onto the horizontal plane,
    /// whereas XZ2 packs x and z into a Vector2.
    /// </summary>
    public static Vector3 XZ(this Vector3 v)
    {
        return new Vector3(v.x, 0, v.z);
    }

    public static Vector2 XZ2(this Vector3 v)
    {
        // The Vector3 built here converts implicitly to Vector2 by keeping its x and y, which hold
        // v.x and v.z.
        return new Vector3(v.x, v.z);
    }

    public static Vector3 XYZ(this Vector4 v)
    {
        return new Vector3(v.x, v.y, v.z);
    }
}
