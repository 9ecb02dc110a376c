/*
 * Declares a component holding a HUD text reference and a private integer.
 */
using UnityEngine;

public class myTimer : MonoBehaviour 
{
	public HUDText myTextTimer; 
	private int timerValue;

	void Awake () 
	{
	}

	public void StartTimer()
	{
	}
}
