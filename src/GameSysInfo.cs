/*
 * Keeps one persistent instance, reached through current, that loads and stores whether
 * accelerometer steering is on, using the PlayerPrefs key "gyroactive". It also keeps the device
 * screen from sleeping.
 */
using UnityEngine;
public class GameSysInfo : MonoBehaviour
{
    public static GameSysInfo current;

    bool isAccelerometerActivated;

    /// <summary>
    /// The first instance survives scene loads. Later copies from reloaded scenes destroy
    /// themselves, so current stays the first one.
    /// </summary>
    void Awake()
    {
        if (current == null)
        {
            DontDestroyOnLoad(gameObject);
            RunOnlyOnce();
            current = this;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            
        }
        else if (current != this)
        {
            Destroy(gameObject);
        }

    }

    /// <summary>
    /// gyroactive is 0 only when the key was never set, because GetInt returns 0 for a missing key,
    /// and that first run stores -1. From then on -1 means off and any other value means on.
    /// </summary>
    private void RunOnlyOnce()
    {
        int gyroactive = PlayerPrefs.GetInt("gyroactive");
        if (gyroactive == 0)
        {
            //first time running
            PlayerPrefs.SetInt("gyroactive", -1);
            isAccelerometerActivated = false;
        }
        else
        {
            if(gyroactive == -1){
                isAccelerometerActivated = false;
            }else{
                isAccelerometerActivated = true;
            }
        }
    }

    public bool IsAccelerometerActivated()
    {
        return isAccelerometerActivated;
    }

    /// <summary>
    /// Enabling requires device accelerometer support. Asking to enable on a device without one
    /// stores -1 and leaves steering off.
    /// </summary>
    public void ChangeAcclerometerStatus(bool enable)
    {
        if (enable && SystemInfo.supportsAccelerometer)
        {
            PlayerPrefs.SetInt("gyroactive", 1);
            isAccelerometerActivated = true;
        }
        else
        {
            PlayerPrefs.SetInt("gyroactive", -1);
            isAccelerometerActivated = false;
        }
    }
}
