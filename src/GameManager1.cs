using UnityEngine;

/// <summary>
/// Menu state kept across scene loads: which screen the menu opens on, and the volumes.
/// </summary>
public class GameManager1 : MonoBehaviour
{
    public static bool make_character_selection;
    public static bool make_weapon_selection;
    public static float sound_volume = 1f;
    public static float music_volume = 1f;
}
