/*
 * Destroys its object timeout seconds after each time it is enabled.
 */
using UnityEngine;

public class TimedObjDestroyer : MonoBehaviour
{
	public float timeout = 22.0f;

	void OnEnable(){
		Invoke("DestroyObj",timeout);
	}

	void DestroyObj(){
		Destroy(gameObject);
	}
}
