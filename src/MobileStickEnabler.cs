/*
 * Shows the on-screen joystick and its image only while accelerometer steering is off. It reads
 * the setting from GameSysInfo.current at Start, and SetEnablement can be called again when the
 * setting changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class MobileStickEnabler : MonoBehaviour {

    public Image image;
    public Joystick joystick;

    void Start(){
        
        SetEnablement(GameSysInfo.current.IsAccelerometerActivated());
    }

    public void SetEnablement(bool enablement)
    {
        image.enabled = !enablement;
        joystick.enabled = !enablement;
    }

}
