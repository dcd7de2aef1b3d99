/*
 * Copies the game state between the live scripts and the Game record, and writes that record to or
 * reads it from the current slot's file with BinaryFormatter. Save gathers values from
 * Player_Stat, the item tables and first_menu into Game.FileSave and serializes it; Load
 * deserializes into Game.FileSave and pushes the same values back, routing the sound settings
 * through Player_Stat's handlers. Position is kept apart: LoadPosition reads the x and y stored in
 * Game.FileSave, so it belongs after a Load or Save has filled that record. Every method reads the
 * static instances Player_Stat.PlayerStat, first_menu.FirstMenu and the tables, which must exist
 * before any call.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Saves the run into the Game record of the current slot and loads it back. The slot's file is
/// persistentDataPath/savedGames{slot}.gd, the file first_menu checks.
/// </summary>
public static class save_load_scr
{
    static string SavePath()
    {
        // Built again at each call from Save_Slot, so a slot chosen later takes effect at the next
        // save or load; slot 2 gives persistentDataPath + "/savedGames2.gd".
        return Application.persistentDataPath + "/savedGames" + first_menu.FirstMenu.Save_Slot + ".gd";
    }

    /// <summary>
    /// Fills Game.FileSave from the live values and writes it. Fields that no live value holds
    /// (art_equip, equip_change_art, Game_num) stay as they are.
    /// </summary>
    public static void Save()
    {
        Player_Stat stat = Player_Stat.PlayerStat;
        // Reusing a record that is already loaded, instead of making a new one, is what lets the
        // fields Save does not fill carry over.
        if (Game.FileSave == null) Game.FileSave = new Game();
        Game game = Game.FileSave;

        game.Stat_level = stat.Stat_level;
        game.Stat_point = stat.Stat_point;
        game.Stat_Hp = stat.Stat_Hp;
        game.Stat_Ap = stat.Stat_Ap;
        game.Stat_Dp = stat.Stat_Dp;
        game.Stat_Agi = stat.Stat_Agi;
        game.Stat_Luc = stat.Stat_Luc;
        game.Stat_Energy = stat.Stat_Energy;
        game.Stat_EXP = stat.Stat_EXP;
        game.Cur_EXP = stat.Cur_EXP;
        game.Stat_Gold = stat.Stat_Gold;
        game.Stat_Shard = stat.Stat_Shard;
        game.Stat_Honor = stat.Stat_Honor;
        game.Max_level = stat.Max_level;
        game.timetobattle = stat.timetobattle;

        game.Music_number = stat.Music_number;
        game.On_Music = stat.On_Music;
        game.On_Sounds = stat.On_Sounds;
        game.Volume_Music = stat.Volume_Music;
        game.Volume_Sounds = stat.Volume_Sounds;

        game.run_exp = stat.run_exp;
        game.run_death = stat.run_death;
        game.run_boss_defeat = stat.run_boss_defeat;
        game.run_total_battle = stat.run_total_battle;
        game.run_gold_gain = stat.run_gold_gain;
        game.run_shard_gain = stat.run_shard_gain;

        game.All_exp = stat.All_exp;
        game.All_time_played = stat.All_time_played;
        game.All_death = stat.All_death;
        game.All_boss_defeat = stat.All_boss_defeat;
        game.All_total_battle = stat.All_total_battle;
        game.All_top_damage = stat.All_top_damage;
        game.All_gold = stat.All_gold;
        game.All_shard = stat.All_shard;
        game.All_Honor = stat.All_Honor;

        game.boss_status = stat.boss_status;
        game.chest_open = stat.chest_open;
        game.set_wea_equip = stat.set_wea_equip;
        game.set_arm_equip = stat.set_arm_equip;
        game.set_acc_equip = stat.set_acc_equip;
        game.acc_eq_button_status = stat.acc_eq_button_status;
        // Only x and y are stored; LoadPosition keeps each object's current z.
        game.pos_x = stat.Player_obj.transform.position.x;
        game.pos_y = stat.Player_obj.transform.position.y;

        // Array fields are assigned by reference, so after a save the record and the tables hold
        // the same arrays and later table changes show in Game.FileSave too.
        game.weapon_status_save = wea_init_scr.WeaInit.weapon_status;
        game.weapon_upgrade_save = wea_init_scr.WeaInit.weapon_forge;
        game.armor_status_save = armor_init_scr.ArmInit.status;
        game.armor_upgrade_save = armor_init_scr.ArmInit.weapon_forge;
        game.art_status_save = art_init_scr.ArtInit.art_status;
        game.art_upgrade_save = art_init_scr.ArtInit.art_upgrade;
        game.acc_have_save = acc_init_scr.AccInit.acc_have;

        game.game_begin = first_menu.FirstMenu.game_begin;
        game.char_number = first_menu.FirstMenu.char_number;

        BinaryFormatter bf = new BinaryFormatter();
        // File.Create replaces any earlier file for the slot, and the using block closes the
        // stream even when Serialize throws.
        using (FileStream file = File.Create(SavePath()))
        {
            bf.Serialize(file, game);
        }
    }

    /// <summary>
    /// Reads the slot's file into Game.FileSave and puts every field back where it came from.
    /// Without a file nothing changes.
    /// </summary>
    public static void Load()
    {
        // Checked before anything is touched, so a missing file leaves Game.FileSave and every
        // live value as they were.
        if (!File.Exists(SavePath())) return;
        BinaryFormatter bf = new BinaryFormatter();
        using (FileStream file = File.Open(SavePath(), FileMode.Open))
        {
            // The record read replaces Game.FileSave even when one was already loaded.
            Game.FileSave = (Game)bf.Deserialize(file);
        }
        Game game = Game.FileSave;
        Player_Stat stat = Player_Stat.PlayerStat;

        stat.Stat_level = game.Stat_level;
        stat.Stat_point = game.Stat_point;
        stat.Stat_Hp = game.Stat_Hp;
        stat.Stat_Ap = game.Stat_Ap;
        stat.Stat_Dp = game.Stat_Dp;
        stat.Stat_Agi = game.Stat_Agi;
        stat.Stat_Luc = game.Stat_Luc;
        stat.Stat_Energy = game.Stat_Energy;
        stat.Stat_EXP = game.Stat_EXP;
        stat.Cur_EXP = game.Cur_EXP;
        stat.Stat_Gold = game.Stat_Gold;
        stat.Stat_Shard = game.Stat_Shard;
        stat.Stat_Honor = game.Stat_Honor;
        stat.Max_level = game.Max_level;
        stat.timetobattle = game.timetobattle;

        stat.Music_number = game.Music_number;
        // The settings reach the sound through their own handlers: the sliders set the volumes,
        // and each toggle, pressed from the other state, mutes the source and sets its sprite.
        stat.Slider_Music.value = game.Volume_Music;
        // Volume_Music and Volume_Sounds are not copied directly; they reach Player_Stat only
        // through these slider handlers.
        stat.Music_Slide();
        stat.Slider_Sounds.value = game.Volume_Sounds;
        stat.Sounds_Slide();
        // Worked through: a save with On_Music true sets it false here, and Music_Off, pressed
        // from off, turns it back on.
        stat.On_Music = !game.On_Music;
        stat.Music_Off();
        stat.On_Sounds = !game.On_Sounds;
        stat.Sounds_Off();

        stat.run_exp = game.run_exp;
        stat.run_death = game.run_death;
        stat.run_boss_defeat = game.run_boss_defeat;
        stat.run_total_battle = game.run_total_battle;
        stat.run_gold_gain = game.run_gold_gain;
        stat.run_shard_gain = game.run_shard_gain;

        stat.All_exp = game.All_exp;
        stat.All_time_played = game.All_time_played;
        stat.All_death = game.All_death;
        stat.All_boss_defeat = game.All_boss_defeat;
        stat.All_total_battle = game.All_total_battle;
        stat.All_top_damage = game.All_top_damage;
        stat.All_gold = game.All_gold;
        stat.All_shard = game.All_shard;
        stat.All_Honor = game.All_Honor;

        stat.boss_status = game.boss_status;
        stat.chest_open = game.chest_open;
        stat.set_wea_equip = game.set_wea_equip;
        stat.set_arm_equip = game.set_arm_equip;
        stat.set_acc_equip = game.set_acc_equip;
        stat.acc_eq_button_status = game.acc_eq_button_status;

        // The loaded arrays replace the tables' own, so the tables and Game.FileSave then share
        // them.
        wea_init_scr.WeaInit.weapon_status = game.weapon_status_save;
        wea_init_scr.WeaInit.weapon_forge = game.weapon_upgrade_save;
        armor_init_scr.ArmInit.status = game.armor_status_save;
        armor_init_scr.ArmInit.weapon_forge = game.armor_upgrade_save;
        art_init_scr.ArtInit.art_status = game.art_status_save;
        art_init_scr.ArtInit.art_upgrade = game.art_upgrade_save;
        acc_init_scr.AccInit.acc_have = game.acc_have_save;

        // Position is not restored here; LoadPosition does that from the same record.
        first_menu.FirstMenu.game_begin = game.game_begin;
        first_menu.FirstMenu.char_number = game.char_number;
    }

    /// <summary>
    /// Moves the player, and the camera's x and y, to the saved position.
    /// </summary>
    public static void LoadPosition()
    {
        // Nothing to do when no record has been loaded or saved.
        if (Game.FileSave == null) return;
        Transform player = Player_Stat.PlayerStat.Player_obj.transform;
        // Keeping z leaves the camera in front of the scene plane, at the -10 that
        // Scenes.BuildGame gives it.
        player.position = new Vector3(Game.FileSave.pos_x, Game.FileSave.pos_y, player.position.z);
        Transform camera = Player_Stat.PlayerStat.Camera_obj.transform;
        camera.position = new Vector3(Game.FileSave.pos_x, Game.FileSave.pos_y, camera.position.z);
    }
}
