using UnityEngine;

/// <summary>
/// Enemy spawning settings shared by the level: the rockets a level has.
/// </summary>
public class enemy_spawner : MonoBehaviour
{
    public static int max_rockets = 5;
}
