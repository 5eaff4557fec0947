using UnityEngine;

/// <summary>
/// The player's shooting: holds the crosshair and firing objects that InGameGUI hands on, and
/// hides them while a panel is open.
/// </summary>
public class ShootBehaviour : MonoBehaviour
{
    GameObject[] shooting_objs = new GameObject[0];

    public void set_objs(GameObject obj_1, GameObject obj_2, GameObject obj_3)
    {
        shooting_objs = new GameObject[] { obj_1, obj_2, obj_3 };
    }

    public void CrossHairOff()
    {
        foreach (GameObject a_obj in shooting_objs)
        {
            a_obj.SetActive(false);
        }
    }

    public void CrossHairOn()
    {
        foreach (GameObject a_obj in shooting_objs)
        {
            a_obj.SetActive(true);
        }
    }
}
