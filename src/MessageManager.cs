using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a message on its Text for 5 seconds of real time, since the shop freezes scaled time.
/// </summary>
public class MessageManager : MonoBehaviour
{
	public static MessageManager current;

	Text messageText;
	float hideTime;

	void Awake (){
		current = this;
		messageText = GetComponent<Text> ();
		messageText.enabled = false;
	}

	void Update (){
		if (messageText.enabled && Time.realtimeSinceStartup >= hideTime) {
			messageText.enabled = false;
		}
	}

	public void ShowMessage5sn (string message){
		messageText.text = message;
		messageText.enabled = true;
		hideTime = Time.realtimeSinceStartup + 5f;
	}
}
