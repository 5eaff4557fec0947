/*
 * Drives the in-level HUD and menus. It mirrors player health, kills and item counts into UI texts
 * and handles the pause, resume, restart, home and next-level buttons. It spends consumables
 * through the store_item_controller, and at the end of a level it scores the run, banks coins and
 * unlocks progress in PlayerPrefs. Mode is 0 while playing, 1 while paused and 2 once the end
 * screen is up. Start expects objects tagged Player and store_item_controller to exist. Other
 * scripts reach this one through public methods and SendMessage, and it talks back to the player,
 * camera, loader and ads object the same way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class InGameGUI : MonoBehaviour
{


	public GameObject ingame_native_banner;
	public GameObject victory_image;
	public GameObject game_ended_image;

	public GameObject shoot_btn;

	public  GameObject forced_failed_tut;

	public Sprite[] cross_hair_sprites;

	public GameObject cross_hair;
	private float native_width = 1280f;
	private float native_height = 800f;
	public Sprite[] header_player_sprites;

	int objectiveIndex;
	public GameObject[] objs_to_disable;

	[HideInInspector]
	public int
			Mode;

	[HideInInspector]
	public int rocket_remaining;

	private int chosen_weapon;



	[HideInInspector]
	public bool should_show_crosshair;

	/// <summary>
	/// Static, so the count of ad requests carries across scene loads and instances; show_ads
	/// raises it only when an ads object was found in Start.
	/// </summary>
	public static int ads_counter;

	public Text health_value_count;
	public Text enemies_killed_count;
	public Text armour_value_count;
	bool is_game_ended;
	bool game_status;
	int soldier_killed;
	int humvee_destroyed;
	int heli_destroyed;

	public GameObject loading_obj;
	public GameObject zoom_btn;
	//Panels
	public GameObject swap_panel;
	public GameObject pause_panel;
	public GameObject level_success_panel;
	public GameObject store_panel;
	public GameObject level_fail_panel;
	public GameObject rate_us_panel;
	public GameObject rate_us_check;
	public GameObject armour_label;
	public GameObject share_us_panel;
	public GameObject share_added_coins;
	public GameObject doubled_panel;
	public GameObject relaod_text;
	public GameObject[] shooting_objs_to_set_in_player;

	int total_coins;
	public Text air_strike_count;
	public Text medi_kit_count;
	public Text grenade_count;
	public Text double_coins_text;
	public Text game_end_total_coins;
	public Text game_end_enimies_killed_count;

	int player_health;

	int level_no;

	int failure_rand;

	int total_air_strikes;
	int total_shields;
	int total_medic_packs;
	int total_rocket_pack;

	int total_grenade_packs;


	store_item_controller store_controller;


	int shield_value;

	[HideInInspector]
	public
	bool red_cross_hair;

	[HideInInspector]
	public
	bool can_fire;

	store store_script;

	/// <summary>
	/// Missile count saved in PlayerPrefs when the level started; refresh_values compares the
	/// current saved count against it.
	/// </summary>
	int last_saved_missile_count;
	public Image health_img;
	public Image player_img;

	/// <summary>
	/// Static, so it keeps counting across levels; check_is_heyzap_avail raises it each time the
	/// rate panel is not shown.
	/// </summary>
	public static int rate_us_iterator = 1;



	bool should_show_rate_us;

	int store_random_help_index;

	GameManager manager_script;

	GameObject ads_obj;

	bool loading;
	public GameObject adv_obj;
	float time_Remaining;
	private GameObject player;

	bool rate_once;


	public GameObject rocket_launcher_obj;

	public int total_level_rockets;

	int swap_id;


	public Text forced_tut_text;
	bool fill_amount;

	private player_damage_controller player_damage_script;
	string[] failure_string = new string[]{
		"Losing health too soon?\nGet a med kit and last longer!",
		"Out of major firepower?\nVisit the armory to get blasting\n at it again!",
		"Protect yourself from bullets\n with this Kevlar coated armor",
		"Feeling overwhelmed?\nOrder in the airforce to \n eliminate the resistance"
	};
	private float temp =0.5f;
	// Use this for initialization
	void Awake()
	{
		Mode = 0;
		player_health = 100;
		health_img.fillAmount =(float)( player_health / 100);
		if (GameObject.FindGameObjectWithTag("Player") != null)
		{
			player = GameObject.FindGameObjectWithTag("Player");
		}
		// NeverSleep keeps the screen on for the whole level.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.orientation = ScreenOrientation.LandscapeLeft;

		// The crosshair sprite is picked by the saved first-weapon number, so cross_hair_sprites
		// needs an entry for every number game_data can return.
		cross_hair.GetComponent<Image>().sprite = cross_hair_sprites[game_data.Instance.get_ist_weapon_no()];

	}

	// Use this for initialization
	void Start()
	{
		store_script = transform.GetComponent<store>();
		// Cached copy of the static level number; next_button_pressed increments this copy and
		// writes it back to GameManager.
		level_no = GameManager.level_no;
		
		total_level_rockets = enemy_spawner.max_rockets;
		store_controller = GameObject.FindGameObjectWithTag("store_item_controller").GetComponent<store_item_controller>();
		last_saved_missile_count = PlayerPrefs.GetInt("saved_missiles", 0);
		manager_script = transform.GetComponent<GameManager>();
		can_fire = false;

		if (GameObject.FindGameObjectWithTag("ads_obj") != null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
		red_cross_hair = false;

		// Seeds the key with 0 only on the first run, so later reads always find a stored value.
		if (!PlayerPrefs.HasKey("video_watched"))
		{
			PlayerPrefs.SetInt("video_watched",0);
		}


		player_damage_script = GameObject.FindGameObjectWithTag("Player").GetComponent<player_damage_controller>();
		// Fills the kill count and health bar once at start; health_changes(0) shows the player's
		// full total_health with no damage taken.
		update_soldier_killed();
		health_changes(0);
		if (GameObject.FindGameObjectWithTag("Player") != null)
		{
			player = GameObject.FindGameObjectWithTag("Player");
			// set_objs receives entries 1, 2 and 3, so shooting_objs_to_set_in_player needs at
			// least four elements; entry 0 is not passed here.
			player.GetComponent<ShootBehaviour>().set_objs(shooting_objs_to_set_in_player[1], shooting_objs_to_set_in_player[2]
				, shooting_objs_to_set_in_player[3]);
		}

		if (GameManager.level_no == 1)
		{
		}
		int ist_weapon_no = game_data.Instance.get_ist_weapon_no();
		// Weapon numbers below 1 fall back to 1, so index 0 of header_player_sprites is never used
		// here.
		if(ist_weapon_no <1)
		{
			ist_weapon_no = 1;
		}
		player_img.sprite = header_player_sprites[ist_weapon_no];

		// The level is now running; every loader button sets this flag back to true before leaving
		// the scene.
		GameManager.is_home_loading = false;
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	public void shoot_btn_on()
	{
		shoot_btn.SetActive(true);
	}
	public void shoot_btn_off()
	{
		shoot_btn.SetActive(false);
	}
	public int GetObjectiveStatus()
	{
		return objectiveIndex;
	}


	public void HighlightNextObjective()
	{

	}
	public void show_complete_objective_screen(string _text)
	{

	}


	//disable the other objs
	public void disable_para_objs()
	{
		// Every entry must be non-null. These objects are hidden whenever a panel or the store
		// covers the game and are restored by enable_para_objs on resume.
		foreach (GameObject a_obj in objs_to_disable)
		{
			a_obj.SetActive(false);
		}
	}
	public void enable_para_objs()
	{
		foreach (GameObject a_obj in objs_to_disable)
		{
			a_obj.SetActive(true);
		}
	}
	public void update_rocket_value(int rocket)
	{ if (rocket > 0)
		{
		}
	}
	public void show_aim_button()
	{
		zoom_btn.SetActive(true);
	}

	public void hide_aim_button()
	{
		zoom_btn.SetActive(false);

	}

	public void rocket_finished()
	{

	}

	public void update_time_gui()
	{



	}




	public void update_fill_amount(float amount)
	{

	}
	public void activate_obj()
	{

	}


	public void disable_obj()
	{
	}


	/// <summary>
	/// Reads the static kill counter from GameManager, so callers invoke it after that counter has
	/// been raised.
	/// </summary>
	public void update_soldier_killed()
	{
		enemies_killed_count.text = GameManager.soldier_killed.ToString();
	}

	/// <summary>
	/// Hides the HUD and crosshair and shows the pause panel, then sets timeScale to 0, which
	/// freezes physics and scaled timers until resume_pressed sets it back to 1.
	/// </summary>
	public void paused_btn_pressed()
	{
		Show_Banner();
		disable_para_objs();
		GameObject.FindGameObjectWithTag("Player").SendMessage("CrossHairOff");
		pause_panel.SetActive(true);
		adv_obj.SetActive(true);
		Time.timeScale = 0f;
		Mode = 1;
		if(adv_obj!= null)
		{
			adv_obj.SetActive(true);
		}
		show_ads();

	}

	/// <summary>
	/// Undoes paused_btn_pressed step by step: the banner, crosshair, HUD objects, time scale, Mode
	/// and panels all return to their playing state.
	/// </summary>
	public void resume_pressed()
	{
		Hide_Banner();
		GameObject.FindGameObjectWithTag("Player").SendMessage("CrossHairOn");
		enable_para_objs();
		Time.timeScale = 1f;
		Mode = 0;
		if (adv_obj != null)
		{
			adv_obj.SetActive(false);
		}
		pause_panel.SetActive(false);
	}


	/// <summary>
	/// Reloads the current scene through the loader's start_loading_loaded. timeScale is restored
	/// first because it persists across scene loads, and pausing or failing left it at 0.
	/// </summary>
	public void restart_btn_pressed()
	{
		Show_Banner();
		GameManager.is_home_loading = true;
		Time.timeScale = 1f;
		loading_obj.SetActive(true);
		game_data.is_game_end = false;
		loading_obj.SendMessage("start_loading_loaded");
		Camera.main.SendMessage("play_click_sound");
		PlayerPrefs.SetInt("Playing_first_time", 0);
	}
	/// <summary>
	/// Same sequence as restart, but the loader is sent to the main_menu scene instead of the
	/// active scene.
	/// </summary>
	public void home_btn_pressed()
	{
		Show_Banner();
		GameManager.is_home_loading = true;
		Time.timeScale = 1f;
		loading_obj.SetActive(true);
		game_data.is_game_end = false;
		loading_obj.SendMessage("start_loading", "main_menu");
		Camera.main.SendMessage("play_click_sound");
		PlayerPrefs.SetInt("Playing_first_time", 0);
	}

	public void rate_us_pressed()
	{
		Application.OpenURL(links.rate_us_link);
		Camera.main.SendMessage("play_click_sound");
	}
	/// <summary>
	/// Raises the static GameManager.level_no before going to the main menu, so the next level is
	/// the one chosen; for example, finishing level 3 stores 4.
	/// </summary>
	public void next_button_pressed()
	{
		Show_Banner();
		GameManager.is_home_loading = true;
		PlayerPrefs.SetInt("Playing_first_time", 0);
		Time.timeScale = 1f;
		level_no = level_no + 1;
		GameManager.level_no = level_no;
		game_data.is_game_end = false;
		loading_obj.SetActive(true);
		GameManager1.make_character_selection = true;
		loading_obj.SendMessage("start_loading", "main_menu");
	}
	/// <summary>
	/// Passes level_fail_panel as the store's previous panel, so closing the store leads back to
	/// the fail screen.
	/// </summary>
	public void buy_button_pressed()
	{
		adv_obj.SetActive(false);
		store_panel.SetActive(true);
		store_panel.SendMessage("set_prev_panel", level_fail_panel);
		Camera.main.SendMessage("play_click_sound");
	}

	/// <summary>
	/// Goes to the main menu with character selection requested, but leaves level_no unchanged, so
	/// the same level is replayed.
	/// </summary>
	public void upgrade_button_pressed()
	{
		Camera.main.SendMessage("play_click_sound");
		Time.timeScale = 1f;
		game_data.is_game_end = false;
		loading_obj.SetActive(true);
		GameManager1.make_character_selection = true;
		loading_obj.SendMessage("start_loading", "main_menu");
	}
	/// <summary>
	/// Counts are read fresh from PlayerPrefs rather than from the cached fields, so spends made by
	/// store_item_controller count at once. With none left, the HUD is hidden and the store opens
	/// instead.
	/// </summary>
	public void air_strike_pressed()
	{
		total_air_strikes = PlayerPrefs.GetInt("air_strike_count");
		if (total_air_strikes > 0)
		{
			store_controller.bombard_enemies();
			// At tutorial step 6 the tutorial object is told to move on, so an object tagged
			// tutorial must exist in that case.
			if (PlayerPrefs.GetInt("tut") == 6)
			{
				GameObject.FindGameObjectWithTag("tutorial").SendMessage("mini_map");
			}
		}
		else
		{
			GameObject.FindGameObjectWithTag("Player").SendMessage("CrossHairOff");
			disable_para_objs();
			Show_Banner();
			store_panel.SetActive(true);
		}
	}

	/// <summary>
	/// Same flow as air_strike_pressed, using medic_pack_count: either spend one kit or open the
	/// store.
	/// </summary>
	public void medi_kit_pressed()
	{
		total_medic_packs = PlayerPrefs.GetInt("medic_pack_count");
		if (total_medic_packs > 0)
		{
			store_controller.use_medic_kit();
		}
		else
		{
			GameObject.FindGameObjectWithTag("Player").SendMessage("CrossHairOff");
			disable_para_objs();
			Show_Banner();
			store_panel.SetActive(true);
		}
	}
	/// <summary>
	/// Same flow for grenades, except the store is opened straight at page 3.
	/// </summary>
	public void grenade_pressed()
	{
		total_grenade_packs = PlayerPrefs.GetInt("grenade_count");
		if (total_grenade_packs > 0)
		{
			store_controller.consume_grenade();			
		}
		else
		{
			GameObject.FindGameObjectWithTag("Player").SendMessage("CrossHairOff");
			disable_para_objs();
			store_panel.SetActive(true);
			Show_Banner();
			store_panel.SendMessage("open_store_panel_no", 3);
		}
	}

	public void Mission_Success()
	{
		// SendMessage on this same GameObject, so a component attached here must handle
		// player_won.
		SendMessage("player_won");
	}

	/// <summary>
	/// Only the first call scores the level, because is_game_ended blocks repeats. is_game_end and
	/// Playing_first_time are still written on every call. Survival levels always score as a win,
	/// whatever status says.
	/// </summary>
	public void game_is_ended(bool status)
	{
		PlayerPrefs.SetInt("Playing_first_time", 0);
		game_data.is_game_end = true;
		if (!is_game_ended)
		{
			is_game_ended = true;
			game_status = status;
			if(GameObject.FindGameObjectWithTag("env").GetComponent<Wave_manager>().is_survival_level)
			{
				game_status = true;
			}
			calculate_scores();
			// A loss has frozen time by now, and Invoke waits on the game's time, so the mode is
			// set at once then.
			if (Time.timeScale == 0f) { make_game_end_mode(); }
			else { Invoke("make_game_end_mode", 1f); }
			if(adv_obj!= null)
			{
				adv_obj.SetActive(true);
			}
		}
	}

	public void make_game_end_mode()
	{
		Mode = 2;

	}


	public void fb_pressed()
	{
	}


	/// <summary>
	/// Shows the end screen for either outcome. A soldier pays 3 to 5 coins (the int overload of
	/// Random.Range excludes 6), a humvee 5 and a heli 10. For example, 10 soldiers at 4 coins, 2
	/// humvees and 1 heli give 40 + 10 + 10 = 60 coins.
	/// </summary>
	public void calculate_scores()
	{
		Show_Banner();

		// Each show_values component in the scene is told to display its value on the result
		// screen.
		var all =
			FindObjectsOfType(typeof(show_values)) as show_values[];
		foreach (show_values val in all)
		{
			val.show();
		}
		GameObject.FindGameObjectWithTag("Player").SendMessage("CrossHairOff");
		disable_para_objs();

		soldier_killed = GameManager.soldier_killed;
		humvee_destroyed = GameManager.humvee_destroyed;
		heli_destroyed = GameManager.heli_destroyed;

		int coins_per_soldier = UnityEngine.Random.Range(3, 6);

		game_end_enimies_killed_count.text = soldier_killed.ToString();
		total_coins = soldier_killed * coins_per_soldier + humvee_destroyed * 5 + heli_destroyed * 10;
		if (game_status)
		{
            int level_unlocked = PlayerPrefs.GetInt("levels_unlocked");
			// Only a win on the highest unlocked level doubles the coins and unlocks the next one.
			// For example, 60 coins becomes 120 and levels_unlocked goes from 5 to 6; replaying an
			// older level keeps the plain total.
			if(level_no >=level_unlocked)
			{
				total_coins = total_coins *2;

				// Checked before the increment, so the 3 bonus air strikes are granted when the
				// level being cleared unlocks the tenth.
				if (level_unlocked == 9)
				{
					int air_strikes = PlayerPrefs.GetInt("air_strike_count");
                    air_strikes = air_strikes + 3;
					PlayerPrefs.SetInt("air_strike_count", air_strikes);
				}
				if (level_unlocked == 4)
				{
					// This is the flag Show_Banner checks before it asks the ads object for the
					// custom banner.
					PlayerPrefs.SetInt("dev_rel", 1);
					read_date.dev_release = true;
				}
				level_unlocked = level_unlocked + 1;
				PlayerPrefs.SetInt("levels_unlocked", level_unlocked);
			
			}
			// Coins are banked here, once per level end; reward_video_add_coins can add the same
			// total a second time.
			int total_accumalted_coins = PlayerPrefs.GetInt("total_coins");
			total_accumalted_coins = total_accumalted_coins + total_coins;
			PlayerPrefs.SetInt("total_coins", total_accumalted_coins);
			Camera.main.SendMessage("play_mission_accomplish_sound", SendMessageOptions.DontRequireReceiver);
			pause_panel.SetActive(false);
			// Survival levels show the game-ended image in place of the victory image.
			if(GameObject.FindGameObjectWithTag("env").GetComponent<Wave_manager>().is_survival_level)
			{
				victory_image.SetActive(false);
				game_ended_image.SetActive(true);
			}
			else
			{
				victory_image.SetActive(true);
				game_ended_image.SetActive(false);
			}

			level_success_panel.SetActive(true);
			game_end_total_coins.text = total_coins.ToString();




		}
		else
		{
			if(!GameObject.FindGameObjectWithTag("env").GetComponent<Wave_manager>().is_survival_level)
			{
				// The first prompt shows while its key is absent or 1, and it sets the purchase
				// flag to 1. The second prompt needs both keys below at 2, so it cannot appear on
				// the same failure that just set the flag to 1.
				if (!PlayerPrefs.HasKey("level_fail_first_time_tut")|| PlayerPrefs.GetInt("level_fail_first_time_tut")==1)
				{
					forced_tut_text.text = "SEEMS LIKE YOU NEED BULLET DAMAGE UPGRADE!\nTAP HOME TO CONTINUE";
					forced_failed_tut.SetActive(true);
					PlayerPrefs.SetInt("my_custom_level_fail_tut_purchase", 1);




				}
				if (!PlayerPrefs.HasKey("level_fail_second_time_tut") || PlayerPrefs.GetInt("level_fail_second_time_tut") == 1)
				{
					if (PlayerPrefs.GetInt("level_fail_first_time_tut") == 2 && PlayerPrefs.GetInt("my_custom_level_fail_tut_purchase") == 2)
					{
						forced_tut_text.text = "LOOKS LIKE YOU NEED HEALTH UPGRADE!\nTAP HOME TO CONTINUE";

						forced_failed_tut.SetActive(true);
						PlayerPrefs.SetInt("my_custom_level_fail_tut_health_purchase", 1);
					}
				}
			}

			// A failure freezes the game here; it stays frozen until a button that sets timeScale
			// back to 1 is pressed.
			Time.timeScale = 0f;
			pause_panel.SetActive(false);
			level_fail_panel.SetActive(true);
		}
		// Ads are requested for a win and a loss alike.
		show_ads();
	}
	/// <summary>
	/// Values above 100 after damage become shield_value, and the bar uses the ratio before
	/// clamping. For example, total_health 150 and damage 20 give health 130, a bar at 130/150,
	/// shield_value 30 and the text 100. Damage past total_health shows 0 and an empty bar.
	/// </summary>
	public void health_changes(int overall_damage)
	{
		// Looked up lazily in case this runs before Start has cached the script.
		if (!player_damage_script)
		{
			player_damage_script = GameObject.FindGameObjectWithTag("Player").GetComponent<player_damage_controller>();
		}
		player_health = (int) player_damage_script.total_health - overall_damage;

		health_img.fillAmount = Mathf.Clamp01((float)player_health / player_damage_script.total_health);
		shield_value = 0;
		if (player_health > 100)
		{
			shield_value = player_health - 100;
			player_health = 100;
		}
		if (player_health < 0)
		{
			player_health = 0;
		}

		health_value_count.text = player_health.ToString();
	}
	/// <summary>
	/// Keeps the smaller of the saved count and rocket_remaining, so the saved missile count never
	/// rises here. For example, saved 5 and remaining 3 stores 3, while remaining 7 keeps 5.
	/// </summary>
	public void check_for_rockets()
	{
		int missiles = PlayerPrefs.GetInt("saved_missiles", 0);
 print(missiles);
		if(rocket_remaining> missiles)
		{
			PlayerPrefs.SetInt("saved_missiles", missiles);
		}
		else
		{
			PlayerPrefs.SetInt("saved_missiles", rocket_remaining);
		}

	}
	/// <summary>
	/// All five counts are cached, but only air strikes, medic packs and grenades are written to
	/// texts.
	/// </summary>
	public void set_items_gui_values(int air_strike_value, int medic_pack_value, int shield_count_value, int rocket, int grenade)
	{
		total_air_strikes = air_strike_value;
		total_medic_packs = medic_pack_value;
		total_shields = shield_count_value;
		total_grenade_packs = grenade;
		total_rocket_pack = rocket;
		air_strike_count.text = total_air_strikes.ToString();
		medi_kit_count.text = total_medic_packs.ToString();
		grenade_count.text = total_grenade_packs.ToString();
	}

	/// <summary>
	/// Unfreezes time first, then reloads the current level by its build index.
	/// </summary>
	public void start_play()
	{
		Time.timeScale = 1f;
		Application.LoadLevel(Application.loadedLevel);
	}





	//updates the inner panle
	public void refresh_values()
	{
		store_controller.calculate_variable_values();
		int num_of_missiles = PlayerPrefs.GetInt("saved_missiles", 0);
		if (num_of_missiles > last_saved_missile_count && rocket_launcher_obj!= null)
		{
			int diff = num_of_missiles - last_saved_missile_count;
		}
		else if (rocket_launcher_obj!= null)
		{

		}
	}

	/// <summary>
	/// Has to be started with StartCoroutine. WaitForSeconds runs on scaled time, so while the game
	/// is paused the 0.3 s never passes and can_fire stays false.
	/// </summary>
	public IEnumerator  permit_to_fire()
	{
		yield return new WaitForSeconds(0.3f);
		can_fire = true;
	}

	public void show_ads()
	{
		if (ads_obj != null)
		{
			ads_counter++;
			ads_obj.SendMessage("start_ad");
		}
	}


	/// <summary>
	/// rate_once belongs to this instance, so the check panel opens at most once per level load.
	/// </summary>
	public void oprn_rate_check()
	{
		if (!rate_once)
		{
			rate_us_check.SetActive(true);
			rate_once = true;
		}
	}

	public void rate_us_check_pref_yes()
	{
		PlayerPrefs.SetString("like_game", "yes");
		check_is_heyzap_avail();
		rate_us_check.SetActive(false);
	}

	public void rate_us_check_pref_no()
	{
		PlayerPrefs.SetString("like_game", "no");
		rate_us_check.SetActive(false);


	}

	/// <summary>
	/// Shows the rate panel while rate_us_pressed is still 0; otherwise it hides the rate and share
	/// panels.
	/// </summary>
	public void check_is_heyzap_avail()
	{
		if (PlayerPrefs.GetInt("rate_us_pressed", 0) == 0 && GameManager.level_no % 1 == 0)
		{
			should_show_rate_us = true;
			rate_us_panel.SetActive(true);
		}
		else
		{
			rate_us_iterator++;
			rate_us_panel.SetActive(false);
			share_us_panel.SetActive(false);
		}
	}

	/// <summary>
	/// Banks total_coins again on top of what calculate_scores already saved, then shows the
	/// doubled figure. For example, 120 earned adds another 120 to the saved total and displays
	/// 240.
	/// </summary>
	public void reward_video_add_coins()
	{
		int saved_coins = PlayerPrefs.GetInt("total_coins");
		saved_coins = saved_coins + total_coins;
		PlayerPrefs.SetInt("total_coins", saved_coins);
		doubled_panel.SetActive(true);
		total_coins = total_coins + total_coins;
		double_coins_text.text = total_coins.ToString();
		game_end_total_coins.text = total_coins.ToString();
	}

	/// <summary>
	/// Adds a flat 100 both to the saved coins and to the shown end-of-level total.
	/// </summary>
	public void share_add_coins()
	{		
			int saved_coins = PlayerPrefs.GetInt("total_coins");
			saved_coins = saved_coins + 100;
			PlayerPrefs.SetInt("total_coins", saved_coins);
			total_coins = total_coins + 100;
			game_end_total_coins.text = total_coins.ToString();	   
	}


	/// <summary>
	/// Needs a Share component in the scene. It records the prompt, shares, credits 100 coins and
	/// swaps the share panel for the confirmation panel.
	/// </summary>
	public void share_game()
	{
		PlayerPrefs.SetInt("share_us_propmt", 1);
		Share share_script = FindObjectOfType(typeof(Share)) as Share;
		share_script.share_game();
		share_add_coins();
		//gives you 100 coins
		share_us_panel.SetActive(false);
		share_added_coins.SetActive(true);
	}

	public void simple_share()
	{
		Share share_script = FindObjectOfType(typeof(Share)) as Share;
		share_script.share_game();
	}

	public void share_close_btn()
	{
		share_us_panel.SetActive(false);
	}


	public void ok_pressed_doubled()
	{
		doubled_panel.SetActive(false);
	}

	public void ok_pressed_share_added_coins()
	{
		share_us_panel.SetActive(false);
		share_added_coins.SetActive(false);
	}



	/// <summary>
	/// The custom banner is requested only once dev_release is set, while the in-game native banner
	/// is hidden either way; Hide_Banner reverses both.
	/// </summary>
	public void Show_Banner()
	{
		if (ads_obj != null && read_date.dev_release)
		{
			ads_obj.SendMessage("show_fb_custom_banner");
		}
		if (ingame_native_banner)
		{
			ingame_native_banner.SetActive(false);
		}
	}
	public void Hide_Banner()
	{
		if (ads_obj != null)
		{
			ads_obj.SendMessage("dispose_custom_banner");
		}
		if (ingame_native_banner)
		{
			ingame_native_banner.SetActive(true);
		}

	}

	public void open_more_games()
	{
		Application.OpenURL(links.more_games_link1);
	}
	/// <summary>
	/// Looks the ads object up again if it was missing in Start, so the purchase can still be sent.
	/// </summary>
	public void remove_ads()
	{
		if (ads_obj == null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
		if (ads_obj != null)
		{
			ads_obj.SendMessage("buy_remove_ads");
		}
	}

	public void open_fb_link()
	{

	}

	/// <summary>
	/// When the success effect finishes, the rate-us check runs.
	/// </summary>
	public void success_effect_completed()
	{

		check_is_heyzap_avail();
	}

	public void open_privacy_link()
	{
		Application.OpenURL(links.privacy_link);
	}



	public void on_the_warning_text()
	{
	}



	public void UpdateLevelTimer(float totalSeconds)
	{
	}

	public void ExplosivesCount()
	{
	}
	public void ShowControls()
	{
	}
	public void HideControls()
	{
	}
	public void StartFade()
	{
	}
	public void StartFadeAtEnd()
	{
	}
	public void Objective_Completed()
	{
	}
	public void ShowObjectiveStatus(string Status)
	{
	}

}
