using UnityEngine;

/// <summary>
/// The air strike jet: keeps the enemy that store_item_controller sent it for.
/// </summary>
public class jet : MonoBehaviour
{
    [HideInInspector]
    public GameObject target;

    public void target_is(GameObject enemy)
    {
        target = enemy;
    }
}
