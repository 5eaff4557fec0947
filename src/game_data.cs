using UnityEngine;

/// <summary>
/// Game-wide state: the chosen weapon number, kept in PlayerPrefs, and whether a level has ended.
/// </summary>
public class game_data
{
    static game_data instance;
    public static bool is_game_end;

    public static game_data Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new game_data();
            }
            return instance;
        }
    }

    // The weapon number is 1 until a weapon is chosen.
    public int get_ist_weapon_no()
    {
        return PlayerPrefs.GetInt("ist_weapon_no", 1);
    }

    public void set_ist_weapon_no(int weapon_no)
    {
        PlayerPrefs.SetInt("ist_weapon_no", weapon_no);
    }
}
