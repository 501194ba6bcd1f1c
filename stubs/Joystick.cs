// Stand-in for Standard Assets' on-screen stick (UnityStandardAssets.CrossPlatformInput.Joystick):
// MobileStickEnabler only switches it on and off; there is no touch input here.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class Joystick : MonoBehaviour { }
}
