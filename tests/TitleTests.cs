/*
 * Covers the title scene and the save files: the intro that loads the game scene, the timed reveal
 * of the title buttons, save-slot browsing, hero choice with its stats and animated preview,
 * starting a new run through the loading screen and teleport, and continuing, saving and quitting.
 * Saves go to the temporary folder that Play sets as persistentDataPath, so each case starts with
 * no slot files. Many checks bracket a delay with two waits to fix when something appears.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests : Play
{
    [Fact]
    public void Intro_loads_the_game_after_a_second_and_the_title_shows_its_buttons_late_or_on_skip()
    {
        // Scene 0 is the intro: before 0.95 seconds the title menu does not exist, and by 1.05
        // seconds the game scene has loaded.
        Engine.LoadScene(0);
        Wait(0.95);
        Assert.Null(Obj("first_menu"));
        Wait(0.1);
        Assert.False(Obj("Start_b").activeSelf);
        // Start_b appears between 4.0 and 4.3 seconds after the game scene loads; once it shows,
        // Skip_b is hidden.
        Wait(4.0);
        Assert.False(Obj("Start_b").activeSelf);
        Wait(0.3);
        Assert.True(Obj("Start_b").activeSelf);
        Assert.False(Obj("Skip_b").activeSelf);

        Engine.LoadScene(1);
        Wait(1);
        Assert.False(Obj("Start_b").activeSelf);
        // SKIP_NOW reveals the buttons and the menu at once, without waiting for the delay.
        Do("call first_menu SKIP_NOW");
        Assert.True(Obj("Start_b").activeSelf);
        Assert.True(Obj("menu_all").activeSelf);
        Assert.False(Obj("Skip_b").activeSelf);
    }

    [Fact]
    public void Save_slots_show_a_saved_slots_levels_and_none_for_an_empty_one()
    {
        NewGame();
        Stat.Stat_level = 7;
        Do("call Player_Stat SAVE_GAME");

        // Slot 2 holds no file, so it reads none and the current-level line is empty; slot 1 shows
        // the saved level 7 in both.
        Do("call first_menu RIGHT_SAVE_SLOT");
        Assert.Equal("save slot: 2", Text("Save_slot_text"));
        Assert.Equal("max level: none", Text("Save_level_max"));
        Assert.Equal("", Text("Curent_max_text"));

        Do("call first_menu LEFT_SAVE_SLOT");
        Assert.Equal("save slot: 1", Text("Save_slot_text"));
        Assert.Equal("max level: 7", Text("Save_level_max"));
        Assert.Equal("CURENT LVL: 7", Text("Curent_max_text"));
    }

    [Fact]
    public void Hero_choice_shows_each_heros_stats_and_bonus_stops_at_the_ends_and_previews_frames()
    {
        // Five presses stop at hero 4, the last one, and five presses back stop at hero 0.
        for (int i = 0; i < 5; i++) Do("call first_menu RIGHT_CHAR_B");
        Assert.Equal(4, first_menu.FirstMenu.char_number);
        Assert.Equal("HP 190", Text("Stat_HP"));
        Assert.Equal("LUC 55", Text("Stat_Luc"));
        Assert.Equal("Combo chance", Text("Bonus_1"));
        Assert.Equal(10, first_menu.FirstMenu.Char_Bonus_COMBO);
        for (int i = 0; i < 5; i++) Do("call first_menu LEFT_CHAR_B");
        Assert.Equal(0, first_menu.FirstMenu.char_number);
        Assert.Equal("AP 45", Text("Stat_AP"));
        Assert.Equal("+10%", Text("Bonus_2"));

        Do("call first_menu START_NEWGAME");
        // The preview has reached frame hero0_2 by 0.45 seconds; after the selection closes it
        // shows hero0_3 and does not advance further.
        Wait(0.45);
        Assert.Equal("hero0_2", Get<UnityEngine.UI.Image>("TargetSpriteRenderer").sprite.name);
        Do("call first_menu CLOSE_CHAR_SELECT");
        Wait(1);
        Assert.Equal("hero0_3", Get<UnityEngine.UI.Image>("TargetSpriteRenderer").sprite.name);
        Wait(1);
        Assert.Equal("hero0_3", Get<UnityEngine.UI.Image>("TargetSpriteRenderer").sprite.name);
    }

    [Fact]
    public void New_game_gives_the_heros_level_1_stats_then_the_teleport_and_loading_play_out()
    {
        Wait(4.3);
        Do("call first_menu RIGHT_CHAR_B");
        Do("call first_menu NEW_GAME");
        // Hero 1 starts with 350 HP, 402 in total once everything else is added, level 1, 25
        // energy and no gold.
        Assert.Equal(350, Stat.Stat_Hp);
        Assert.Equal(402, Stat.Sum_Stat_Hp);
        Assert.Equal(1, Stat.Stat_level);
        Assert.Equal(25, Stat.Stat_Energy);
        Assert.Equal(0, Stat.Stat_Gold);
        Assert.Equal("hero1_11", Battle.Player_battle_spr.sprite.name);

        // The loading screen shows by 1.2 seconds with no music, is gone by 4.7 with the run's
        // music on and the teleport shown, and the teleport ends by 6.7 seconds, which is why
        // NewGame waits 6.6.
        Wait(1.2);
        Assert.True(Stat.loading_menu.activeSelf);
        Assert.False(Stat.Source_Music.isPlaying);
        Wait(3.5);
        Assert.False(Stat.loading_menu.activeSelf);
        Assert.Equal("music1", Stat.Source_Music.clip.name);
        Assert.True(Stat.Player_tp_obj.activeSelf);
        Wait(2);
        Assert.False(Stat.Player_tp_obj.activeSelf);
        Assert.True(Stat.Player_spr.enabled);

        // During a run, NEW_GAME asks for confirmation rather than starting over.
        Do("call first_menu NEW_GAME");
        Assert.True(Obj("Start_New_Game_Canv").activeSelf);
    }

    [Fact]
    public void Continue_brings_back_the_saved_run_in_a_new_scene()
    {
        NewGame();
        Stat.Stat_level = 9;
        Stat.Stat_Gold = 1234;
        wea_init_scr.WeaInit.weapon_status[3] = 1;
        Stat.set_acc_equip[0][0] = 5;
        Stat.Player_obj.transform.position = new Vector3(2, 5, 0);
        Do("call Player_Stat SAVE_GAME");

        // A fresh scene shows the continue button once a save exists; after loading, the run's
        // values, the equipped accessory's count, the positions and the music are back.
        Engine.LoadScene(1);
        Wait(4.3);
        Assert.True(Obj("Contunie_b").activeSelf);
        Do("call Player_Stat LOAD_GAME");
        Wait(3.2);
        Assert.Equal(9, Stat.Stat_level);
        Assert.Equal("1234", Text("Main_Gold"));
        Assert.Equal(1, wea_init_scr.WeaInit.weapon_status[3]);
        Assert.Equal(5, Stat.set_acc_equip[0][0]);
        Assert.Equal(1, acc_init_scr.AccInit.acc_equip_count[5]);
        Assert.Equal(new Vector3(2, 5, 0), Stat.Player_obj.transform.position);
        // The camera follows the loaded position at z -10.
        Assert.Equal(new Vector3(2, 5, -10), Stat.Camera_obj.transform.position);
        Assert.False(Stat.First_Menu_Down.activeSelf);
        Assert.True(Stat.Source_Music.isPlaying);
    }

    [Fact]
    public void Saves_write_the_slot_file_ending_the_run_keeps_the_highest_level_and_quit_saves()
    {
        // Slot 1 is saved to savedGames1.gd, and both SAVE_GAME commands write it.
        string file = Application.persistentDataPath + "/savedGames1.gd";
        NewGame();
        Stat.Stat_level = 12;
        Do("call Player_Stat SAVE_GAME");
        Assert.True(File.Exists(file));
        File.Delete(file);
        Do("call first_menu SAVE_GAME");
        Assert.True(File.Exists(file));
        Assert.Equal(12, Stat.Max_level);

        // Ending a run at a lower level keeps the highest level, 12.
        Stat.Stat_level = 5;
        Do("call first_menu CLOSE_RUN_GAME");
        Assert.Equal(12, Stat.Max_level);
        Assert.False(first_menu.FirstMenu.game_begin);

        Do("key Escape");
        Assert.True(Stat.quit_menu.activeSelf);
        Stat.Stat_level = 20;
        // Quitting saves before asking to quit, so reading the slot back gives level 20.
        Do("call Player_Stat QUIT_GAME");
        Assert.True(Application.quitRequested);
        save_load_scr.Load();
        Assert.Equal(20, Game.FileSave.Max_level);
    }

    [Fact]
    public void Loading_an_empty_slot_changes_nothing()
    {
        NewGame();
        Stat.Stat_Gold = 77;
        // Slot 3 has no file, so loading it leaves the gold and the running game as they were.
        first_menu.FirstMenu.Save_Slot = 3;
        save_load_scr.Load();
        Assert.Equal(77, Stat.Stat_Gold);
        Assert.True(first_menu.FirstMenu.game_begin);
    }
}
