using UnityEngine;

/// <summary>
/// Menu side of the release switch: ads and the custom banner are on once the saved dev_rel key,
/// written by InGameGUI when the fourth level is cleared, is 1.
/// </summary>
public class read_date : MonoBehaviour
{
    public static bool dev_release;

    void Awake()
    {
        dev_release = PlayerPrefs.GetInt("dev_rel", 0) == 1;
    }
}
