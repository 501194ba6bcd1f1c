/*
 * Drives one helicopter through a small state machine. StartFlying begins the run. Update then
 * moves the helicopter to its destination and starts the HelicopterEnemyManager on the same object
 * once. Forty seconds later it begins backing away along its forward axis with no further change
 * of state. Every step is skipped while the time scale is zero.
 */
using UnityEngine;

public class HelicopterController : MonoBehaviour
{
	public float speed = 50f;
	public Transform destinationPoint;

	/// <summary>
	/// This value is compared against a squared distance, so arrival means being within about 1.58
	/// units (the square root of 2.5).
	/// </summary>
	float distance = 2.5f;

	public enum HelicopterState {INIT, FLYING, AT_DESTINATION, WAITING, GOING_AWAY};
	HelicopterState helicopterState;

	bool isWaiting;

	HelicopterEnemyManager helicopterEnemyManager;

	int createdOnTerrain;

	void Awake()
	{
		helicopterState = HelicopterState.INIT;
		helicopterEnemyManager = GetComponent<HelicopterEnemyManager> ();
	}

	// Update is called once per frame
	void Update () {
		if (Time.timeScale == 0)
			return;

		if(helicopterState.Equals (HelicopterState.FLYING)){
			if ((transform.position - destinationPoint.position).sqrMagnitude > distance) {
				transform.position = Vector3.MoveTowards (transform.position, destinationPoint.position, speed * Time.deltaTime);
			} else {
				helicopterState = HelicopterState.AT_DESTINATION;
			}
		}

		// The states are checked in sequence within one Update, so the frame that reaches the
		// destination also starts the enemy manager and enters WAITING.
		if(helicopterState.Equals (HelicopterState.AT_DESTINATION)){			
			helicopterEnemyManager.StartEnemyManager ();
			helicopterState = HelicopterState.WAITING;
		}

		// isWaiting stops a new GoAway invoke from being scheduled on every frame spent in
		// WAITING.
		if (helicopterState == HelicopterState.WAITING && !isWaiting) {
			isWaiting = true;
			Invoke ("GoAway", 40.0f);
		}

		if(helicopterState == HelicopterState.GOING_AWAY){
			// Subtracting forward moves the helicopter backwards at 80 units per second, scaled by
			// frame time.
			transform.position -= transform.forward * 80 * Time.deltaTime;
		}

	}

	public void SetDestinationPoint(Transform destinationPointValue){
		destinationPoint = destinationPointValue;
	}

	public void SetCreatedOnTerrain(int terrainNo){
		createdOnTerrain = terrainNo;
	}

	public void StartFlying(){
		helicopterState = HelicopterState.FLYING;
	}

	void GoAway(){
		helicopterState = HelicopterState.GOING_AWAY;
	}
		
}
