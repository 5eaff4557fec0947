using UnityEngine;

/// <summary>
/// Level state shared between the level and the menu: the level number and the kill counts.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static int level_no;
    public static bool is_home_loading;
    public static int soldier_killed;
    public static int humvee_destroyed;
    public static int heli_destroyed;

    // A level starts its count at 0 before InGameGUI.Start shows it; game_starter.Start comes later.
    void Awake()
    {
        soldier_killed = 0;
    }

    // Sent by InGameGUI.Mission_Success: the level ends as won.
    public void player_won()
    {
        GetComponent<InGameGUI>().game_is_ended(true);
    }
}
