/*
 * Checks single handlers one at a time: settings toggles, the med kit, the air strike, grenades,
 * the win payout, coin packs, the pause interstitial, the bottom banner's country rule and the
 * tutorial after a failed level. Each test starts from a fresh install, and a few change saved
 * values or static flags and then tap again to see the other branch.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ReceiverTests : GameTest
{
    [Fact]
    public void Settings_toggles_save_the_volumes_swap_the_sprites_and_the_click_follows()
    {
        // Turning both off saves 0 for each volume and swaps in the _off sprites.
        Tap("main_menu_1 setting_btn_pressed", "main_menu_1 music_clicked music_btn", "main_menu_1 sound_clicked sound_btn");
        Assert.Equal(0f, PlayerPrefs.GetFloat("music_value"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("sound_value"));
        Assert.Equal("music_btn_off", Find("music_btn").GetComponent<Image>().sprite.name);
        Assert.Equal("sound_btn_off", Find("sound_btn").GetComponent<Image>().sprite.name);
        Tap("main_menu_1 back_of_setting_pressed");
        // The click on back is the last output, and it plays at the saved sound volume: 0 here and
        // 1 after sound is turned back on.
        Assert.EndsWith("audio: click at volume 0", output.ToString().Trim());
        Tap("main_menu_1 setting_btn_pressed", "main_menu_1 sound_clicked sound_btn");
        Assert.Equal(1f, PlayerPrefs.GetFloat("sound_value"));
        Assert.Equal("sound_btn_on", Find("sound_btn").GetComponent<Image>().sprite.name);
        Tap("main_menu_1 back_of_setting_pressed");
        Assert.EndsWith("audio: click at volume 1", output.ToString().Trim());
    }

    [Fact]
    public void The_med_kit_brings_health_back_to_full()
    {
        StartLevel();
        // 60 damage from 100 leaves 40; one of the fresh install's 2 packs then heals back to
        // full.
        Find("ingamegui").GetComponent<InGameGUI>().health_changes(60);
        Assert.Equal("40", Text("health_value_count"));
        Tap("ingamegui medi_kit_pressed");
        Assert.Equal(1, PlayerPrefs.GetInt("medic_pack_count"));
        Assert.Equal("1", Text("medi_kit_count"));
        Assert.Equal("100", Text("health_value_count"));
        Assert.Equal(1f, Find("health_img").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void The_air_strike_kills_and_counts_each_enemy_once()
    {
        StartLevel();
        // Two enemies exist before the strike and none 3 s later, with 2 kills counted and the
        // single fresh strike used up.
        Tap("ingamegui air_strike_pressed");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("AI").Length);
        Tap("wait 3");
        Assert.Empty(GameObject.FindGameObjectsWithTag("AI"));
        Assert.Equal(2, GameManager.soldier_killed);
        Assert.Equal("2", Text("enemies_killed_count"));
        Assert.Equal(0, PlayerPrefs.GetInt("air_strike_count"));
        Assert.Equal("0", Text("air_strike_count"));
        // No error is logged, even though both enemies die in the same strike.
        Assert.DoesNotContain("ERROR", output.ToString());
    }

    [Fact]
    public void The_grenade_is_thrown_and_with_none_left_the_store_opens_on_grenades()
    {
        StartLevel();
        // The fresh 2 grenades give two thrown grenades and leave 0; a third tap opens the store
        // instead.
        Tap("ingamegui grenade_pressed", "ingamegui grenade_pressed");
        Assert.Equal(0, PlayerPrefs.GetInt("grenade_count"));
        Assert.Equal("0", Text("grenade_count"));
        Assert.Equal(2, Engine.live_objects().Count(g => g.name == "grenade(Clone)"));
        Tap("ingamegui grenade_pressed", "wait 0.1");
        Assert.True(Shown("store_panel"));
        Tap("store_panel next_medic_btn_click");
        Assert.True(Shown("medic_offer_1"));
        // The controls stay hidden while the store is open.
        Assert.False(Shown("controls"));
    }

    [Fact]
    public void Mission_success_wins_the_level_and_saves_the_coins()
    {
        StartLevel();
        Tap("ingamegui air_strike_pressed", "wait 3", "ingamegui Mission_Success");
        int won = int.Parse(Text("game_end_total_coins"));
        // The range 12..20 is 2×2×3..2×2×5, twice the survival and replay range.
        Assert.InRange(won, 2 * 2 * 3, 2 * 2 * 5);
        Assert.Equal(10 + won, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("levels_unlocked"));
        Assert.True(Shown("victory_image"));
        Assert.Contains("audio: mission_accomplish", output.ToString());
    }

    [Fact]
    public void A_coin_pack_answers_unpaid_and_grants_only_once_paid()
    {
        // Pack 2 is 250 coins for $1.99; unpaid, the buy only logs and keeps the 10 coins.
        Tap("main_menu_1 nec_open", "wait 0.1");
        Assert.Equal("250", Text("pack_2_coins"));
        Assert.Equal("$1.99", Text("pack_2_price"));
        Tap("coin_shop buy_coins_pack_two");
        Assert.Contains("billing: cash pack 2 not paid", output.ToString());
        Assert.Equal(10, PlayerPrefs.GetInt("total_coins"));
        // Once paid, the same tap adds 250 to reach 260, and the coins label follows.
        ads_manager.paid = true;
        Tap("coin_shop buy_coins_pack_two");
        Assert.Equal(260, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal("260", Text("coins"));
        Tap("coin_shop ok_pressed");
        Assert.False(Shown("coin_shop"));
    }

    [Fact]
    public void Pause_shows_the_interstitial_which_closes_and_reloads_and_a_miss_rotates()
    {
        StartLevel();
        // Pause shows fb_interstitial, and show_ads straight after logs the no-provider line.
        Tap("ingamegui paused_btn_pressed");
        Assert.True(Shown("pause_panel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("ad: interstitial shown full screen fb_interstitial", output.ToString());
        Tap("ingamegui show_ads");
        Assert.Contains("ads: no other ad provider is rebuilt here", output.ToString());
        // 0.2 s later the interstitial is disposed, so resuming and pausing shows a second one.
        Tap("wait 0.2");
        Assert.Contains("ad: InterstitialAd disposed fb_interstitial", output.ToString());
        Tap("ingamegui resume_pressed", "ingamegui paused_btn_pressed");
        Assert.Equal(2, output.ToString().Split("interstitial shown").Length - 1);
    }

    [Fact]
    public void The_bottom_banner_shows_once_loaded_except_for_the_stored_country()
    {
        // With dev_rel 1, the bottom banner is shown and native_banner is visible 2 s after a
        // restart.
        PlayerPrefs.SetInt("dev_rel", 1);
        Restart();
        Tap("wait 2");
        Assert.Contains("ad: BANNER_HEIGHT_50 banner shown at BOTTOM fb_bottom_banner", output.ToString());
        Assert.True(Shown("native_banner"));

        // With the stored country, neither appears, and the cleared output proves that nothing was
        // shown.
        PlayerPrefs.SetString("which_country", "Pakistan");
        output.GetStringBuilder().Clear();
        Restart();
        Tap("wait 2");
        Assert.DoesNotContain("banner shown", output.ToString());
        Assert.False(Shown("native_banner"));
        // ignore_country bypasses the country check, and a second request after 0.1 s shows the
        // banner at the bottom.
        main_menu_1.ignore_country = true;
        Tap("ads_obj show_fb_custom_banner", "wait 0.1", "ads_obj show_fb_custom_banner");
        Assert.Contains("BANNER_HEIGHT_50 banner shown at BOTTOM", output.ToString());
    }

    [Fact]
    public void After_a_failed_level_the_menu_shows_the_forced_tutorial_until_the_level_button()
    {
        StartLevel();
        // A false end fails the level, stops time, shows the forced tutorial and pays no coins.
        Tap("ingamegui game_is_ended false");
        Assert.True(Shown("level_fail_panel"));
        Assert.True(Shown("level_forced_tut"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(10, PlayerPrefs.GetInt("total_coins"));
        // Home leads to tutorial step 1 and play leads to step 2; the level button closes it and
        // saves 2 in both tutorial values.
        Tap("ingamegui home_btn_pressed", "wait 2");
        Assert.Equal("main_menu", Engine.active_scene_name);
        Assert.True(Shown("forced_failed_tut_step_1"));
        Tap("main_menu_1 play_btn_presssed");
        Assert.True(Shown("forced_failed_tut_step_2"));
        Tap("main_menu_1 level_btn_pressed");
        Assert.False(Shown("forced_failed_tut"));
        Assert.Equal(2, PlayerPrefs.GetInt("level_fail_first_time_tut"));
        Assert.Equal(2, PlayerPrefs.GetInt("my_custom_level_fail_tut_purchase"));
        Assert.DoesNotContain("ERROR", output.ToString());
    }
}
