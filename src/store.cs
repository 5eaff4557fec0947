using UnityEngine;

/// <summary>
/// Marks the in-game GUI object that holds the store; InGameGUI looks it up beside itself.
/// </summary>
public class store : MonoBehaviour
{
}
