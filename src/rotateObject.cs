/*
 * Spins the object about its local z axis at degreesPerSecond, independent of frame rate.
 */
using UnityEngine;

public class rotateObject : MonoBehaviour
{
	public float degreesPerSecond;
	public bool RotateLeft;
	public bool RotateRight;

	private Vector3 rotationOrientation;

		void Awake(){
		// RotateLeft wins if both flags are set; with neither set, it defaults to left about the
		// forward axis.
		if (RotateLeft){
			RotateRight = false;
			rotationOrientation = Vector3.forward;
		}else if (RotateRight){
			RotateLeft = false;
			rotationOrientation = Vector3.back;
		}else{
			RotateRight = false;
			RotateLeft = true;
			rotationOrientation = Vector3.forward;
		}
	}

	void Update(){
		//calls rotation function
				transform.Rotate (rotationOrientation * degreesPerSecond * Time.deltaTime, Space.Self);
	}
}
