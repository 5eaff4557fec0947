using UnityEngine;

/// <summary>
/// On a store offer: how many items it gives and its price in coins.
/// </summary>
public class purchase_meta : MonoBehaviour
{
    public int number_of_items;
    public int price;
}
