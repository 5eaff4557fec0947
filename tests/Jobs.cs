/*
 * Drives the menu and level flows by sending lines to Game.Command, then checks which objects are
 * shown, their texts, the saved PlayerPrefs values and the console output. Each test begins from
 * the fresh install that GameTest's constructor builds. Restart keeps saved values but starts the
 * game again, so a test sets a value first and then restarts so that the new start sees it. Counts
 * of a phrase in the output are found by splitting the output on that phrase and subtracting one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Covers main-menu panel switching, the exit and rate prompts, the rotating house banners and the
/// ad placements.
/// </summary>
public class MenuTests : GameTest
{
    [Fact]
    public void Play_back_and_settings_move_between_the_menu_panels()
    {
        // Each back tap must bring back the main menu panel and hide the panel it left, so only
        // one of these panels is visible at a time.
        Tap("main_menu_1 play_btn_presssed");
        Assert.True(Shown("level_selection_panel"));
        Assert.False(Shown("main_menu_panel"));
        Assert.False(Shown("character_1"));
        Tap("main_menu_1 back_of_level_selection_pressed");
        Assert.True(Shown("main_menu_panel"));
        Assert.False(Shown("level_selection_panel"));
        Tap("main_menu_1 setting_btn_pressed");
        Assert.True(Shown("setting_menu_panel"));
        Assert.False(Shown("main_menu_panel"));
        Tap("main_menu_1 back_of_setting_pressed");
        Assert.False(Shown("setting_menu_panel"));
        Assert.True(Shown("main_menu_panel"));
    }

    [Fact]
    public void Exit_asks_to_rate_only_while_rate_was_never_pressed_past_two_levels()
    {
        // On a fresh install, with one level unlocked and rate never pressed, exit shows the rate
        // panel and exit_rate there quits.
        Tap("main_menu_1 exit");
        Assert.True(Shown("rate_us_panel"));
        Tap("main_menu_1 exit_rate");
        Assert.True(Engine.quit);

        // Three unlocked is past two levels, so once restarted, exit_rate no longer quits and
        // shows the rate panel instead.
        PlayerPrefs.SetInt("levels_unlocked", 3);
        Restart();
        Tap("main_menu_1 exit_rate");
        Assert.False(Engine.quit);
        Assert.True(Shown("rate_us_panel"));
        // Answering 1 hides want_to_rate without quitting.
        Tap("main_menu_1 yes_or_no 1");
        Assert.False(Shown("want_to_rate"));
        Assert.False(Engine.quit);
        // Pressing rate saves rate_us_pressed as 1, which is what lets the exit_rate below quit
        // again; share builds a sharer.php link that carries the rate link.
        Tap("main_menu_1 rate_us_btn_pressed", "main_menu_1 privacy", "main_menu_1 more_game_pressed", "main_menu_1 share_game");
        Assert.Equal(1, PlayerPrefs.GetInt("rate_us_pressed"));
        Assert.Contains("open url: " + links.rate_us_link, output.ToString());
        Assert.Contains("open url: " + links.privacy_link, output.ToString());
        Assert.Contains("open url: " + links.more_games_link, output.ToString());
        Assert.Contains("sharer.php?u=" + links.rate_us_link, output.ToString());
        Tap("main_menu_1 exit_rate");
        Assert.True(Engine.quit);

        Restart();
        // After a restart, answering 0 both saves 0 under yes_no_rate_us and quits.
        Tap("main_menu_1 yes_or_no 0");
        Assert.Equal(0, PlayerPrefs.GetInt("yes_no_rate_us"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void House_banners_turn_every_3_seconds_while_the_facebook_banner_is_not_loaded()
    {
        // With no stored country, the banners stay hidden even after 3.1 seconds.
        Tap("wait 3.1");
        Assert.False(Shown("house_banners"));

        // Set before Restart so that the new start sees it.
        PlayerPrefs.SetString("which_country", "Pakistan");
        Restart();
        Tap("wait 3.1");
        Assert.True(Shown("house_banner_1"));
        // Three more seconds move from banner 1 to banner 2, which is the 3-second turn.
        Tap("wait 3");
        Assert.False(Shown("house_banner_1"));
        Assert.True(Shown("house_banner_2"));
        // open_link takes a package id and opens its Play Store page, and close hides the whole
        // banner group.
        Tap("house_banners open_link com.company.tanks", "house_banners more_game_pressed_1", "house_banners close_btn_banner");
        Assert.Contains("open url: https://play.google.com/store/apps/details?id=com.company.tanks", output.ToString());
        Assert.Contains("open url: " + links.more_games_link1, output.ToString());
        Assert.False(Shown("house_banners"));
    }

    [Fact]
    public void Ads_the_fill_interstitial_the_rectangle_and_the_bottom_banner_positions()
    {
        // Starting again without running a frame means the first rectangle request comes before
        // any time has passed, so it shows nothing and only disposes its view.
        Game.Start();
        Tap("ads_obj show_fb_banner_rect");
        Assert.DoesNotContain("RECTANGLE_HEIGHT_250 banner shown", output.ToString());
        Assert.Contains("ad: AdView disposed fb_rect_banner", output.ToString());
        // After wait 0.1 the rectangle shows at x 0 y 24, 300x250; dispose_rect_banner adds the
        // second disposal counted below.
        Tap("wait 0.1", "ads_obj show_fb_banner_rect", "ads_obj dispose_rect_banner", "ads_obj show_fb_custom_banner",
            "ads_obj ChangePosition", "ads_obj ChangePosition");
        Assert.Contains("RECTANGLE_HEIGHT_250 banner shown at x 0 y 24 size 300x250", output.ToString());
        Assert.Equal(2, output.ToString().Split("AdView disposed fb_rect_banner").Length - 1);
        // The custom banner starts at BOTTOM, and the two ChangePosition taps move it to y 100 and
        // then to TOP; these must be the last three lines in that order, and \r is removed so the
        // check holds with either line ending.
        Assert.EndsWith("BANNER_HEIGHT_50 banner shown at BOTTOM fb_bottom_banner\nad: BANNER_HEIGHT_50 banner shown at y 100 fb_bottom_banner\nad: BANNER_HEIGHT_50 banner shown at TOP fb_bottom_banner",
            output.ToString().Trim().Replace("\r", ""));
        // No tap follows, so setting portrait on its own is what shows the banner at TOP a second
        // time.
        Screen.orientation = ScreenOrientation.Portrait;
        Assert.Equal(2, output.ToString().Split("BANNER_HEIGHT_50 banner shown at TOP").Length - 1);

        // The first fill show succeeds, the second logs the no-provider line, and after wait 0.2 a
        // third succeeds, so there are two full-screen lines in all.
        Tap("ads_obj ShowFill_Fb", "ads_obj ShowFill_Fb");
        Assert.Contains("ad: interstitial shown full screen fb_fill", output.ToString());
        Assert.Contains("ads: no other ad provider is rebuilt here", output.ToString());
        Tap("wait 0.2", "ads_obj ShowFill_Fb");
        Assert.Equal(2, output.ToString().Split("interstitial shown full screen fb_fill").Length - 1);
        // A scene load reloads the loaded main ad; a show before the new one loads is a miss.
        Tap("ads_obj LoadInterstitial", "ads_obj ShowInterstitial_Fb");
        // The miss logs that same no-provider line, and nothing comes after it.
        Assert.EndsWith("ads: no other ad provider is rebuilt here", output.ToString().Trim());
    }
}

/// <summary>
/// Covers the level flows in scene 1: survival, pause, next and upgrade, health, payouts, the
/// store, the fly level, saved rockets and air strikes.
/// </summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// Looked up on each use because scenes reload, and Find returns the first live object with
    /// that name.
    /// </summary>
    static InGameGUI gui => Find("ingamegui").GetComponent<InGameGUI>();

    [Fact]
    public void Survival_opens_above_5_levels_and_its_end_is_shown_ended_with_coins_not_doubled()
    {
        // Six is above 5, so the survival button is shown unlocked.
        PlayerPrefs.SetInt("levels_unlocked", 6);
        Restart();
        Tap("main_menu_1 play_btn_presssed");
        Assert.True(Shown("survival_mode"));
        Assert.False(Shown("survival_mode_lock"));
        // The air strike clears the enemies, and then a false game end finishes the survival run.
        Tap("main_menu_1 level_btn_survival", "wait 2", "level_starter start_the_game", "ingamegui air_strike_pressed", "wait 3", "ingamegui game_is_ended false");
        Assert.Equal("SURVIVAL", Text("level_text"));
        Assert.True(Shown("game_ended_image"));
        Assert.False(Shown("victory_image"));
        int won = int.Parse(Text("game_end_total_coins"));
        // The range 6..10 is 2×3..2×5; the 10 added to it is the fresh install's starting coins.
        Assert.InRange(won, 2 * 3, 2 * 5);
        Assert.Equal(10 + won, PlayerPrefs.GetInt("total_coins"));
        // Survival does not change levels_unlocked.
        Assert.Equal(6, PlayerPrefs.GetInt("levels_unlocked"));
    }

    [Fact]
    public void Pause_resume_restart_and_home()
    {
        // Weapon 0 gives player_1, as weapon 2 gives player_2 in StartTests.
        PlayerPrefs.SetInt("ist_weapon_no", 0);
        StartLevel();
        Assert.True(Shown("player_1(Clone)"));
        // Pausing stops time and hides the controls and the in-game banner; resuming brings all
        // three back.
        Tap("ingamegui paused_btn_pressed");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("pause_panel"));
        Assert.False(Shown("controls"));
        Assert.False(Shown("ingame_native_banner"));
        Tap("ingamegui resume_pressed");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("pause_panel"));
        Assert.True(Shown("controls"));
        Assert.True(Shown("ingame_native_banner"));
        // Restart shows loading, and 2 s later scene "1" is loaded again and frozen on its start
        // panel.
        Tap("ingamegui restart_btn_pressed");
        Assert.True(Shown("loading"));
        Tap("wait 2");
        Assert.Equal("1", Engine.active_scene_name);
        Assert.True(Shown("start_panel"));
        Assert.Equal(0f, Time.timeScale);
        // Home goes through loading back to the main menu scene.
        Tap("level_starter start_the_game", "ingamegui home_btn_pressed", "wait 2");
        Assert.Equal("main_menu", Engine.active_scene_name);
        Assert.True(Shown("main_menu_panel"));
    }

    [Fact]
    public void Next_raises_the_level_and_the_menu_opens_on_level_selection_as_after_upgrade()
    {
        StartLevel();
        // A win followed by next raises GameManager.level_no to 2 and opens the menu on level
        // selection rather than on the main panel.
        Tap("ingamegui air_strike_pressed", "wait 3", "ingamegui Mission_Success", "ingamegui next_button_pressed", "wait 2");
        Assert.Equal(2, GameManager.level_no);
        Assert.True(Shown("level_selection_panel"));
        Assert.False(Shown("main_menu_panel"));
        Tap("main_menu_1 level_btn_pressed", "wait 2");
        Assert.Equal("LEVEL 2", Text("level_text"));
        // The kill count starts again at 0 in the new level.
        Assert.Equal("0", Text("enemies_killed_count"));
        // Upgrade also lands on level selection.
        Tap("level_starter start_the_game", "ingamegui upgrade_button_pressed", "wait 2");
        Assert.Equal("main_menu", Engine.active_scene_name);
        Assert.True(Shown("level_selection_panel"));
    }

    [Fact]
    public void Health_bar_is_health_over_total_and_the_label_is_clamped()
    {
        // With weapon 2 the total health is 150, so 20 damage leaves 130 and a fill of 130/150 ≈
        // 0.867, while the label is capped at 100.
        PlayerPrefs.SetInt("ist_weapon_no", 2);
        StartLevel();
        gui.health_changes(20);
        Assert.Equal(130f / 150f, Find("health_img").GetComponent<Image>().fillAmount, 3);
        Assert.Equal("100", Text("health_value_count"));
        // A further 200 takes 130 below zero, and both the fill and the label stop at 0.
        gui.health_changes(200);
        Assert.Equal(0f, Find("health_img").GetComponent<Image>().fillAmount);
        Assert.Equal("0", Text("health_value_count"));
    }

    [Fact]
    public void A_replay_pays_the_base_amount_and_a_second_end_scores_nothing()
    {
        PlayerPrefs.SetInt("air_strike_count", 2);
        StartLevel();
        // The first win comes before any kill; after a restart, a strike and a second win, the
        // total equals the starting 10 plus the shown amount of 6..10.
        Tap("ingamegui Mission_Success", "ingamegui restart_btn_pressed", "wait 2", "level_starter start_the_game",
            "ingamegui air_strike_pressed", "wait 3", "ingamegui Mission_Success");
        int won = int.Parse(Text("game_end_total_coins"));
        Assert.InRange(won, 2 * 3, 2 * 5);
        Assert.Equal(10 + won, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("levels_unlocked"));
        // A second end call on the same level leaves total_coins unchanged.
        Tap("ingamegui game_is_ended true");
        Assert.Equal(10 + won, PlayerPrefs.GetInt("total_coins"));
        // A restart sets the kill count back to 0.
        Tap("ingamegui restart_btn_pressed", "wait 2");
        Assert.Equal("0", Text("enemies_killed_count"));
    }

    [Fact]
    public void Clearing_at_4_unlocked_turns_ads_on_and_at_9_gives_3_air_strikes()
    {
        // Clearing a level with 4 unlocked saves dev_rel as 1 and unlocks 5.
        PlayerPrefs.SetInt("levels_unlocked", 4);
        StartLevel();
        Tap("ingamegui Mission_Success");
        Assert.Equal(1, PlayerPrefs.GetInt("dev_rel"));
        Assert.Equal(5, PlayerPrefs.GetInt("levels_unlocked"));
        Tap("ingamegui home_btn_pressed", "wait 2");
        // Cleared so that only the settings tap's output is checked.
        output.GetStringBuilder().Clear();
        Tap("main_menu_1 setting_btn_pressed");
        Assert.Contains("interstitial shown full screen fb_interstitial", output.ToString());

        // With 9 unlocked, a win adds 3 air strikes to the fresh install's 1, giving 4, and
        // unlocks 10.
        PlayerPrefs.SetInt("levels_unlocked", 9);
        Restart();
        StartLevel();
        Tap("ingamegui Mission_Success");
        Assert.Equal(1 + 3, PlayerPrefs.GetInt("air_strike_count"));
        Assert.Equal(10, PlayerPrefs.GetInt("levels_unlocked"));
    }

    [Fact]
    public void Reward_video_share_and_the_rate_us_check()
    {
        StartLevel();
        Tap("ingamegui air_strike_pressed", "wait 3", "ingamegui Mission_Success");
        int won = int.Parse(Text("game_end_total_coins"));
        // The reward video doubles the payout: the total becomes 10 + 2×won and the label shows
        // 2×won.
        Tap("ingamegui reward_video_add_coins");
        Assert.Equal(10 + 2 * won, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal((2 * won).ToString(), Text("game_end_total_coins"));
        Assert.True(Shown("doubled_panel"));
        // Share then adds 100 to both the saved total and the shown amount.
        Tap("ingamegui share_game");
        Assert.Equal(10 + 2 * won + 100, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal((2 * won + 100).ToString(), Text("game_end_total_coins"));
        Assert.Contains("sharer.php?u=" + links.rate_us_link, output.ToString());
        Assert.True(Shown("share_added_coins"));
        // Yes saves like_game "yes" and opens the rate panel only while rate_us_pressed is unset;
        // once it is 1, yes leaves the panel closed.
        Tap("ingamegui oprn_rate_check");
        Assert.True(Shown("rate_us_check"));
        Tap("ingamegui rate_us_check_pref_yes");
        Assert.Equal("yes", PlayerPrefs.GetString("like_game"));
        Assert.True(Shown("rate_us_panel"));
        PlayerPrefs.SetInt("rate_us_pressed", 1);
        Tap("ingamegui rate_us_check_pref_yes");
        Assert.False(Shown("rate_us_panel"));
        Tap("ingamegui rate_us_check_pref_no");
        Assert.Equal("no", PlayerPrefs.GetString("like_game"));
    }

    [Fact]
    public void The_item_store_sells_for_coins_sends_to_the_coin_shop_and_returns_to_play()
    {
        // With no packs, the medi kit opens the store with time stopped, and a medic pack costs
        // the whole starting 10 coins.
        PlayerPrefs.SetInt("medic_pack_count", 0);
        StartLevel();
        Tap("ingamegui medi_kit_pressed", "wait 0.1");
        Assert.True(Shown("store_panel"));
        Assert.Equal(0f, Time.timeScale);
        Tap("store_panel buy_medic_pack medic_offer_1");
        Assert.Equal(0, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("medic_pack_count"));
        Assert.Equal("1", Text("medi_kit_count"));
        Assert.Equal("0", Text("store_coins"));
        // With 0 coins the air-strike pack is not bought, so the count stays at the fresh 1 and
        // the coin shop opens in place of the store.
        Tap("store_panel buy_air_strike_pack air_strike_offer_1");
        Assert.Equal(1, PlayerPrefs.GetInt("air_strike_count"));
        Assert.True(Shown("coin_shop"));
        Assert.False(Shown("store_panel"));
        // Ok returns to the store.
        Tap("coin_shop ok_pressed");
        Assert.False(Shown("coin_shop"));
        Assert.True(Shown("store_panel"));
        Assert.True(Shown("cross_hair"));
        // The next buttons move off offer 1, and after three more medic taps it is back, so the
        // medic offers go round in four steps.
        Tap("store_panel next_medic_btn_click", "store_panel next_air_strike_btn_click");
        Assert.False(Shown("medic_offer_1"));
        Assert.False(Shown("air_strike_offer_1"));
        Tap("store_panel next_medic_btn_click", "store_panel next_medic_btn_click", "store_panel next_medic_btn_click");
        Assert.True(Shown("medic_offer_1"));
        // Back closes the store, shows the controls and sets time running again.
        Tap("store_panel back_pressed");
        Assert.False(Shown("store_panel"));
        Assert.True(Shown("controls"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void The_fly_level_places_the_fly_player_and_fades_in_at_the_start()
    {
        // With 3 unlocked, the level button loads a level that places player_fly_1 with its
        // TowardsTarget flag off.
        PlayerPrefs.SetInt("levels_unlocked", 3);
        Tap("main_menu_1 play_btn_presssed", "main_menu_1 level_btn_pressed", "wait 2");
        GameObject fly = Find("player_fly_1(Clone)");
        Assert.True(Shown("fly_manager"));
        Assert.False(fly.GetComponent<TowardsTarget>().flag);
        // The fade image is opaque 0.1 s after the start and clear 2 s later, by which time the
        // fly player has moved to positive z.
        Tap("level_starter start_the_game", "wait 0.1");
        Assert.True(Shown("air_particles"));
        Assert.Equal(1f, Find("fade_image").GetComponent<Image>().color.a);
        Tap("wait 2");
        Assert.Equal(0f, Find("fade_image").GetComponent<Image>().color.a);
        Assert.True(fly.transform.position.z > 0f);
    }

    [Fact]
    public void Saved_rockets_keep_the_smaller_count()
    {
        StartLevel();
        // Reading with a default of -1 shows that 0 was written; 3 stays 3 and 7 drops to 5, so
        // the smaller of the saved count and 5 is kept.
        Tap("ingamegui check_for_rockets");
        Assert.Equal(0, PlayerPrefs.GetInt("saved_missiles", -1));
        PlayerPrefs.SetInt("saved_missiles", 3);
        Tap("ingamegui check_for_rockets");
        Assert.Equal(3, PlayerPrefs.GetInt("saved_missiles"));
        PlayerPrefs.SetInt("saved_missiles", 7);
        Tap("ingamegui check_for_rockets");
        Assert.Equal(5, PlayerPrefs.GetInt("saved_missiles"));
    }

    [Fact]
    public void An_air_strike_with_no_enemy_sends_three_jets_over_the_player_for_8_seconds()
    {
        PlayerPrefs.SetInt("air_strike_count", 2);
        StartLevel();
        // The first strike uses up the enemies, and 8.1 s later the second finds none and sends
        // three jets, using the last of the 2 strikes.
        Tap("ingamegui air_strike_pressed", "wait 8.1", "ingamegui air_strike_pressed", "wait 0.5");
        Assert.Equal(0, PlayerPrefs.GetInt("air_strike_count"));
        GameObject[] jets = Engine.live_objects().Where(g => g.name == "jet(Clone)").ToArray();
        Assert.Equal(3, jets.Length);
        // The jets start at z -50 and reach 150 after 3 s, about 66.7 units a second.
        Assert.All(jets, j => Assert.Equal(-50f, j.transform.position.z, 3));
        Tap("wait 3");
        Assert.All(jets, j => Assert.Equal(150f, j.transform.position.z, 3));
        Tap("wait 5");
        // Unity's == reports destroyed objects as null, so after 8 s in all the jets are gone.
        Assert.All(jets, j => Assert.True(j == null));
    }
}
