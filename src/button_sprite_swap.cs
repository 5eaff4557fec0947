using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the music and sound buttons of the settings: swaps the button's sprite between on and off.
/// </summary>
public class button_sprite_swap : MonoBehaviour
{
    public Sprite on_sprite;
    public Sprite off_sprite;

    public void sprite_swap()
    {
        Image btn_image = GetComponent<Image>();
        btn_image.sprite = btn_image.sprite == on_sprite ? off_sprite : on_sprite;
    }

    public void sprite_swap2()
    {
        sprite_swap();
    }
}
