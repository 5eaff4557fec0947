using UnityEngine;

/// <summary>
/// The characters shown behind the main menu.
/// </summary>
public class characer_selection_env : MonoBehaviour
{
    public GameObject[] characters;

    public void make_allcharater_off()
    {
        foreach (GameObject a_char in characters)
        {
            a_char.SetActive(false);
        }
    }
}
