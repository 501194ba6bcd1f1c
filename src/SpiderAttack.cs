/*
 * Makes a spider damage the player while the player is inside its trigger, at most once every
 * timeBetweenAttacks seconds and only while the spider has health. Each hit spawns blood where a
 * forward ray lands. Once the player's health reaches zero, the animator receives the playerDead
 * trigger.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement; 

public class SpiderAttack : MonoBehaviour
{  
	public float timeBetweenAttacks = 0.5f;       
	public int attackDamage = 5;

	GameObject player;                
	DinasourHealth playerHealth;      
	SpiderHealth enemyHealth;  
	Animator anim;
	bool playerInRange;              
	/// <summary>
	/// The timer keeps growing while the player is out of range, so a player entering range after a
	/// pause between attacks is hit on the next frame.
	/// </summary>
	float timer;
	public GameObject blood;

	void Awake (){
		player = GameObject.FindGameObjectWithTag ("Player");
		playerHealth = player.GetComponent <DinasourHealth> ();
		enemyHealth = GetComponent <SpiderHealth>();
		anim = GetComponentInChildren<Animator> ();
		playerInRange = false;   
	}

	void OnTriggerEnter (Collider other)
	{	       
		if(other.gameObject.CompareTag ("Player"))
		{
			playerInRange = true;			
		}
	}


	void OnTriggerExit (Collider other)
	{
		if(other.gameObject.CompareTag ("Player"))
		{
			playerInRange = false;			
		}
	}

	void CreateParticle(){
		RaycastHit hit;
		// Blood is placed only if the forward ray hits something, with its up axis turned to the
		// surface normal.
		if (Physics.Raycast (transform.position, transform.forward, out hit)) {
			Quaternion rot = Quaternion.FromToRotation (Vector3.up, hit.normal);
			Instantiate (blood, hit.point, rot);
		}
	}

	void Update ()
	{
		timer += Time.deltaTime;

		// Pausing blocks attacks, but the timer still advances by the unscaled-to-zero deltaTime,
		// which is zero while paused.
		if(Time.timeScale != 0 && timer >= timeBetweenAttacks && playerInRange && enemyHealth.currentHealth > 0)
		{			
			SpiderAttackAct ();
		}

		// This condition is checked every frame, so the trigger is set again on each frame after
		// the player dies.
		if(playerHealth.currentHealth <= 0)
		{
			anim.SetTrigger ("playerDead");
		}		
	}

	void SpiderAttackAct (){
		// Resetting the timer first starts the next cooldown even when the player is already dead
		// and no damage is dealt.
		timer = 0f;

		if(playerHealth.currentHealth > 0)
		{
			Debug.Log ("Enemy:   +++++ "+gameObject.name);			

			playerHealth.TakeDamage (attackDamage);
			CreateParticle ();
		}
	}
}
