using PathCreation;
using PathCreation.Examples;
using UnityEngine;

// Extends the functionality of 2D Path Creator to move the enemy on the track, and rotate the enemy if desired
public class EnemyPathFollower : PathFollower
{
	[HeaderAttribute("Pathing Parameters")]
	[TooltipAttribute("Determines if the enemy will turn to face the direction they're moving in or not rotate")]
	public bool rotateOnPath;
	// Primes the component for runtime by adding a function that runs when the path is changed
	protected override void Start ()
    {
		// The path-changed handler is subscribed only if a path is assigned by the time Start
		// runs.
		if (pathCreator != null)
        {
			// Subscribed to the path changed event so that if the path is changed the enemy position can be updated accordingly
			pathCreator.pathUpdated += OnPathChanged;
		}
	}
	
	// Updates the position of the enemy along the defined track
	protected override void Update ()
    {
		if (pathCreator != null)
        {
			// Speed is distance along the path per second. For example, speed 2 over a 0.5 s frame
			// advances 1 unit.
			distanceTravelled += speed * Time.deltaTime;
			// endOfPathInstruction decides what happens once distanceTravelled passes the end of
			// the path.
			transform.position = pathCreator.path.GetPointAtDistance(distanceTravelled, endOfPathInstruction);
			
			// Determine whether to rotate the sprite in accordance to the track or not
			if(rotateOnPath)
            {
				transform.rotation = pathCreator.path.GetRotationAtDistance(distanceTravelled, endOfPathInstruction);
				
				// The slope of the track is represented by a direction vector in world space, which is saved and then used to rotate the object back to its original upright rotation
				Vector3 slopeVector = transform.forward;
				
				// This assumes the original rotation of the object is an upright orientation
				transform.rotation = Quaternion.identity;
				
				// Using the previous slopeVector, the object is rotated to the appropriate relative rotation
				VectorRotationHelper.AlignRotationWithVector(transform, slopeVector);
			}
        }
    }
}
