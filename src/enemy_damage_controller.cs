using UnityEngine;

/// <summary>
/// An enemy soldier: an air strike kills it once, counts it and shows the count.
/// </summary>
public class enemy_damage_controller : MonoBehaviour
{
    bool is_dead;

    public void die_with_air_strike()
    {
        if (is_dead)
        {
            return;
        }
        is_dead = true;
        GameManager.soldier_killed++;
        GameObject.FindGameObjectWithTag("ingamegui").SendMessage("update_soldier_killed");
        Destroy(gameObject);
    }
}
