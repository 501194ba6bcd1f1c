/*
 * Fires a copy of the ball prefab along this object's forward axis every spawnTime seconds and
 * destroys each copy after duration seconds, until CancelGunFire stops the repeat.
 */
using UnityEngine;

public class GunController : MonoBehaviour
{
	public float spawnTime = 3.0f;
	public GameObject ball;
	public float speed = 1000.0f;
	public float duration = 3.0f;
	// Use this for initialization
	void Start () {
		InvokeRepeating("Spawn", spawnTime, spawnTime);
	}

	void Spawn () {	
		// While the game is paused at time scale zero the shot is skipped, but the repeating
		// schedule keeps running.
		if (Time.timeScale != 0) {
			GameObject newBullet =  Instantiate (ball, transform.position, transform.rotation);
			newBullet.GetComponent<Rigidbody> ().AddForce (transform.forward * speed);
			Destroy (newBullet, duration);
		}
	}

	public void CancelGunFire(){
		CancelInvoke ("Spawn");
	}
}
