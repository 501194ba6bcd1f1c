/*
 * Moves the player 5 units down when it enters this trigger and 5 units up when it leaves. Because
 * the two shifts cancel, one entry and one exit leave the player's height unchanged apart from its
 * own movement.
 */
using UnityEngine;

public class SeaTrgiggerController : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.CompareTag("Player") )
        {
            Transform playerTransform = collider.gameObject.transform;
            Vector3 newPosition = new Vector3(playerTransform.position.x, playerTransform.position.y - 5, playerTransform.position.z);
            playerTransform.position = newPosition;
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.CompareTag("Player"))
        {
            Transform playerTransform = collider.gameObject.transform;
            Vector3 newPosition = new Vector3(playerTransform.position.x, playerTransform.position.y + 5, playerTransform.position.z);
            playerTransform.position = newPosition;
        }
    }
}
