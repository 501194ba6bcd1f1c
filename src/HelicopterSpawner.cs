/*
 * Spawns helicopters toward this object's HeliPoints destination. Spawning runs every spawnTime
 * seconds while the component is enabled, and at most maxHelicopterCount helicopters are counted
 * as present. When the player enters the trigger, spawning stops, every child is deactivated and
 * the component disables itself. The counter is lowered from outside through
 * DecreaseHeliCountOnTerrain.
 */
using UnityEngine;

public class HelicopterSpawner : MonoBehaviour
{
	public float spawnTime = 13f; 

	public int maxHelicopterCount = 1;
	int helicopterCountOnTerrain;

	HeliPoints helicopterPoints;

	void Awake(){
		helicopterPoints = GetComponent<HeliPoints> ();
	}

	void Start () {
		helicopterCountOnTerrain = 0;
	}

	/// <summary>
	/// Spawning restarts on every enable, which is how the activator's setting of enabled to true
	/// starts it.
	/// </summary>
	void OnEnable(){
		StartSpawner ();
	}

	private void StartSpawner(){
		InvokeRepeating("Spawn", spawnTime, spawnTime);
	}

	void Spawn ()
	{        
		if (Time.timeScale == 0) {
			return;
		}

		// The count rises before creation, so it counts requested helicopters against the limit.
		if (helicopterCountOnTerrain < maxHelicopterCount) {
			++helicopterCountOnTerrain;
			CreateHelicopter (helicopterPoints,1);
		}
	}


	void OnTriggerEnter(Collider other){
		if (other.gameObject.CompareTag ("Player")) {	
			StopSpawner ();
			DisableAllChildren ();
			// This disables this same component, so a later enable runs OnEnable and schedules
			// spawning again.
			GetComponent<HelicopterSpawner> ().enabled = false;
		}
	}

	public void StopSpawner(){
		CancelInvoke ("Spawn");
	}

	void DisableAllChildren(){		
		// The counter is zeroed inside the loop, so with no children it keeps its value.
		for(int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild (i).gameObject.SetActive (false);       
			helicopterCountOnTerrain = 0;
		}
	}

	void CreateHelicopter(HeliPoints heliPoints,int terrainNo){
		
		// The helicopter starts 600 units further along world z than the destination; for a
		// destination at z = 100 it appears at z = 700.
		Vector3 helicopterStartPoint = new Vector3 (heliPoints.destinationPoint.position.x,heliPoints.destinationPoint.position.y,
			heliPoints.destinationPoint.position.z + 600f);		
		GameObject newHelicopter = ObjectPooler.current.UseObject("Helicopter",helicopterStartPoint,
			heliPoints.destinationPoint.rotation,heliPoints.destinationPoint);
		
		HelicopterController helicopterController = newHelicopter.GetComponent<HelicopterController> ();
		HelicopterEnemyManager helicopterEnemyManager = newHelicopter.GetComponent<HelicopterEnemyManager> ();
		helicopterEnemyManager.SetHeliPoints (heliPoints);

		helicopterController.SetDestinationPoint (heliPoints.destinationPoint);
		helicopterController.SetCreatedOnTerrain (terrainNo);
		helicopterController.StartFlying ();
	}

	public void DecreaseHeliCountOnTerrain(){
		--helicopterCountOnTerrain;
	}
}
