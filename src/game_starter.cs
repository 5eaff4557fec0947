/*
 * Builds a level scene and holds it paused until the player starts play. Awake spawns the player
 * prefab picked by the stored weapon number. Unless play_it_is is set, it also spawns the
 * environment for GameManager.level_no, gives each enemy spawner a random enemy prefab and cover
 * material, and either spawns a flying player or turns off the fly manager. Unity runs Awake, then
 * OnEnable, then Start: OnEnable fetches the GUI script that Start relies on, and the first enable
 * freezes time. start_the_game runs once, restores time, hides the panels, starts the tutorial,
 * firing and sounds, fades in fly levels, and then disables this component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnrealFPS.AI;

public class game_starter : MonoBehaviour {

    public Material[] texture_barrier;
    public GameObject[] players;
    public GameObject[] players_fly;

    private bool is_game_started; // flag for starting the game ...
    private int level_no;

    private InGameGUI gui_script;
    private bool once_called;
    public bool play_it_is;

    public GUISkin skin;

    public GameObject[] prefabs_enemy_objs; 
    public GameObject[] env_array;
    public Transform[] env_array_pos;

    public Text level_show_text;
    public GameObject adv_panel;
    public GameObject start_panel;
    public GameObject tutorial_panel;
    public GameObject tips_panel;
 
    private GameObject ads_obj;

    public Text level_text;

    private float native_width = 1280f;
    private float native_height = 800f;

    void Awake()
    {
        // The stored number indexes players, so any value below 1 is saved back as 1 and index 0
        // is never spawned.
        int player_no = game_data.Instance.get_ist_weapon_no();
        if (player_no < 1)
        {
            game_data.Instance.set_ist_weapon_no(1);
            player_no = 1;
        }
        if (player_no >= 1)
        {
            Instantiate(players[player_no]);
        }

        PlayerPrefs.SetInt("run", 0);    // run intially not allowed ...

        if (play_it_is)
        {
            GameManager gm_scr = Camera.main.GetComponent<GameManager>();
        }
        else
        {
            level_no = GameManager.level_no;
            // Level numbers past the last environment wrap to 1; with six environments, level 6
            // becomes 1.
            if (level_no >= env_array.Length)
            {
                level_no = 1;
                GameManager.level_no = level_no;
            }

            GameManager.level_no = level_no;
            if (env_array[level_no] != null)
            {
                // The environment spawns at the position and rotation of the env_array_pos entry
                // with the same index.
                GameObject env = Instantiate(env_array[level_no], env_array_pos[level_no].position, env_array_pos[level_no].rotation) as GameObject;
                level_text.text = env.GetComponent<array_start_pos>().level_text;
                
                array_start_pos arr_script = env.GetComponent<array_start_pos>();
                GameObject[] spawners = arr_script.enemy_spawners;
                foreach (GameObject a_spawner in spawners)
                {
                    int last_prefab_no = 0;
                    // Levels 1–5 use prefab 0 only, levels 6–10 use prefab 0 or 1, and level 0 or
                    // above 10 use prefabs 0–2; the integer Random.Range excludes its upper bound,
                    // hence the +1, so level 7 calls Range(0, 2).
                    if (GameManager.level_no >= 1 && GameManager.level_no <=5 ) { last_prefab_no = 0; }
                    else if (GameManager.level_no <=10 && GameManager.level_no != 0) { last_prefab_no = 1; }
                    else { last_prefab_no = 2; }
                    int prefab_no = Random.Range(0, last_prefab_no+1);

                    a_spawner.GetComponent<AISpawnManager>()._AI = prefabs_enemy_objs[prefab_no];
                    GameObject[] cover = a_spawner.GetComponent<AISpawnManager>().my_cover;
                    // Each spawner draws one material, and every cover of that spawner shares it.
                    int cover_material_no = Random.Range(0, texture_barrier.Length);
                    foreach (GameObject a_cover in cover )
                    {
                        a_cover.GetComponent<MeshRenderer>().material = texture_barrier[cover_material_no];
                    }
                }

                // Found by the "env" tag, not through the env spawned above. On fly levels a
                // stored number below 1 is reset to 1, but no flying player is spawned.
                if (GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>().isFlyLevel)
                {
                    player_no = game_data.Instance.get_ist_weapon_no();
                    if (player_no < 1)
                    {
                        game_data.Instance.set_ist_weapon_no(1);
                    }
                    else if (player_no >= 1)
                    {
                        Instantiate(players_fly[player_no]);
                    }
                }
                else
                {
                    GameObject.FindGameObjectWithTag("fly_manager").SetActive(false);
                }
            }
        }
    }

    void OnEnable()
    {
        // Start uses gui_script, which is only safe because OnEnable runs before it.
        gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
        gui_script.Mode = -1;
        // The flag keeps a later re-enable from pausing again once start_the_game has set
        // timeScale back to 1.
        if (!is_game_started)
        {
            is_game_started = true;
            Time.timeScale = 0;
        }
    }

    void Start()
    {
        if (GameObject.FindGameObjectWithTag("ads_obj") != null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }

        gui_script.Show_Banner();
        gui_script.Mode = -1;
        GameManager.soldier_killed = 0;
        level_show_text.text = level_no.ToString();
        if (!once_called)
        {
            // The message is sent only in dev_release, when an "ads_obj" object exists and
            // Playing_first_time is still 0.
            if (read_date_starter.dev_release && ads_obj != null)
            {
                if (PlayerPrefs.GetInt("Playing_first_time", 0) == 0)
                {
                    ads_obj.SendMessage("show_CB_ins_starter");
                }
            }
        }

    }


	void Update () 
	{
	}

    public void start_the_game()
    {
        // Extra calls, such as a second button press, return here without doing anything.
        if (once_called)
        {
            return;
        }

        gui_script.Hide_Banner();
        once_called = true;
        adv_panel.SetActive(false);
        Time.timeScale = 1;
        gui_script.Mode = 0;

        if (GameObject.FindGameObjectWithTag("tut_manager"))
        {
            GameObject.FindGameObjectWithTag("tut_manager").SendMessage("custom_start");
        }
        // The coroutine runs on this component; disabling it at the end does not stop coroutines
        // already running.
        StartCoroutine(gui_script.permit_to_fire());

        if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
        {
            // Random.Range(0, 2) returns 0 or 1, so the line plays half the time, but always on
            // level 1.
            if (Random.Range(0, 2) == 0 || level_no == 1)    // check the sound for the level 1
            {
                GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_kill_them_all");
            }
        }
        start_panel.SetActive(false);
        if (PlayerPrefs.GetInt("tut") == 0)
        {
        }

        if (GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>().isFlyLevel)
        {
            GameObject.FindGameObjectWithTag("player_fly").GetComponent<TowardsTarget>().flag = true;
            GameObject.FindGameObjectWithTag("player_fly").GetComponent<TowardsTarget>().TurnAirParticlesOn();
            // The fade image is made fully opaque now, and FadeOut runs half a second later on
            // scaled time, which moves again after timeScale was set to 1.
            Color fade_color = GameObject.FindGameObjectWithTag("fade_manager").GetComponent<FadeManager>().fadeImage.color;
            fade_color.a = 1f;
            GameObject.FindGameObjectWithTag("fade_manager").GetComponent<FadeManager>().fadeImage.color = fade_color;
            Invoke("send_fade_out_call", 0.5f);
        }

        this.enabled = false;
    }
    /// <summary>
    /// This method is called by name through Invoke, so renaming it breaks that call.
    /// </summary>
    void send_fade_out_call()
    {
        GameObject.FindGameObjectWithTag("fade_manager").GetComponent<FadeManager>().FadeOut();
    }

} 
