using UnityEngine;

/// <summary>
/// On the main camera: plays the button click and the mission sound at the sound volume.
/// </summary>
public class click_sound : MonoBehaviour
{
    public AudioClip click_clip;
    public AudioClip mission_accomplish_clip;

    public void Click()
    {
        GetComponent<AudioSource>().PlayOneShot(click_clip, GameManager1.sound_volume);
    }

    public void play_click_sound()
    {
        Click();
    }

    public void play_mission_accomplish_sound()
    {
        GetComponent<AudioSource>().PlayOneShot(mission_accomplish_clip, GameManager1.sound_volume);
    }
}
