/*
 * Pans the camera sideways between fixed x positions while this object overlaps trigger zones
 * tagged a1 to a4. When it leaves a zone, it enables or disables the CamArea box colliders. Each
 * physics step inside a zone starts a coroutine that moves the camera one SmoothDamp step toward
 * that zone's x target, so the pan only advances while the overlap lasts. All four targets share
 * the velocity field, so a new target picks up the current motion.
 */
using UnityEngine;
using System.Collections;

public class cameraMove : MonoBehaviour
{
		public Player myPlayer;
		public GameObject myCamera;
		public GameObject CamArea1from2;
		public GameObject CamArea2from1;
		public GameObject CamArea2from3;
		public GameObject CamArea3from2;
		public float smoothTime;
		public Vector2 velocity;

		void Awake()
		{
		}
		/// <summary>
		/// The targets are x 2.86 for a1 and a4, 0 for a2 and 5.8 for a3; y and z are kept as they
		/// are.
		/// </summary>
		void OnTriggerStay(Collider col)
		{
				//pan camera
				if (col.gameObject.tag == "a1") {
						print ("entered a1");
						StartCoroutine ("triggerA1");
				}
				if (col.gameObject.tag == "a2") {
						print ("entered a2");
						StartCoroutine ("triggerA2");
				}
				if (col.gameObject.tag == "a3") {
					print ("entered a3");
					StartCoroutine ("triggerA3");
				}
				if (col.gameObject.tag == "a4") {
					print ("entered a4");
					StartCoroutine ("triggerA4");
				}
		}

		/// <summary>
		/// Leaving a zone switches which CamArea colliders are solid. For example, leaving a2 turns
		/// off CamArea1from2 and CamArea3from2 and turns on CamArea2from1.
		/// </summary>
		void OnTriggerExit(Collider col)
		{
				//disables box if layers are crossed
				if (col.gameObject.tag == "a1") {
						print ("left a1");
						CamArea2from1.gameObject.GetComponent<BoxCollider> ().enabled = false;
						CamArea1from2.gameObject.GetComponent<BoxCollider> ().enabled = true;
						CamArea3from2.gameObject.GetComponent<BoxCollider> ().enabled = true;
				}
				if (col.gameObject.tag == "a2") {
						print ("left a2");
						CamArea1from2.gameObject.GetComponent<BoxCollider> ().enabled = false;
						CamArea3from2.gameObject.GetComponent<BoxCollider> ().enabled = false;
						CamArea2from1.gameObject.GetComponent<BoxCollider> ().enabled = true;
				}
				if (col.gameObject.tag == "a3") {
						print ("left a3");
						CamArea3from2.gameObject.GetComponent<BoxCollider> ().enabled = false;
						CamArea1from2.gameObject.GetComponent<BoxCollider> ().enabled = false;
						CamArea2from3.gameObject.GetComponent<BoxCollider> ().enabled = true;
				}
				if (col.gameObject.tag == "a4") {
						print ("left a4");
						CamArea2from3.gameObject.GetComponent<BoxCollider> ().enabled = false;
						CamArea1from2.gameObject.GetComponent<BoxCollider> ().enabled = true;
						CamArea3from2.gameObject.GetComponent<BoxCollider> ().enabled = true;
				}
		}

private IEnumerator  triggerA1() {
		// Only the single assignment before the yield moves the camera; the one-second wait after
		// it changes nothing.
		myCamera.transform.position = new Vector3 (Mathf.SmoothDamp (myCamera.transform.position.x,new Vector3 (2.86f, 0f, 0f).x, ref velocity.x, smoothTime), myCamera.transform.position.y, myCamera.transform.position.z);
		yield return new WaitForSeconds (1);
	}

	private IEnumerator  triggerA2() {
		myCamera.transform.position = new Vector3 (Mathf.SmoothDamp (myCamera.transform.position.x,new Vector3 (0f, 0f, 0f).x, ref velocity.x, smoothTime), myCamera.transform.position.y, myCamera.transform.position.z);
		yield return new WaitForSeconds (1);
	}

	private IEnumerator triggerA3() {
		myCamera.transform.position = new Vector3 (Mathf.SmoothDamp (myCamera.transform.position.x,new Vector3 (5.8f, 0f, 0f).x, ref velocity.x, smoothTime), myCamera.transform.position.y, myCamera.transform.position.z);
		yield return new WaitForSeconds (1);
	}

	private IEnumerator  triggerA4() {
		myCamera.transform.position = new Vector3 (Mathf.SmoothDamp (myCamera.transform.position.x,new Vector3 (2.86f, 0f, 0f).x, ref velocity.x, smoothTime), myCamera.transform.position.y, myCamera.transform.position.z);
		yield return new WaitForSeconds (1);
	}
}
