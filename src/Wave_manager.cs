using UnityEngine;

/// <summary>
/// On a level's environment: whether it is the survival level, whose end is always shown as ended.
/// </summary>
public class Wave_manager : MonoBehaviour
{
    public bool is_survival_level;
}
