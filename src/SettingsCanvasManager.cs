/*
 * Keeps the gyro toggle in step with the accelerometer setting held by GameSysInfo and shows or
 * hides the on-screen stick to match. The sound toggle only logs its state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events; 
using UnityEngine.SceneManagement;

public class SettingsCanvasManager : MonoBehaviour {
	public Toggle gyroSwitch;
	public Toggle soundSwitch;


	public void Init () {
		gyroSwitch.isOn = GameSysInfo.current.IsAccelerometerActivated ();
		SetMobileStick (gyroSwitch.isOn);	
	}

	public void OnSoundSwitchChanged (){
		Debug.Log ("sound  "+soundSwitch.isOn);
	}

	public void OnGyroSwitchChanged (){
		Debug.Log ("gyro  "+gyroSwitch.isOn);
		GameSysInfo.current.ChangeAcclerometerStatus (gyroSwitch.isOn);
		// The stick follows the status GameSysInfo reports after the change, not the raw toggle
		// value.
		SetMobileStick (GameSysInfo.current.IsAccelerometerActivated ());
	}

	private void SetMobileStick(bool enablement){
		// The stick object is looked up by name on every call.
		GameObject.Find ("MobileSingleStickControl").GetComponent<MobileStickEnabler> ().SetEnablement (enablement);
	}
}
