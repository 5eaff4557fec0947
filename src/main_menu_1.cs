/*
 * Runs the main menu scene. On start it seeds missing PlayerPrefs defaults and restores music and
 * sound volumes into GameManager1, along with the mute button sprites. It then picks which
 * tutorial overlay and which panel (main menu or level selection) to show, and unlocks survival
 * mode from the saved level count. Button callbacks switch between the main, level selection,
 * settings, rate-us and store panels, usually notifying the banner panel with "screen_change" and
 * playing a click through the main camera. Ads and purchases go through the object tagged
 * "ads_obj", messaged by name; level buttons write GameManager.level_no before the loading panel
 * starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class main_menu_1 : MonoBehaviour {
    public GameObject native_banner;
    /// <summary>
    /// Static so other code can read it without this component; Awake copies the inspector value
    /// can_ignore_country into it, and check_for_native reads it.
    /// </summary>
    public static bool ignore_country = false;
    public bool can_ignore_country;
    
    public GameObject survival_mode, survival_mode_lock;
    public GameObject forced_tut_failed, forced_tut_failed_health;
    public Sprite[] header_player_sprites;
    public GameObject banner_panel;
    public static int mission_no = 0;


    /// <summary>
    /// Mirror whether the saved volume is 0; the click handlers flip these and use them to decide
    /// whether the next press writes 0 or 1.
    /// </summary>
    bool isMusicMute;
    bool isSoundMute;

    public GameObject level_selection_panel;
    public GameObject setting_menu_panel;
    public GameObject main_menu_panel;
    public GameObject rate_us_panel;
    public GameObject adv_panel;
    public GameObject nec_panel;
    public GameObject loading_panel;
    private int level_no;


    private GameObject ads_obj;

    public GameObject[] anim;
    bool once;
    public GameObject want_to_rate;

    public GameObject[] settings_music_btn;
    public GameObject[] settings_sound_btn;

    Color default_color;
    /// <summary>
    /// Filled from the "levels_unlocked" pref in Start and used there only for the survival mode
    /// gate.
    /// </summary>
    private int levels_unlocked = 1;

    /// <summary>
    /// Runs before Start, so the static country flag is already set when check_for_native runs; it
    /// also clears game_data.is_game_end on entering the menu.
    /// </summary>
    void Awake()
    {
        ignore_country = can_ignore_country;
        game_data.is_game_end = false;
    }

    // Use this for initialization
    void Start () {
        GameManager.is_home_loading = false;
        banner_panel.SetActive(true);
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        // Seeds missing PlayerPrefs keys and refreshes every show_values display before the volume
        // keys below are read.
        set_player_prefs();
        if (!PlayerPrefs.HasKey("sound_value"))
        {
            PlayerPrefs.SetFloat("sound_value", 0.5f);
            GameManager1.sound_volume = 0.5f;
        }
        if (!PlayerPrefs.HasKey("music_value"))
        {
            PlayerPrefs.SetFloat("music_value", 0.5f);
            GameManager1.music_volume = 0.5f;
        }
        
        if (PlayerPrefs.HasKey("music_value")) {
            float music_value = PlayerPrefs.GetFloat("music_value");
            GameManager1.music_volume = music_value;
            // A saved 0 is muted: the next press unmutes, and the buttons start on the off sprite.
            isMusicMute = music_value == 0;
            if (isMusicMute) { foreach (GameObject btn in settings_music_btn) { btn.GetComponent<button_sprite_swap>().sprite_swap(); } }
        }
        else {
            PlayerPrefs.SetString("music_value", "0.5f");
            GameManager1.music_volume = 0.5f;
        }
        if (PlayerPrefs.HasKey("sound_value"))
        {
            float sound_value = PlayerPrefs.GetFloat("sound_value");
            GameManager1.sound_volume = sound_value;
            // Same as music: a saved 0 marks sound as muted and flips each sound button with
            // sprite_swap2 so it starts on the off sprite.
            isSoundMute = sound_value == 0;
            if (isSoundMute) { foreach (GameObject btn in settings_sound_btn) { btn.GetComponent<button_sprite_swap>().sprite_swap2(); } }
        }
        else {
            PlayerPrefs.SetString("sound_value", "0.5f");
            GameManager1.sound_volume = 0.5f;
        }




        if(!PlayerPrefs.HasKey("levels_unlocked")){
            PlayerPrefs.SetInt("levels_unlocked", 1);
        }
        if(!PlayerPrefs.HasKey("yes_no_rate_us")){
             PlayerPrefs.SetInt("yes_no_rate_us", 1);
        }
        // The fail tutorial key moves through 0 (not shown), 1 (shown on the menu) and 2 (closed
        // from level_btn_pressed).
        if(!PlayerPrefs.HasKey("my_custom_level_fail_tut_purchase")){
             PlayerPrefs.SetInt("my_custom_level_fail_tut_purchase", 0);
        }
        
        if(PlayerPrefs.GetInt("my_custom_level_fail_tut_purchase") == 1){
             forced_tut_failed.SetActive(true);
             forced_tut_failed.SendMessage("SwitchNext");
        }

        if(!PlayerPrefs.HasKey("my_custom_level_fail_tut_health_purchase")){
             PlayerPrefs.SetInt("my_custom_level_fail_tut_health_purchase", 0);
        }
        // The health tutorial needs the fail tutorial key to be 2, while the fail overlay above
        // needs it to be 1, so Start never opens both overlays together.
        if(PlayerPrefs.GetInt("my_custom_level_fail_tut_health_purchase") == 1 && PlayerPrefs.GetInt("my_custom_level_fail_tut_purchase") == 2){
             forced_tut_failed_health.SetActive(true);
             forced_tut_failed_health.SendMessage("SwitchNext");
        }
        
        PlayerPrefs.SetString("like_game", "yes");

        // Survival unlocks above five levels: a saved 6 shows the survival button, a saved 5 keeps
        // the lock object instead.
        levels_unlocked = PlayerPrefs.GetInt("levels_unlocked");
        if(levels_unlocked > 5){
            survival_mode.SetActive(true);
            survival_mode_lock.SetActive(false);
        }else{
            survival_mode.SetActive(false);
            survival_mode_lock.SetActive(true);
        }

        // Jumps straight to level selection when GameManager1 asks for character selection, unless
        // either tutorial key is in its shown state 1; this flag is not reset here.
        if (GameManager1.make_character_selection && PlayerPrefs.GetInt("my_custom_level_fail_tut_purchase") != 1 && PlayerPrefs.GetInt("my_custom_level_fail_tut_health_purchase") != 1)
        {
            main_menu_panel.SetActive(false);
            GameObject.FindGameObjectWithTag("characters").GetComponent<characer_selection_env>().make_allcharater_off();
            level_selection_panel.SetActive(true);
        }
        // The weapon flag is reset to false so it is used once; when it is not set, the adv panel
        // is shown instead.
        if (GameManager1.make_weapon_selection)
        {
            GameManager1.make_weapon_selection = false;
            main_menu_panel.SetActive(false);
            GameObject.FindGameObjectWithTag("characters").GetComponent<characer_selection_env>().make_allcharater_off();
            level_selection_panel.SetActive(true);
        }
        else
        {
            adv_panel.SetActive(true);
        }

        // ads_obj stays null when no object carries the tag; show_ads, Show_Banner and Hide_Banner
        // all check for that before messaging it.
        if (GameObject.FindGameObjectWithTag("ads_obj") != null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.orientation = ScreenOrientation.Landscape;
        show_values[] all = FindObjectsOfType(typeof(show_values)) as show_values[];
        foreach(show_values val in all){
            val.show();
        }

        // Shows the banner now and again after 1.5 seconds; the later call re-reads whether the
        // custom banner has loaded by then.
        Show_Banner();
        Invoke("Show_Banner",1.5f);
        StartCoroutine("check_for_native");
    }

    /// <summary>
    /// Waits two frames after Start, then hides the native banner when the stored country matches
    /// and ignore_country is false.
    /// </summary>
    private IEnumerator check_for_native()
    {
        yield return null;
        yield return null;
        if (PlayerPrefs.GetString("which_country") == "Pakistan" && !ignore_country)
        {
            native_banner.SetActive(false);
        }
    }
    //play btn callback
    public void play_btn_presssed(){
        Show_Banner();
        //closing tut after pressing any btn like play, setting as the check of tut open or not
        if(PlayerPrefs.GetInt("my_custom_level_fail_tut_purchase") == 1){ 
            // Advances the fail tutorial overlay found by its tag; FindGameObjectWithTag only
            // returns it while it is active.
            GameObject.FindGameObjectWithTag("forced_failed_tut").SendMessage("SwitchNext");
        }
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        main_menu_panel.SetActive(false);
        GameObject.FindGameObjectWithTag("characters").GetComponent<characer_selection_env>().make_allcharater_off();
        level_selection_panel.SetActive(true);
        Camera.main.SendMessage("Click");
        if (anim.Length > 0)
        {
            foreach (GameObject x in anim)
            {
                x.SetActive(false);
            }
        }

    }

    //setting_btn callback
    public void setting_btn_pressed(){
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        GameObject.FindGameObjectWithTag("characters").GetComponent<characer_selection_env>().make_allcharater_off();
        main_menu_panel.SetActive(false);
        // Ads go only to dev_release builds whose "Playing_first_time" pref is 0; set_player_prefs
        // seeds that pref as 1, so no ad shows here until it is set to 0.
        if(read_date.dev_release && PlayerPrefs.GetInt("Playing_first_time", 0) == 0){
            show_ads();
        }
        setting_menu_panel.SetActive(true);
        Camera.main.SendMessage("Click");
        if (anim.Length > 0)
        {
            foreach (GameObject x in anim)
            {
                x.SetActive(false);
            }
        }
    }


    //level btn callback
    public void level_btn_pressed(){

        // Pressing a level while the fail tutorial is shown closes it and moves both tutorial keys
        // to 2, which later lets the health tutorial condition in Start pass.
        if(PlayerPrefs.GetInt("my_custom_level_fail_tut_purchase") == 1){
            GameObject.FindGameObjectWithTag("forced_failed_tut").SendMessage("CloseAll");
            PlayerPrefs.SetInt("level_fail_first_time_tut", 2);
            PlayerPrefs.SetInt("my_custom_level_fail_tut_purchase", 2);
        }
        // Always starts the highest unlocked level, e.g. a saved 4 sends level 4 to GameManager.
        level_no = PlayerPrefs.GetInt("levels_unlocked");
        GameManager.level_no = level_no;
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        play_game();
        GameObject.FindGameObjectWithTag("characters").GetComponent<characer_selection_env>().make_allcharater_off();
        level_selection_panel.SetActive(false);
        Camera.main.SendMessage("Click");
    }

    public void level_btn_survival(){
        // Level 0 is sent for survival mode; Start only shows this button once more than five
        // levels are unlocked.
        level_no = 0;
        GameManager.level_no = level_no;
        if(read_date.dev_release && PlayerPrefs.GetInt("Playing_first_time", 0) == 0){
            show_ads();
        }
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        play_game();
        GameObject.FindGameObjectWithTag("characters").GetComponent<characer_selection_env>().make_allcharater_off();
        level_selection_panel.SetActive(false);
        Camera.main.SendMessage("Click");
    }

    /// <summary>
    /// Shows the loading panel and passes it the string "1" through start_loading; callers set
    /// GameManager.level_no before calling this.
    /// </summary>
    public void play_game(){
        loading_panel.SetActive(true);
        loading_panel.SendMessage("start_loading", "1");
    }

    public void back_of_level_selection_pressed(){
        Show_Banner();
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        adv_panel.SetActive(true);
        level_selection_panel.SetActive(false);
        main_menu_panel.SetActive(true);
        Camera.main.SendMessage("Click");
    }


    //setting callbacks
    public void music_clicked(GameObject button_clicked){
        if(!isMusicMute){
            Camera.main.SendMessage("Click");
            isMusicMute = true;
            PlayerPrefs.SetFloat("music_value", 0); 
            GameManager1.music_volume = 0.0f;
        }else{
            Camera.main.SendMessage("Click");
            isMusicMute = false;
            PlayerPrefs.SetFloat("music_value", 1); 
            GameManager1.music_volume = 1;
        }
        button_clicked.SendMessage("sprite_swap");
    }
    /// <summary>
    /// Same toggle as music_clicked for sound, using sprite_swap2 on the pressed button.
    /// </summary>
    public void sound_clicked(GameObject sound_btnClicked){
        if(!isSoundMute){
            Camera.main.SendMessage("Click");
            isSoundMute = true;
            PlayerPrefs.SetFloat("sound_value", 0);
            GameManager1.sound_volume = 0.0f;

        }else{
            Camera.main.SendMessage("Click");
            isSoundMute = false;
            PlayerPrefs.SetFloat("sound_value", 1);
            GameManager1.sound_volume = 1;
        }
        sound_btnClicked.SendMessage("sprite_swap2");
    }
    public void back_of_setting_pressed(){
        setting_menu_panel.SetActive(false);
        main_menu_panel.SetActive(true);
        banner_panel.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        Camera.main.SendMessage("Click");
    }

    //nec btn callback
    public void nec_open(){
        nec_panel.SetActive(true);
    }

    public void show_ads(){
        if(ads_obj != null){
            ads_obj.SendMessage("start_ad");
        }
    }

    /// <summary>
    /// In dev_release builds asks ads_obj to show its custom banner. When its Fb_custom_banner
    /// component reports a loaded banner, any active objects tagged custom_banner and
    /// custom_banner_timer are told to close.
    /// </summary>
    void Show_Banner(){
        
        if(ads_obj != null && read_date.dev_release){
             ads_obj.SendMessage("show_fb_custom_banner");
        }

        if(ads_obj != null){
            if(ads_obj.GetComponent<Fb_custom_banner>().is_loaded_fb_custom_banner){
                if(GameObject.FindGameObjectWithTag("custom_banner") != null){
                    GameObject.FindGameObjectWithTag("custom_banner").SendMessage("close_btn_banner");
                }
                if(GameObject.FindGameObjectWithTag("custom_banner_timer") != null){
                    GameObject.FindGameObjectWithTag("custom_banner_timer").SendMessage("close_btn_banner");
                }
            }
        }
        
    }

    void Hide_Banner(){
        if(ads_obj != null){
            ads_obj.SendMessage("dispose_custom_banner");
        }
    }

    public void share_game(){
        Share share_script = FindObjectOfType(typeof(Share)) as Share;
        share_script.share_game();
    }
    public void privacy(){
        Application.OpenURL (links.privacy_link);
    }

    /// <summary>
    /// Retries the tag lookup when Start found no ads object.
    /// </summary>
    public void remove_adds(){
        if(ads_obj == null){
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if(ads_obj != null){
            ads_obj.SendMessage("buy_remove_ads");
        }
    }

    public void Fb_open(){
    }

    /// <summary>
    /// Opens the rate-us panel instead of quitting; the ad follows the same gate as in
    /// setting_btn_pressed.
    /// </summary>
    public void exit(){

        GameObject.FindGameObjectWithTag("characters").GetComponent<characer_selection_env>().make_allcharater_off();
        if(read_date.dev_release && PlayerPrefs.GetInt("Playing_first_time", 0) == 0){
            show_ads();
        }
        rate_us_panel.SetActive(true);
        Camera.main.SendMessage("Click");
    }

    public void rate_us_btn_pressed(){
        PlayerPrefs.SetInt("rate_us_pressed", 1);
        Application.OpenURL(links.rate_us_link);
        Camera.main.SendMessage("Click");
    }

    public void more_game_pressed(){
        Application.OpenURL(links.more_games_link);
        Camera.main.SendMessage("Click");
    }
    public void open_more_games(){
        Application.OpenURL(links.more_games_link1);
        Camera.main.SendMessage("Click");
    }

    public void show_pop_up(){
        rate_us_panel.SetActive(true);
    }

    public void quit(){
        Application.Quit();
    }

    /// <summary>
    /// Quits at once if the player already pressed rate; otherwise asks for a rating only after
    /// more than two unlocked levels, e.g. 3 shows the pop-up while 2 quits.
    /// </summary>
    public void exit_rate(){
        if(read_date.dev_release && PlayerPrefs.GetInt("Playing_first_time", 0) == 0){
            show_ads();
        }
        if(PlayerPrefs.GetInt("rate_us_pressed", 0) == 0){
            if(PlayerPrefs.GetInt("levels_unlocked") > 2){
                show_pop_up();
            }
            else{
                Application.Quit();
            }
        }else{
            Application.Quit();
        }   
    }

    /// <summary>
    /// An answer of 1 stores 1 and shows the rating panel, 0 stores 0 and quits; any other value
    /// changes nothing.
    /// </summary>
    public void yes_or_no(int answer){
        if(answer == 1){
            want_to_rate.SetActive(false);
            PlayerPrefs.SetInt("yes_no_rate_us", 1);
            show_pop_up();
        }else if(answer == 0){
            want_to_rate.SetActive(false);
            PlayerPrefs.SetInt("yes_no_rate_us", 0);
            Application.Quit();
        }
    }

    /// <summary>
    /// Writes a default only for keys that are missing, so existing progress and settings are kept;
    /// new players start with 10 coins, one air strike, two medic packs and two grenades.
    /// </summary>
    private void set_player_prefs(){
        if (!PlayerPrefs.HasKey("which_country")) {
            PlayerPrefs.SetString("which_country", string.Empty);
        }
        if (!PlayerPrefs.HasKey("consent_taken_or_not")) {
            PlayerPrefs.SetInt("consent_taken_or_not", 1);
        }
        if(!PlayerPrefs.HasKey("sen_value")){
            PlayerPrefs.SetFloat("sen_value", 0.5f); 
        }
        if(!PlayerPrefs.HasKey("Playing_first_time")){
            PlayerPrefs.SetInt("Playing_first_time", 1);
        }
        if(!PlayerPrefs.HasKey("total_coins")){
            PlayerPrefs.SetInt("total_coins", 10);
        }
        if(!PlayerPrefs.HasKey("air_strike_count")){
            PlayerPrefs.SetInt("air_strike_count", 1);
        }
        if(!PlayerPrefs.HasKey("medic_pack_count")){
            PlayerPrefs.SetInt("medic_pack_count", 2);
        }
        if(!PlayerPrefs.HasKey("grenade_count")){
            PlayerPrefs.SetInt("grenade_count", 2);
        }
        if(!PlayerPrefs.HasKey("tut")){
            PlayerPrefs.SetInt("tut", 0);
        }
        if(!PlayerPrefs.HasKey("rate_us_pressed")){
            PlayerPrefs.SetInt("rate_us_pressed", 0);
        }
        if(!PlayerPrefs.HasKey("music_value")){
            PlayerPrefs.SetFloat("music_value", 1); 
        }
        if(!PlayerPrefs.HasKey("sound_value")){
            PlayerPrefs.SetFloat("sound_value", 1); 
        }
        
        // Refreshes the displays so the seeded counts appear at once.
        show_values[] all = FindObjectsOfType(typeof(show_values)) as show_values[];
        foreach(show_values val in all){
            val.show();
        }

    }

    
}
