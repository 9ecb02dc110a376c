/*
 * When a ball enters, every Block under allBlocks turns blue.
 */
using UnityEngine;

public class TriggerAllBlue : MonoBehaviour
{
	public GameObject allBlocks;
	public Component[] myBlocks;
	
	public void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.CompareTag ("Ball")) {
			myBlocks = allBlocks.GetComponentsInChildren<Block> ();
			
			foreach (Block block in myBlocks) {
				block.StartCoroutine ("ConvertAllToBlue");
			}
			
			// The trigger removes itself, so it fires only once.
			Destroy (gameObject);
		}
	}
}
