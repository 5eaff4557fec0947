// The host's part: builds scene 0 "main_menu", scene 1 "1" and the prefabs in code, with the
// scripts' public fields filled as the Inspector would, and reads the player's taps.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnrealFPS.AI;

public static class Game
{
    /// <summary>
    /// make_prefabs fills these arrays and the two prefab fields. build_level later hands them to
    /// game_starter as its players, enemies and level environments. The arrays therefore have to be
    /// filled before the level scene is built.
    /// </summary>
    static GameObject[] players, players_fly, levels, enemies;
    static GameObject jet_prefab, grenade_prefab;

    /// <summary>
    /// The scenes are added in the same order as their numbers: "main_menu" is 0 and "1" is 1.
    /// LoadScene(0) then opens the menu scene first.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        Engine.Asset(make_prefabs);
        Engine.AddScene("main_menu", build_menu);
        Engine.AddScene("1", build_level);
        Engine.LoadScene(0);
    }

    // OBJECT METHOD [ARG] taps, wait SECONDS, look.
    public static void Command(string line)
    {
        // The count of 3 keeps everything after the second word as one argument. For example,
        // "player_0 set_objs a b" splits into "player_0", "set_objs" and "a b". RemoveEmptyEntries
        // stops repeated spaces from making empty words.
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "look") { Console.Write(Look()); return; }
        // The seconds are parsed with the invariant culture, so "0.5" reads as half a second
        // whatever the machine's locale is.
        if (words[0] == "wait") { Engine.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture)); return; }
        GameObject target = GameObject.Find(words[0]);
        // A single word that is neither "look" nor "wait" also ends here, because there is no
        // method name to send.
        if (target == null || words.Length < 2) { Console.WriteLine("no active object " + words[0]); return; }
        // With no third word, the message is sent with a null argument.
        target.SendMessage(words[1], words.Length > 2 ? argument(words[2]) : null);
    }

    static object argument(string word)
    {
        // The checks run in order: integer, then bool, then object name, then the raw text. "5"
        // becomes the int 5 and "true" becomes a bool. "weapon" becomes the live object with that
        // name if one exists; otherwise it stays the string "weapon".
        if (int.TryParse(word, out int number)) return number;
        if (word == "true" || word == "false") return word == "true";
        // The cast to object lets ?? choose between a GameObject and a string. When names repeat,
        // the first match in live_objects order wins.
        return (object)Engine.live_objects().FirstOrDefault(g => g.name == word) ?? word;
    }

    // Every active object by name, with its Text, Image fill and sprite.
    public static string Look()
    {
        var screen = new StringBuilder("scene " + Engine.active_scene_name + ", time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture) + "\n");
        // Only root objects are passed in here; look reaches each child through its own recursion,
        // indenting two spaces per level.
        foreach (GameObject root in Engine.live_objects().Where(g => g.transform.parent == null)) look(root, 0, screen);
        return screen.ToString();
    }

    static void look(GameObject g, int depth, StringBuilder screen)
    {
        // activeInHierarchy is false under any inactive ancestor, so returning here hides the
        // whole subtree of an inactive object.
        if (!g.activeInHierarchy) return;
        screen.Append(new string(' ', depth * 2)).Append(g.name);
        Text text = g.GetComponent<Text>();
        // Newlines in the text become spaces so that each object stays on a single output line.
        if (text != null) screen.Append(": \"").Append(text.text.Replace("\n", " ")).Append('"');
        Image image = g.GetComponent<Image>();
        // Fill and alpha are printed with two decimals. Alpha appears only below 1. For example,
        // fade_image, built with alpha 0, shows "alpha 0.00".
        if (image != null) screen.Append(" [fill ").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture))
            .Append(image.sprite != null ? " sprite " + image.sprite.name : "").Append(image.color.a < 1f ? " alpha " + image.color.a.ToString("0.00", CultureInfo.InvariantCulture) : "").Append(']');
        screen.AppendLine();
        for (int i = 0; i < g.transform.childCount; i++) look(g.transform.GetChild(i).gameObject, depth + 1, screen);
    }

    /// <summary>
    /// The tag and parent are set first and SetActive comes last. This lets callers build objects
    /// that start inactive, such as panels.
    /// </summary>
    static GameObject obj(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        var g = new GameObject(name);
        if (tag != null) g.tag = tag;
        if (parent != null) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// set runs on the new component before it is returned. This is how every public field below
    /// gets filled after AddComponent.
    /// </summary>
    static T add<T>(GameObject g, Action<T> set = null) where T : Component
    {
        T component = g.AddComponent<T>();
        set?.Invoke(component);
        return component;
    }

    static Text text(string name, GameObject parent, string value = "") => add<Text>(obj(name, parent), t => t.text = value);
    static Image image(string name, GameObject parent, Sprite sprite = null) => add<Image>(obj(name, parent), i => i.sprite = sprite);
    /// <summary>
    /// The sprite carries only its name, which is what Look prints.
    /// </summary>
    static Sprite sprite(string name) => new Sprite { name = name };
    /// <summary>
    /// For example, sprites("cross_hair", 3) gives cross_hair_0, cross_hair_1 and cross_hair_2.
    /// </summary>
    static Sprite[] sprites(string name, int count) => Enumerable.Range(0, count).Select(i => sprite(name + "_" + i)).ToArray();
    static GameObject at(GameObject g, float x, float y, float z) { g.transform.position = new Vector3(x, y, z); return g; }

    /// <summary>
    /// The Text object gets a show_values that reads the PlayerPrefs key pref_name into that Text.
    /// </summary>
    static void display(string name, GameObject parent, string pref_name) => add<show_values>(text(name, parent).gameObject, s => s.pref_name = pref_name);

    static void make_prefabs()
    {
        players = Enumerable.Range(0, 3).Select(n =>
        {
            GameObject player = obj("player_" + n, tag: "Player");
            add<ShootBehaviour>(player);
            // n / 2 is integer division. Players 0 and 1 start with 100 health and player 2 with
            // 150, so only player_2 starts above 100.
            add<player_damage_controller>(player, p => p.total_health = 100 + 50 * (n / 2));
            return player;
        }).ToArray();
        players_fly = Enumerable.Range(0, 3).Select(n =>
        {
            GameObject player = obj("player_fly_" + n, tag: "player_fly");
            // Each fly player moves toward (0, 20, 400) and has one air_particles child. That
            // child starts inactive, and TurnAirParticlesOn switches it on.
            add<TowardsTarget>(player, t => { t.target = new Vector3(0, 20, 400); t.air_particles = new[] { obj("air_particles", player, active: false) }; });
            return player;
        }).ToArray();
        enemies = new[] { "enemy_soldier", "enemy_gunner", "enemy_heavy" }.Select(name =>
        {
            // The "AI" tag and enemy_damage_controller are what let a bomb's die_with_air_strike
            // count and destroy these enemies.
            GameObject enemy = obj(name, tag: "AI");
            add<enemy_damage_controller>(enemy);
            return enemy;
        }).ToArray();
        // This builds eleven environments, level_0 to level_10. Only index 3 is a fly level, and
        // index 0 is the survival level.
        levels = Enumerable.Range(0, 11).Select(n => level(n, n == 3)).ToArray();
        jet_prefab = obj("jet");
        add<air_strike_movement>(jet_prefab);
        add<jet>(jet_prefab);
        // bomb.drop reads the jet component from its parent, so the bomb has to stay a child of
        // the jet object.
        add<bomb>(obj("bomb", jet_prefab));
        // The grenade prefab is a bare object that item_picker.Grenade instantiates.
        grenade_prefab = obj("grenade");
    }

    // Level 0 is the survival level; each has two enemy spawners with a cover each.
    static GameObject level(int n, bool fly)
    {
        GameObject env = obj("level_" + n, tag: "env");
        GameObject[] spawners = Enumerable.Range(0, 2).Select(i =>
        {
            // 10 * i - 5 places spawner_0 at x = -5 and spawner_1 at x = 5, both 40 units ahead at
            // z.
            GameObject spawner = at(obj("spawner_" + i, env), 10 * i - 5, 0, 40);
            GameObject cover = obj("cover_" + i, spawner);
            add<MeshRenderer>(cover);
            // Each spawner's only cover is its own child, which carries a MeshRenderer.
            add<AISpawnManager>(spawner, s => s.my_cover = new[] { cover });
            return spawner;
        }).ToArray();
        // The title is "SURVIVAL" for level 0 and "LEVEL n" otherwise, so level 3 reads "LEVEL 3".
        add<array_start_pos>(env, a => { a.level_text = n == 0 ? "SURVIVAL" : "LEVEL " + n; a.enemy_spawners = spawners; a.isFlyLevel = fly; });
        add<Wave_manager>(env, w => w.is_survival_level = n == 0);
        return env;
    }

    // The objects that both scenes hold: the ads object, the main camera and the Share object.
    static void build_common()
    {
        // Both build_menu and build_level call build_common first, so each scene builds its own
        // copies of these objects.
        GameObject ads = obj("ads_obj", tag: "ads_obj");
        add<FB_InterstitialAdScene>(ads, f => { f.fb_ins_id = "fb_interstitial"; f.fb_fill_id = "fb_fill"; });
        add<Fb_custom_banner>(ads, f => f.Fb_custom_banner_id = "fb_bottom_banner");
        add<Fb_Rect_banner>(ads, f => f.rect_fb_id = "fb_rect_banner");
        add<ads_manager>(ads);
        GameObject camera = obj("main_camera", tag: "MainCamera");
        add<Camera>(camera);
        add<AudioSource>(camera);
        add<click_sound>(camera, c => { c.click_clip = new AudioClip { name = "click" }; c.mission_accomplish_clip = new AudioClip { name = "mission_accomplish" }; });
        add<Share>(obj("share"));
    }

    static loading_text loading(string name, GameObject parent)
    {
        // The panel starts hidden. Its text, bar and tip objects are made as its children.
        GameObject panel = obj(name, parent, active: false);
        return add<loading_text>(panel, l =>
        {
            l.loading_string = text("loading_string", panel);
            l.percentage_loaded = text("percentage_loaded", panel);
            l.loading_bar = image("loading_bar", panel);
            l.objs = new[] { obj("loading_tip", panel) };
        });
    }

    static nec_selection coin_shop(GameObject parent)
    {
        GameObject panel = obj("coin_shop", parent, active: false);
        return add<nec_selection>(panel, n =>
        {
            // coins_count and buy_prices pair up by index: pack 1 gives 100 coins for $0.99 and
            // pack 5 gives 4000 for $14.99. The five text fields, pack_1 to pack_5, follow the
            // same order.
            n.coins_count = new[] { 100, 250, 600, 1500, 4000 };
            n.buy_prices = new[] { "$0.99", "$1.99", "$3.99", "$7.99", "$14.99" };
            n.pack_coins_text_fields = Enumerable.Range(1, 5).Select(i => text("pack_" + i + "_coins", panel)).ToArray();
            n.pack_price_text_fields = Enumerable.Range(1, 5).Select(i => text("pack_" + i + "_price", panel)).ToArray();
        });
    }

    static GameObject forced_tutorial(string name, string tag)
    {
        GameObject tut = obj(name, tag: tag, active: false);
        // This makes two hidden steps, for example forced_failed_tut_step_1 and step_2. forced_tut
        // starts at step -1, so its first SwitchNext shows step_1.
        add<forced_tut>(tut, f => f.steps = Enumerable.Range(1, 2).Select(i => obj(name + "_step_" + i, tut, active: false)).ToArray());
        return tut;
    }

    static GameObject settings_button(string name, GameObject parent)
    {
        Image btn = image(name, parent, sprite(name + "_on"));
        // on_sprite takes the Image's own Sprite object because sprite_swap compares sprites by
        // reference. A second sprite("music_btn_on") would never match, so the first swap would
        // always set the on sprite.
        add<button_sprite_swap>(btn.gameObject, b => { b.on_sprite = btn.sprite; b.off_sprite = sprite(name + "_off"); });
        return btn.gameObject;
    }

    static void build_menu()
    {
        build_common();
        GameObject menu_obj = obj("main_menu_1");
        add<read_date>(menu_obj);
        GameObject characters = obj("characters", tag: "characters");
        add<characer_selection_env>(characters, c => c.characters = new[] { obj("character_1", characters), obj("character_2", characters) });
        GameObject main_panel = obj("main_menu_panel", menu_obj);
        display("coins", main_panel, "total_coins");
        GameObject level_panel = obj("level_selection_panel", menu_obj, active: false);
        GameObject settings = obj("setting_menu_panel", menu_obj, active: false);
        GameObject rate_panel = obj("rate_us_panel", menu_obj, active: false);
        GameObject banners = obj("house_banners");
        // The three house banners start hidden under one parent that holds custom_banner_timer.
        add<custom_banner_timer>(banners, c => c.banners = Enumerable.Range(1, 3).Select(i => obj("house_banner_" + i, banners, active: false)).ToArray());
        add<main_menu_1>(menu_obj, m =>
        {
            m.native_banner = obj("native_banner", menu_obj);
            m.banner_panel = obj("banner_panel", menu_obj);
            m.main_menu_panel = main_panel;
            m.level_selection_panel = level_panel;
            m.survival_mode = obj("survival_mode", level_panel);
            m.survival_mode_lock = obj("survival_mode_lock", level_panel);
            m.setting_menu_panel = settings;
            m.settings_music_btn = new[] { settings_button("music_btn", settings) };
            m.settings_sound_btn = new[] { settings_button("sound_btn", settings) };
            m.rate_us_panel = rate_panel;
            m.want_to_rate = obj("want_to_rate", rate_panel);
            m.adv_panel = obj("adv_panel", menu_obj, active: false);
            m.nec_panel = coin_shop(menu_obj).gameObject;
            // coin_shop does not set main_menu_panel, so the menu's coin shop is pointed at
            // main_panel after it is built.
            m.nec_panel.GetComponent<nec_selection>().main_menu_panel = main_panel;
            m.loading_panel = loading("loading_panel", menu_obj).gameObject;
            m.forced_tut_failed = forced_tutorial("forced_failed_tut", "forced_failed_tut");
            // A null tag leaves this tutorial untagged, unlike forced_failed_tut.
            m.forced_tut_failed_health = forced_tutorial("forced_failed_tut_health", null);
            m.header_player_sprites = sprites("header_player", 3);
            m.anim = new[] { obj("menu_anim", menu_obj) };
        });
        // These three counts show the PlayerPrefs keys for air strikes, med kits and grenades,
        // next to the coins shown in main_panel.
        GameObject values = obj("values");
        display("air_strikes", values, "air_strike_count");
        display("medi_kits", values, "medic_pack_count");
        display("grenades", values, "grenade_count");
    }

    static GameObject offer(string name, GameObject parent, int items, int price)
    {
        GameObject offer_obj = obj(name, parent);
        add<purchase_meta>(offer_obj, p => { p.number_of_items = items; p.price = price; });
        return offer_obj;
    }

    static void build_level()
    {
        build_common();
        GameObject gui_obj = obj("ingamegui", tag: "ingamegui");
        GameObject controls = obj("controls", gui_obj);
        GameObject success = obj("level_success_panel", gui_obj, active: false);
        GameObject fail = obj("level_fail_panel", gui_obj, active: false);
        GameObject level_tut = obj("level_forced_tut", gui_obj, active: false);
        GameObject store_obj = obj("store_panel", gui_obj, active: false);
        GameObject level_coin_shop = coin_shop(gui_obj).gameObject;
        display("store_coins", store_obj, "total_coins");
        add<store_selection>(store_obj, s =>
        {
            // Each offer pairs an item count with a coin price, for example 3 med kits for 50
            // coins. The fourth entry in both panels is a grenade offer.
            s.medic_panel = new[] { offer("medic_offer_1", store_obj, 1, 10), offer("medic_offer_2", store_obj, 3, 50), offer("medic_offer_3", store_obj, 5, 80), offer("grenade_offer_1", store_obj, 2, 20) };
            s.air_strike_panel = new[] { offer("air_strike_offer_1", store_obj, 1, 30), offer("air_strike_offer_2", store_obj, 3, 80), offer("air_strike_offer_3", store_obj, 5, 120), offer("grenade_offer_2", store_obj, 5, 45) };
            // The store's coin shop is this scene's own copy, built under gui_obj.
            s.nec_panel = level_coin_shop;
        });
        Image cross_hair = image("cross_hair", controls);
        GameObject shoot = obj("shoot_btn", controls), zoom = obj("zoom_btn", controls);
        add<InGameGUI>(gui_obj, g =>
        {
            g.ingame_native_banner = obj("ingame_native_banner", gui_obj);
            g.victory_image = obj("victory_image", success);
            g.game_ended_image = obj("game_ended_image", success);
            g.game_end_total_coins = text("game_end_total_coins", success);
            g.game_end_enimies_killed_count = text("game_end_enimies_killed_count", success);
            g.double_coins_text = text("double_coins_text", success);
            g.level_success_panel = success;
            g.level_fail_panel = fail;
            g.forced_failed_tut = level_tut;
            g.forced_tut_text = text("forced_tut_text", level_tut);
            g.shoot_btn = shoot;
            g.zoom_btn = zoom;
            g.cross_hair = cross_hair.gameObject;
            g.cross_hair_sprites = sprites("cross_hair", 3);
            g.header_player_sprites = sprites("header_player", 3);
            g.player_img = image("player_img", gui_obj);
            g.health_img = image("health_img", gui_obj);
            g.health_value_count = text("health_value_count", gui_obj);
            g.armour_value_count = text("armour_value_count", gui_obj);
            g.enemies_killed_count = text("enemies_killed_count", gui_obj);
            g.air_strike_count = text("air_strike_count", controls);
            g.medi_kit_count = text("medi_kit_count", controls);
            g.grenade_count = text("grenade_count", controls);
            g.objs_to_disable = new[] { controls };
            // The weapon, crosshair, shoot and zoom objects are gathered here for InGameGUI to
            // pass on to the player.
            g.shooting_objs_to_set_in_player = new[] { obj("weapon", controls), cross_hair.gameObject, shoot, zoom };
            g.loading_obj = loading("loading", gui_obj).gameObject;
            g.pause_panel = obj("pause_panel", gui_obj, active: false);
            g.store_panel = store_obj;
            g.swap_panel = obj("swap_panel", gui_obj, active: false);
            g.rate_us_panel = obj("rate_us_panel", gui_obj, active: false);
            g.rate_us_check = obj("rate_us_check", gui_obj, active: false);
            g.armour_label = obj("armour_label", gui_obj);
            g.share_us_panel = obj("share_us_panel", gui_obj, active: false);
            g.share_added_coins = obj("share_added_coins", gui_obj, active: false);
            g.doubled_panel = obj("doubled_panel", gui_obj, active: false);
            g.relaod_text = obj("relaod_text", gui_obj, active: false);
            g.adv_obj = obj("adv_obj", gui_obj, active: false);
            // Five rockets is the same number as enemy_spawner.max_rockets.
            g.rocket_remaining = 5;
        });
        // GameManager.player_won calls GetComponent<InGameGUI> on its own object, so it must stay
        // on gui_obj beside InGameGUI, and so must store.
        add<GameManager>(gui_obj);
        add<store>(gui_obj);

        GameObject item_picker_obj = obj("item_picker");
        add<item_picker>(item_picker_obj, i => i.grenade = grenade_prefab);
        // The jet and grenade handed over here are the prefabs from make_prefabs, not objects in
        // this scene.
        add<store_item_controller>(obj("store_item_controller", tag: "store_item_controller"), s => { s.item_picker = item_picker_obj; s.jet = jet_prefab; s.gernade = grenade_prefab; });
        // fly_manager carries only its tag and has no components.
        obj("fly_manager", tag: "fly_manager");
        GameObject fade = obj("fade_manager", tag: "fade_manager");
        // The fade image starts as fully clear black. fade_out loops only while alpha is above 0,
        // so it ends at once unless the alpha has been raised first.
        add<FadeManager>(fade, f => f.fadeImage = add<Image>(obj("fade_image", fade), i => i.color = new Color(0, 0, 0, 0)));

        GameObject starter = obj("level_starter");
        // read_date_starter inherits read_date's Awake, so the level scene also reads the dev_rel
        // flag.
        add<read_date_starter>(starter);
        GameObject start_panel = obj("start_panel", starter);
        add<game_starter>(starter, s =>
        {
            s.texture_barrier = new[] { new Material { name = "sand" }, new Material { name = "stone" } };
            s.players = players;
            s.players_fly = players_fly;
            s.prefabs_enemy_objs = enemies;
            s.env_array = levels;
            // This makes one transform per level, level_pos_0 to level_pos_10, all at the origin.
            // Index n matches env_array[n].
            s.env_array_pos = levels.Select((l, n) => at(obj("level_pos_" + n, starter), 0, 0, 0).transform).ToArray();
            s.start_panel = start_panel;
            s.adv_panel = obj("level_adv_panel", starter);
            s.tutorial_panel = obj("tutorial_panel", starter, active: false);
            // The tips panel and both texts sit under start_panel, so they are hidden along with
            // it.
            s.tips_panel = obj("tips_panel", start_panel);
            s.level_show_text = text("level_show_text", start_panel);
            s.level_text = text("level_text", start_panel);
        });
    }
}
