/*
 * Drops spiders from a helicopter. StartEnemyManager schedules one Spawn per attack point. Each
 * Spawn takes a pooled spider at the start point, gives it the end point and the next attack point
 * in turn, and sends it down. Disabling the object cancels any spawns still pending.
 */
using UnityEngine;

public class HelicopterEnemyManager : MonoBehaviour
{
	public GameObject spider;

	public Transform hStartPoint;
	public Transform hEndPoint;
	public float spawnTime = 4.0f;         

	public Transform[] spawnPoints;
	int attackPointCounter;

	void OnDisable(){
		StopEnemyManager ();
	}

	public void SetHeliPoints(HeliPoints heliPoints){
		this.hStartPoint = heliPoints.hStart;
		this.hEndPoint = heliPoints.hEnd;
		this.spawnPoints = heliPoints.attackPoints;
	}

	void Start () {
		attackPointCounter = 0;
	}

	void Spawn (){
		if (Time.timeScale != 0) {
			GameObject enemy = ObjectPooler.current.UseObjectWithNoParent ("Spider",hStartPoint.position,hStartPoint.rotation);
			SpiderController spiderController = enemy.GetComponent<SpiderController>();

			spiderController.SethPoints (hEndPoint,spawnPoints[attackPointCounter]);
			attackPointCounter++;
			// Wrapping the index back to zero cycles through the attack points, so a later round
			// starts again at the first one.
			if (attackPointCounter >= spawnPoints.Length) {
				attackPointCounter = 0;
			}
			spiderController.GoDown ();
		} 
	}

	public void StartEnemyManager(){		
		// Schedules one spawn per point at spawnTime multiples: with three points and 4 seconds,
		// spiders come at 4, 8 and 12 seconds.
		for (int i = 1; i < spawnPoints.Length+1; i++) {			
			Invoke ("Spawn",spawnTime*i);
		}
	}

	public void StopEnemyManager(){
		CancelInvoke ("Spawn");
	}
}
