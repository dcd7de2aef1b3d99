/*
 * Holds a player's saved progress as public fields in one Serializable class, so a serializer can
 * write and read the whole object; the static FileSave field gives other code one shared instance.
 */
using System;

[Serializable]
public class Game
{
    /// <summary>
    /// Static, so it is shared by all code, and it stays null until something assigns a Game to it.
    /// </summary>
    public static Game FileSave;  //File save catch static class Game.

    public int[] weapon_status_save;
    public int[] weapon_upgrade_save;
    public int[] set_wea_equip;

    public int[] armor_status_save;
    public int[] armor_upgrade_save;

    public int[] art_status_save;
    public int[] art_equip;
    public int[] art_upgrade_save;
    public int[] equip_change_art;

    public int[] set_arm_equip;

    public int[] acc_have_save;
    /// <summary>
    /// Jagged array: each inner array must be created separately before its elements can be used.
    /// </summary>
    public int[][] set_acc_equip;
    public int[] acc_eq_button_status;



    public float pos_x;
    public float pos_y;

    public bool[] boss_status;

    public bool[] chest_open;

   

    public int Stat_level;
    public int Stat_point;
    public int Stat_Hp;
    public int Stat_Ap;
    public int Stat_Dp;
    public int Stat_Agi;
    public int Stat_Luc;
    public int Stat_Energy;
    public long Stat_EXP;
    public long Cur_EXP;

    public int Stat_Gold;
    public int timetobattle;

    public int Music_number;
    public bool On_Music, On_Sounds;
    public float Volume_Music, Volume_Sounds;

    public long run_exp;
    public int run_death;
    public int run_boss_defeat;
    public int run_total_battle;
    public int run_gold_gain;
    public int run_shard_gain;

    public long All_exp;
    public int All_time_played;
    public int All_death;
    public int All_boss_defeat;
    public int All_total_battle;
    public long All_top_damage;

    public long All_gold;
    public int All_shard;
    public int All_Honor;

    public bool game_begin;

    public int Stat_Shard;
    public int Stat_Honor;
    public int Max_level;
    /// <summary>
    /// The only field with an initializer, so a new Game has four zeroed slots here while every
    /// other array stays null.
    /// </summary>
    public int[] Game_num = new int[4];
    public int char_number;
}
