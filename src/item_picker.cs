using UnityEngine;

/// <summary>
/// The player's item hand: throws a grenade forward from where it is.
/// </summary>
public class item_picker : MonoBehaviour
{
    public GameObject grenade;
    public float throw_distance = 10f;

    public void Grenade()
    {
        Instantiate(grenade, transform.position + transform.forward * throw_distance, transform.rotation);
    }
}
