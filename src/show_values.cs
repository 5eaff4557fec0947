using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one saved count (coins, air strikes, med kits, grenades) in the Text beside it.
/// </summary>
public class show_values : MonoBehaviour
{
    public string pref_name = "total_coins";

    public void show()
    {
        GetComponent<Text>().text = PlayerPrefs.GetInt(pref_name).ToString();
    }
}
