/*
 * Holds two public timer flags and has no behavior of its own.
 */
using UnityEngine;

public class timerCheck : MonoBehaviour {
	public bool runningTimer1;
	public bool runningTimer2;

}
