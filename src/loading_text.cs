/*
 * Runs a scene-loading screen. Update cycles the LOADING dots while AsynchronousLoad loads a scene
 * in the background with activation held back and fills the bar. The scene is switched only after
 * the screen has held at 99% for 15 frames. Other scripts call start_loading with a scene name, or
 * start_loading_loaded to reload the active scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

 
using UnityEngine.SceneManagement;
public class loading_text : MonoBehaviour
{
	public Text loading_string;
	public GameObject[] objs;
	public Text percentage_loaded;
	public Image loading_bar;
	int changer;
	int looper;
	bool loaded;
	// Use this for initialization
	void Start()
	{
	}
	private void OnEnable()
	{
		// Resetting loaded and the frame counter lets the same loading object run again, with its
		// hold at 99%, each time it is enabled.
		loaded = false;
		counter = 0;
		if (objs.Length > 0)
		{
			foreach (GameObject a_obj in objs)
			{
				if (a_obj != null)
				{
					a_obj.SetActive(false);
				}
			}
		}
    }
    private void Update()
    {
        // changer steps every 8 frames, so the dot text changes each 8 frames and the pattern
        // repeats every 24.
        looper++;
        if (looper >= 8)
        {
            looper = 0;
            changer++;
            assign_string();
        }
    }

    public void start_loading(string scene_name)
    {
        StartCoroutine(AsynchronousLoad(scene_name));
    }
    public void start_loading_loaded()
    {
        string scene_name = SceneManager.GetActiveScene().name;
        StartCoroutine(AsynchronousLoad(scene_name));
    }
    bool next_pressed;

    int counter;
    IEnumerator AsynchronousLoad(string scene)
    {
        yield return null;
        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        // With activation off, progress stops at 0.9 and isDone stays false, so the loop below
        // decides when to switch scenes.
        ao.allowSceneActivation = false;
        while (!ao.isDone && !loaded)
        {
            // Dividing by 0.9 maps the load's 0 to 0.9 range onto 0 to 1 for the percent text;
            // progress 0.45 shows 50%. The bar itself uses raw progress.
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            loading_bar.fillAmount = ao.progress;
            if (ao.progress >= 0.1)
            {
            }
            if (ao.progress >= 0.3)
            {
            }
            if (ao.progress >= 0.5)
            {
            }
            int percentage = (int)(progress * 100f);
            // At 0.9 the load is ready. The screen holds at 99% until counter reaches 15, then
            // sets loaded and allows activation, which also ends the loop.
            if (ao.progress == 0.9f)
            {
                if (counter >= 15)
                {
                    loaded = true;
                    percentage_loaded.text = "Done";
                    loading_bar.fillAmount = 1f;
                    ao.allowSceneActivation = true;
                }
                else
                {
                    loading_bar.fillAmount = .98f;
                    counter++;
                    percentage_loaded.text = "99%";
                }



            }
            else
            {
                percentage_loaded.text = percentage.ToString() + "%";
            }
            yield return null;
        }
    }

    public void onlick_next_pressed()
    {
        if (loaded)
        {
            next_pressed = true;
        }
    }

    /// <summary>
    /// While loading, changer modulo 3 picks three, one or two dots; once loaded, the text stays on
    /// three.
    /// </summary>
    public void assign_string()
    {
        if (!loaded)
        {
            if (changer % 3 == 0)
            {
                loading_string.text = "LOADING ...";
            }
            else if (changer % 3 == 1)
            {
                loading_string.text = "LOADING .";
            }
            else
            {
                loading_string.text = "LOADING ..";
            }

        }
        else
        {
            loading_string.text = "LOADING ...";
        }


    }



}
