using UnityEngine;

/// <summary>
/// On a level's environment: its title, its enemy spawners and whether it is flown.
/// </summary>
public class array_start_pos : MonoBehaviour
{
    public string level_text;
    public GameObject[] enemy_spawners;
    public bool isFlyLevel;
}
