using UnityEngine;

public class TimedObject : MonoBehaviour
{
	public void  DestroyAfter(float timeout=22.0f){
		Invoke("DestroyObj",timeout);
	}

	void DestroyObj(){
		Destroy(gameObject);
	}
}
