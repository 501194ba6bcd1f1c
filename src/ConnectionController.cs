/*
 * Reports connectivity through a static instance. WhenHasConnectionRun reads
 * Application.internetReachability once and synchronously calls exactly one of the callable's two
 * methods.
 */
using UnityEngine;

public class ConnectionController : MonoBehaviour
{
	public static ConnectionController current;

	void Awake (){
		current = this;
	}

	public void WhenHasConnectionRun (IConnectionCallable callable){
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			callable.OnConnectionFailed ();
		} else {
			callable.OnConnectionSucceded ();
		}
	}
}
