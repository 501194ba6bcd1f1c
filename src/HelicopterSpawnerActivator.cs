/*
 * Enables the assigned spawner when the player enters this trigger.
 */
using UnityEngine;

public class HelicopterSpawnerActivator : MonoBehaviour
{
	public HelicopterSpawner spawner = null;

	void OnTriggerEnter(Collider other){
		if (other.gameObject.CompareTag ("Player")) {
			spawner.enabled = true;
		}
	}
}
