using UnityEngine;

/// <summary>
/// Store and web addresses that the buttons open. These are placeholders for the published ones.
/// </summary>
public class links : MonoBehaviour
{
    public static string rate_us_link = "https://play.google.com/store/apps/details?id=com.company.shooter";
    public static string more_games_link = "https://play.google.com/store/apps/developer?id=company";
    public static string more_games_link1 = "https://play.google.com/store/apps/developer?id=company";
    public static string privacy_link = "https://company.example/privacy";
}
