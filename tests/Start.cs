/*
 * Builds every test from a fresh install and checks what the first start saves and how a level
 * loads. GameTest's constructor wipes PlayerPrefs, resets the game's static state, sends the
 * console to a buffer and restarts; the helpers find live objects by name. Tests share
 * PlayerPrefs, static fields and the console, so parallel runs are turned off.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh install: no saved values, the game's static state as at a new start of the player, the
// two scenes built and the main menu loaded. Tap and the rest feed the start's own lines.
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        // Each static field that is neither const nor readonly, on the game's non-generic
        // global-namespace types, goes back to its default, and the static constructor then runs
        // again to reapply initialisers.
        PlayerPrefs.DeleteAll();
        foreach (Type type in typeof(InGameGUI).Assembly.GetTypes().Where(t => t.Namespace == null && !t.IsGenericTypeDefinition))
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            type.TypeInitializer?.Invoke(null, null);
        }
        // Output from the game lands in this test's buffer.
        Console.SetOut(output);
        Restart();
    }

    // A new start of the player that keeps the saved values, and its first frame.
    protected static void Restart()
    {
        Game.Start();
        // One frame so that start-up code has run before the first check.
        Engine.Run(1);
    }

    protected static void Tap(params string[] lines)
    {
        foreach (string line in lines) Game.Command(line);
    }

    /// <summary>
    /// First throws when no live object has this name; otherwise it returns the first match.
    /// </summary>
    protected static GameObject Find(string name) => Engine.live_objects().First(g => g.name == name);
    protected static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;
    /// <summary>
    /// activeInHierarchy is false when the object or any parent is inactive.
    /// </summary>
    protected static bool Shown(string name) => Find(name).activeInHierarchy;

    protected void StartLevel()
    {
        // The 2 s wait covers loading, and the final 0.1 s lets the started level run.
        Tap("main_menu_1 play_btn_presssed", "main_menu_1 level_btn_pressed", "wait 2", "level_starter start_the_game", "wait 0.1");
    }
}

public class StartTests : GameTest
{
    [Fact]
    public void A_fresh_install_saves_the_defaults_and_shows_them()
    {
        // A fresh install saves these starting values on its first start.
        Assert.Equal(10, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("air_strike_count"));
        Assert.Equal(2, PlayerPrefs.GetInt("medic_pack_count"));
        Assert.Equal(2, PlayerPrefs.GetInt("grenade_count"));
        Assert.Equal(1, PlayerPrefs.GetInt("levels_unlocked"));
        Tap("main_menu_1 play_btn_presssed");
        Assert.True(Shown("survival_mode_lock"));
        Assert.False(Shown("survival_mode"));
        Assert.Equal("10", Text("coins"));
    }

    [Fact]
    public void A_level_starts_through_the_loading_screen_frozen_until_the_start_tap()
    {
        PlayerPrefs.SetInt("ist_weapon_no", 2);
        // 0.4 s in shows 99%, and then single frames, up to 60, run until the scene changes; the
        // last text read in the menu must be Done.
        Tap("main_menu_1 play_btn_presssed", "main_menu_1 level_btn_pressed", "wait 0.4");
        Assert.Equal("99%", Text("percentage_loaded"));
        string shown = "";
        for (int frame = 0; frame < 60 && Engine.active_scene_name == "main_menu"; frame++)
        {
            shown = Text("percentage_loaded");
            Engine.Run(1);
        }
        Assert.Equal("Done", shown);
        Tap("wait 0.1");
        Assert.Equal("1", Engine.active_scene_name);
        Assert.Equal("LEVEL 1", Text("level_text"));
        Assert.True(Shown("player_2(Clone)"));
        // The level opens with two enemies and time stopped until start_the_game.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("AI").Length);
        Assert.Equal(0f, Time.timeScale);
        Tap("level_starter start_the_game");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("start_panel"));
        Assert.False(Shown("fly_manager"));
        Assert.DoesNotContain("ERROR", output.ToString());
    }
}
