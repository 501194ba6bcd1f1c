/*
 * A shop pickup: when the player touches it, it pauses the game and asks for a connection check.
 * On success it opens the shop, and on failure it resumes the game and removes itself.
 */
using UnityEngine;

public class ShopController : MonoBehaviour, IConnectionCallable
{
	void OnTriggerEnter(Collider other){
		if (other.gameObject.CompareTag ("Player")) {
			OpenShop ();
		}
	}

	void OpenShop(){
		Time.timeScale = 0;
		ConnectionController.current.WhenHasConnectionRun (this);
	}

	public void OnConnectionSucceded(){
		GameObject.Find ("ShopCanvas").GetComponent<ShopCanvasManager> ().OpenShop (gameObject);
		// This cancels the TimedObject's pending destruction, so the cube remains while the shop
		// is open and CloseShop destroys it.
		GetComponent<TimedObject> ().CancelInvoke ();
	}

	public void OnConnectionFailed(){
		Time.timeScale = 1;
		Destroy (gameObject);
	}
}
