// The engine's scene files are not part of the project: these builders create the objects of
// the two scenes in code, as loading them would, and wire the scripts as they expect.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The field types FillBlanks fills: a GameObject field gets the new child itself, a Transform
    /// field its transform, and every other listed type a fresh component of that type on the
    /// child.
    /// </summary>
    static readonly Type[] BlankParts =
    {
        typeof(GameObject), typeof(Transform), typeof(Text), typeof(Image), typeof(Slider), typeof(Animator),
        typeof(AudioSource), typeof(SpriteRenderer), typeof(MeshRenderer), typeof(TextMesh), typeof(BoxCollider2D)
    };

    public static void Register()
    {
        // Engine.LoadScene looks builders up by scene number, which is why Program.Main registers
        // before loading scene 0; BuildGame runs when the intro loads scene 1.
        SceneManager.builders[0] = BuildIntro;
        SceneManager.builders[1] = BuildGame;
    }

    /// <summary>Scene 0: the intro, which loads scene 1 after a second.</summary>
    public static void BuildIntro()
    {
        Add<Load_Main_Scene>("Load_Main_Scene");
    }

    /// <summary>Scene 1: the game.</summary>
    public static void BuildGame()
    {
        // The camera sits at z -10, in front of the 2D plane; LoadPosition later moves only its x
        // and y.
        GameObject camera = new GameObject("Main_Camera");
        camera.transform.position = new Vector3(0, 0, -10);

        // The tag and BoxCollider2D here are what Program.Touch picks by default, so "touch
        // Teleport" reaches scripts as if the player walked in.
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<BoxCollider2D>();
        char_controll walk = player.AddComponent<char_controll>();
        walk.TargetSpriteRenderer = player.AddComponent<SpriteRenderer>();
        // A second collider under the player with its own tag; "touch NAME Player_Zone_Coll" sends
        // this one instead of the player's.
        GameObject zoneCollider = Make("Player_Zone_Coll", player.transform);
        zoneCollider.tag = "Player_Zone_Coll";
        zoneCollider.AddComponent<BoxCollider2D>();

        // armor_init_scr and art_init_scr set their static instance in the constructor, so adding
        // them is enough for save_load_scr to reach ArmInit and ArtInit.
        Player_Stat stat = Add<Player_Stat>("Player_Stat");
        Battle_script battle = Add<Battle_script>("Battle_script");
        first_menu menu = Add<first_menu>("first_menu");
        Menu_stat points = Add<Menu_stat>("Menu_stat");
        acc_init_scr acc = Add<acc_init_scr>("acc_init_scr");
        wea_init_scr weapons = Add<wea_init_scr>("wea_init_scr");
        armor_init_scr armours = Add<armor_init_scr>("armor_init_scr");
        Add<art_init_scr>("art_init_scr");
        music_play music = Add<music_play>("music_play");
        AdMob_Manager ads = Add<AdMob_Manager>("AdMob_Manager");
        Add<MonsterPlacer>("MonsterPlacer");

        // The enemy starts inactive; MonsterPlacer.StartPlacing moves it 1.5 units from the player
        // and activates it.
        GameObject enemyObj = Make("enemy_attack_scr");
        enemy_attack_scr enemy = enemyObj.AddComponent<enemy_attack_scr>();
        enemy.target_pos = player.transform;
        enemyObj.SetActive(false);

        stat.Player_obj = player;
        stat.Player_spr = walk.TargetSpriteRenderer;
        stat.Camera_obj = camera;
        stat.Enemy_Obj = enemyObj;
        stat.GoogleAdsScript = ads;
        // Sixteen clips named sound0 to sound15; Clips gives them names only.
        stat.Audio_Clip = Clips("sound", 16);
        stat.On_Music = true;
        stat.On_Sounds = true;
        // These volumes match the slider values set below, so the stored settings and the sliders
        // agree before any load.
        stat.Volume_Music = 20;
        stat.Volume_Sounds = 10;
        stat.Slider_Music = Make("Slider_Music", stat.transform).AddComponent<Slider>();
        stat.Slider_Music.value = 20;
        stat.Slider_Sounds = Make("Slider_Sounds", stat.transform).AddComponent<Slider>();
        stat.Slider_Sounds.value = 10;
        stat.On_spr = new Sprite { name = "on" };
        stat.Off_spr = new Sprite { name = "off" };
        // Eleven music clips; the source is given the first and starts playing at once.
        music.Music_clip = Clips("music", 11);
        music.Music_source = Make("Music_source", music.transform).AddComponent<AudioSource>();
        music.Music_source.clip = music.Music_clip[0];
        music.Music_source.Play();
        stat.Source_Music = music.Music_source;
        battle.Enemy_Object = enemy;
        battle.Hit_Heal = Clips("hit_heal", 15);

        // The templates the scripts clone, each the first entry of its container.
        stat.obj_container = Make("obj_container", stat.transform).transform;
        stat.Item_Drop = Add<drop_item_scr>("Item_Drop", stat.obj_container).gameObject;
        stat.acc_b_container = Make("acc_b_container", stat.transform).transform;
        acc.Acc_Menu = Make("Acc_Menu", acc.transform);
        // The accessory slot template also points at Acc_Menu, the menu it belongs to.
        acc_equip_b slot = Add<acc_equip_b>("acc_eq_button", stat.acc_b_container);
        slot.Acc_Canvas = acc.Acc_Menu;
        stat.acc_eq_button = slot.gameObject;
        points.button_container = Make("button_container", points.transform).transform;
        points.Stat_Button = Add<stat_button>("Stat_Button", points.button_container).gameObject;

        // The row container and the sort controls hang under Acc_Menu, so closing Acc_Menu at the
        // end also hides them; seven of each, named Sort_bSpr0 to Sort_bSpr6 and Sort_bTxt0 to
        // Sort_bTxt6.
        acc.button_container = Make("button_container", acc.Acc_Menu.transform).transform;
        acc.Sort_bSpr = Enumerable.Range(0, 7).Select(i => Make("Sort_bSpr" + i, acc.Acc_Menu.transform).AddComponent<Image>()).ToArray();
        acc.Sort_bTxt = Enumerable.Range(0, 7).Select(i => Make("Sort_bTxt" + i, acc.Acc_Menu.transform).AddComponent<Text>()).ToArray();
        acc.Buy_Canvas = Make("Buy_Canvas", acc.transform);
        acc_but_scr item = Add<acc_but_scr>("acc_Button", acc.button_container);
        item.Buy_Canvas = acc.Buy_Canvas;
        // Accessory rows get a buy dialog only; null is passed for the forge dialog.
        DialogParts(item, acc.Buy_Canvas.transform, null);
        acc.acc_Button = item.gameObject;

        // One row a weapon and one an armour, sharing their table's buy and forge dialogs.
        weapons.Buy_Canvas = Make("Buy_Canvas", weapons.transform);
        weapons.Up_Canvas = Make("Up_Canvas", weapons.transform);
        armours.Buy_Canvas = Make("Buy_Canvas", armours.transform);
        armours.Up_Canvas = Make("Up_Canvas", armours.transform);
        // Ten rows per table, with but_number 0 to 9 matching the ten entries of armor_init_scr's
        // arrays; DialogParts makes each part for row 0 and every later row finds and shares it.
        for (int i = 0; i < 10; i++)
        {
            wea_but_scr wea = Add<wea_but_scr>("wea_but_scr", weapons.transform);
            wea.but_number = i;
            wea.Buy_Canvas = weapons.Buy_Canvas;
            wea.Up_Canvas = weapons.Up_Canvas;
            DialogParts(wea, weapons.Buy_Canvas.transform, weapons.Up_Canvas.transform);
            arm_but_scr arm = Add<arm_but_scr>("arm_but_scr", armours.transform);
            arm.but_number = i;
            arm.Buy_Canvas = armours.Buy_Canvas;
            arm.Up_Canvas = armours.Up_Canvas;
            DialogParts(arm, armours.Buy_Canvas.transform, armours.Up_Canvas.transform);
        }

        // Five hero sheets of 3 by 4 frames.
        menu.char_spr = Enumerable.Range(0, 5).Select(i => new Sprite { name = "hero" + i, rect = new Rect(0, 0, 96, 128), texture = new Texture2D(96, 128) { name = "hero" + i } }).ToArray();
        menu.animFrames_w = 3;
        menu.animFrames_h = 4;

        // Zone_shard comes out as 1 here and 5 for the level 40 zone, from 1 + level / 10 with
        // integer division.
        Zone("Zone_Coll", 2, false, new Vector3(0, 0, 0));
        Zone("Zone_Coll", 40, true, new Vector3(60, 0, 0));
        // Level 5 gives a shard count of 1, which the assignment below raises to 5; its accessory
        // drops replace the ones Zone set.
        Zone_Coll boss = Zone("Boss", 5, false, new Vector3(4, 3, 0));
        boss.Boss_Trigger = true;
        boss.myindex = 0;
        boss.Boss_Power = 2;
        boss.Boss_Energy = 3;
        boss.Zone_shard = 5;
        boss.Boss_Sprite = new Sprite { name = "boss0" };
        boss.mon_drop_acces = new int[] { 36, 42, 0, 0 };
        boss.mon_drop_procent = new int[] { 50, 50, 0, 0 };

        for (int i = 0; i < 3; i++)
        {
            // Three chests at x -3 and y 2, 4 and 6, holding 500, 1000 and 1500 gold; drop_art
            // takes -1, 8 and 0 in turn.
            chest_scr chest = Add<chest_scr>("chest_scr");
            chest.transform.position = new Vector3(-3, 2 + 2 * i, 0);
            chest.chest_number = i;
            chest.ches_anim_number = i;
            chest.drop_gold = 500 + 500 * i;
            chest.drop_art = new[] { -1, 8, 0 }[i];
            chest.Item_Drop = stat.Item_Drop;
            chest.drop_position_obj = stat.obj_container;
        }

        music_change musicZone = Add<music_change>("music_change");
        musicZone.Music_number = 2;
        musicZone.Music_source = music.Music_source;
        Add<Map_On_Off>("Map_On_Off");
        // A second Map_On_Off 100 units from the first.
        Add<Map_On_Off>("Map_On_Off_far").transform.position = new Vector3(100, 0, 0);
        // At (0, 8) the teleport is within the 10 units Teleport_On_Off allows while the player
        // stands at the origin, so it stays shown there.
        Add<Teleport>("Teleport").transform.position = new Vector3(0, 8, 0);

        oblaka_anim clouds = Add<oblaka_anim>("oblaka_anim");
        clouds.Oblaka_container = Make("Oblaka_container", clouds.transform).transform;
        clouds.Oblaka = Add<Oblako_destroy>("Oblaka", clouds.Oblaka_container).gameObject;
        clouds.Oblaka2 = Add<Oblako_destroy>("Oblaka2", clouds.Oblaka_container).gameObject;

        GameObject ui = new GameObject("UI");
        // Settings_Button carries PlayerHolder, whose SettingsButtonOver stops char_controll from
        // walking; the other two buttons carry player_holder, the map one with map_obj set.
        Add<DisableWhenBattle>("Menu_Buttons", ui.transform);
        Add<player_holder>("Inventory_Button", ui.transform).gameObject.AddComponent<Image>();
        Add<PlayerHolder>("Settings_Button", ui.transform).gameObject.AddComponent<Image>();
        Add<player_holder>("Map_Button", ui.transform).map_obj = true;

        // Runs after all wiring, so only fields still unset get placeholder children.
        FillBlanks();
        // The wiring above sets neither field, so these calls must come after FillBlanks.
        battle.Animation_Win.gameObject.AddComponent<Image>();
        battle.Animation_Lose.gameObject.AddComponent<Image>();

        // The dialogs and screens that the scripts open start closed.
        foreach (GameObject closed in new[] { stat.danger_menu, stat.drop_canv, stat.loading_menu, stat.quit_menu,
            battle.battle_canvas, battle.battle_fon, battle.Close_Battle, battle.Start_Battle, battle.Game_Over_Menu,
            battle.black_fon2, battle.Escape_b, menu.Start_New_Game_Canv, menu.Main_Menu, acc.Acc_Menu, acc.Buy_Canvas,
            weapons.Buy_Canvas, weapons.Up_Canvas, armours.Buy_Canvas, armours.Up_Canvas })
            closed.SetActive(false);
    }

    static Zone_Coll Zone(string name, int level, bool up, Vector3 position)
    {
        Zone_Coll zone = Add<Zone_Coll>(name);
        zone.transform.position = position;
        zone.zone_level = level;
        zone.mon_up = up;
        zone.Zone_shard = 1 + level / 10;
        // Four materials per zone, and each drop array has four entries lined up by index.
        zone.Zone_mat = Enumerable.Range(0, 4).Select(i => new Material { name = "zone_mat" + i }).ToArray();
        zone.mon_drop_weapon = new int[] { 1, 0, 0, 7 };
        zone.mon_drop_armor = new int[] { 0, 1, 0, 7 };
        zone.mon_drop_acces = new int[] { 0, 0, 2, 6 };
        zone.mon_drop_procent = new int[] { 10, 10, 10, 10 };
        return zone;
    }

    /// <summary>A row's buy and forge dialog parts live on the dialogs it shares.</summary>
    static void DialogParts(MonoBehaviour row, Transform buy, Transform up)
    {
        // Only parts the row's type declares as a public field are wired; names starting with "up"
        // go to the forge dialog, the rest to the buy dialog.
        foreach (string part in new[] { "Buy_icon", "buy_name", "buy_price", "up_icon", "up_name", "up_price" })
        {
            FieldInfo field = row.GetType().GetField(part);
            if (field == null) continue;
            Transform dialog = part.StartsWith("up") ? up : buy;
            // A part made for an earlier row under the same dialog is reused through the first
            // Behaviour on it; otherwise a child of that name is made carrying a component of the
            // field's type.
            GameObject obj = Engine.objects.FirstOrDefault(o => o.transform.parent == dialog && o.name == part);
            field.SetValue(row, obj != null ? obj.GetComponents<Behaviour>()[0] : Make(part, dialog).AddComponent(field.FieldType));
        }
    }

    /// <summary>
    /// Every public field of an engine part that the wiring left unset gets its own blank child
    /// object named after the field.
    /// </summary>
    static void FillBlanks()
    {
        // The object list is copied first, so the children made in this loop are not walked and
        // their scripts get no blanks.
        foreach (MonoBehaviour script in Engine.objects.ToArray().SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Only public instance fields of a BlankParts type whose value is null by
                // UnityEngine.Object's equality are filled; an unset Text field gets a child named
                // after the field with a new Text.
                if (!BlankParts.Contains(field.FieldType) || field.GetValue(script) as UnityEngine.Object != null) continue;
                GameObject part = Make(field.Name, script.transform);
                if (field.FieldType == typeof(GameObject)) field.SetValue(script, part);
                else if (field.FieldType == typeof(Transform)) field.SetValue(script, part.transform);
                else field.SetValue(script, part.AddComponent(field.FieldType));
            }
        }
    }

    static AudioClip[] Clips(string name, int count)
    {
        // With "sound" and 16 the names run sound0 to sound15.
        return Enumerable.Range(0, count).Select(i => new AudioClip { name = name + i }).ToArray();
    }

    static GameObject Make(string name, Transform parent = null)
    {
        GameObject obj = new GameObject(name);
        // Without a parent the object stays at the root.
        if (parent != null) obj.transform.SetParent(parent);
        return obj;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        // The object is named by the caller, not by the component type.
        return Make(name, parent).AddComponent<T>();
    }
}
