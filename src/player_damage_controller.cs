using UnityEngine;

/// <summary>
/// The player's health. Health over 100 is shown as the shield.
/// </summary>
public class player_damage_controller : MonoBehaviour
{
    public float total_health = 100f;

    // Sent by store_item_controller.use_medic_kit: health back to full.
    public void use_medic_kit()
    {
        GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>().health_changes(0);
    }
}
