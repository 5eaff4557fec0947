using UnityEngine;

/// <summary>
/// Level side of the release switch, read from the same saved dev_rel key as read_date.
/// </summary>
public class read_date_starter : MonoBehaviour
{
    public static bool dev_release;

    void Awake()
    {
        dev_release = PlayerPrefs.GetInt("dev_rel", 0) == 1;
    }
}
