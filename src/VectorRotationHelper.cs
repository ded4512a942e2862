using UnityEngine;

// very useful for turning physics based direction into an angle that can be aligned with path follower, and potentially
// anything that can be aligned with physics based movement (projectiles would maybe benefit?)
public static class VectorRotationHelper
{
    public static void AlignRotationWithVector(Transform toRotate, Vector3 targetVector)
    {
        // Turns the object so its local up axis points along targetVector. The change is applied
        // before the current rotation, so it works in world space.
        toRotate.rotation = Quaternion.FromToRotation(toRotate.up, targetVector) * toRotate.rotation;
    }
}
