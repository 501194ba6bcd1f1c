using UnityEngine;

/// <summary>
/// Switches between its two cameras: the one on goes off and the other comes on.
/// </summary>
public class CameraSwitcher : MonoBehaviour
{
	public Camera camera1;
	public Camera camera2;

	public void SwitchCamera (){
		camera1.enabled = !camera1.enabled;
		camera2.enabled = !camera1.enabled;
	}
}
