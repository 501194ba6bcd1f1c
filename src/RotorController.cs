/*
 * Spins the object about its local y axis by angle degrees each physics step.
 */
using UnityEngine;

public class RotorController : MonoBehaviour
{
	public float angle = 4.0f;

	void FixedUpdate () {
		transform.Rotate(0,angle,0);
	}
}
