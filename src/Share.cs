using UnityEngine;

/// <summary>
/// Shares the game's store link through the device's share page.
/// </summary>
public class Share : MonoBehaviour
{
    public string share_url = "https://www.facebook.com/sharer/sharer.php?u=";

    public void share_game()
    {
        Application.OpenURL(share_url + links.rate_us_link);
    }
}
