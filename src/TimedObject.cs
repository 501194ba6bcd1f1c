/*
 * Destroys its object 22 seconds after Start, unless the pending DestroyObj invoke is cancelled.
 */
using UnityEngine;

public class TimedObject : MonoBehaviour
{
	void Start () {
		DestroyAfter ();
	}

	public void  DestroyAfter(float timeout=22.0f){
		Invoke("DestroyObj",timeout);
	}

	void DestroyObj(){
		Destroy(gameObject);
	}
}
