/*
 * Plays fights against the scene built by the shared Play harness: each case starts a run with
 * NewGame, usually meets an enemy with MeetEnemy, drives Battle_script through text commands,
 * advances game time with Wait and then reads the Player_Stat and Battle_script singletons.
 * Strong() makes the hero win outright, so a won fight ends within the waits used. Timed checks
 * sit on both sides of a delay, so they pin down when something happens and not only that it
 * happens.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : Play
{
    [Fact]
    public void A_won_battle_pours_its_exp_into_the_player_and_closing_it_pays_the_gold()
    {
        NewGame();
        Strong();
        MeetEnemy();
        // Five seconds of game time after START_BATTLE are enough for the fight to end when the
        // hero is Strong.
        Do("call Battle_script START_BATTLE");
        Wait(5);
        Assert.True(Battle.WIN);
        Assert.Equal(0, Battle.Mon_Exp);
        Assert.Equal(Battle.Player_battle_Exp, Stat.run_exp);
        Assert.True(Stat.Stat_level > 1);
        // A new run starts with 25 energy (asserted in the title cases), so 24 means the won fight
        // cost exactly one.
        Assert.Equal(24, Stat.Stat_Energy);
        Assert.True(Battle.Close_Battle.activeSelf);
        Assert.Equal("music9", Stat.Source_Music.clip.name);

        // The canvas hides at once, but the enemy and the gold drops only settle within the 1.5
        // seconds that follow.
        Do("call Battle_script CLOSE_BATTLE");
        Assert.False(Battle.battle_canvas.activeSelf);
        Wait(1.5);
        Assert.False(Stat.Enemy_Obj.activeSelf);
        drop_item_scr[] gold = Drops().Where(d => d.gold_drop).ToArray();
        Assert.True(gold.Length > 1);
        foreach (drop_item_scr coin in gold) Program.Touch(coin.gameObject, "Player");
        // A run starts with 0 gold, so Stat_Gold is the sum of the pieces. The two bounds require
        // the pieces to reach Mon_Gold and the last one to carry the total past it: for 100 gold,
        // pieces of 40, 40, 30 pass, while 60, 60, 10 fail because 130 - 10 is still 120.
        Assert.True(Stat.Stat_Gold >= Battle.Mon_Gold);
        Assert.True(Stat.Stat_Gold - gold.Last().gold_value < Battle.Mon_Gold);
        Assert.Equal(gold.Sum(d => d.gold_value), Stat.Stat_Gold);
        Assert.Equal("" + Stat.Stat_Gold, Stat.Main_Gold.text);
    }

    [Fact]
    public void Heal_heals_once_up_to_max_hp_and_escape_loses_the_battle_for_3_energy()
    {
        NewGame();
        // This chest's artifact is the one that sets hp_pot, the amount a heal restores.
        Do("touch chest_scr#1");
        Wait(2);
        Program.Touch(Drops().Single(d => d.art_drop).gameObject, "Player");
        Wait(0.1);
        Assert.Equal(30f, art_init_scr.ArtInit.hp_pot);
        // Counts what is still on the ground from the chest, so the last check can show that a
        // lost fight adds no drops.
        int chestGold = Drops().Length;
        MeetEnemy();
        Assert.True(Battle.Heal_Button.activeSelf);
        Battle.Player_battle_Hp = 10;
        // HEAL_B is pressed before the fight starts; the check after START_BATTLE expects 10 + 30
        // hp, and a second press once the button is hidden leaves HEAL false.
        Do("call Battle_script HEAL_B");
        Do("call Battle_script START_BATTLE");
        Assert.Equal(10 + 30, Battle.Player_battle_Hp);
        Assert.False(Battle.Heal_Button.activeSelf);
        Do("call Battle_script HEAL_B");
        Assert.False(Battle.HEAL);

        Do("call Battle_script EscapeBattle");
        Wait(3);
        Assert.False(Battle.WIN);
        // 25 energy at the start of the run minus 3 for escaping leaves 22.
        Assert.Equal(22, Stat.Stat_Energy);
        Assert.Equal(1, Stat.run_death);
        Assert.True(Battle.Close_Battle.activeSelf);
        Do("call Battle_script CLOSE_BATTLE");
        Wait(1);
        Assert.False(Stat.Enemy_Obj.activeSelf);
        Assert.Equal(chestGold, Drops().Length);
    }

    [Fact]
    public void A_won_boss_battle_clears_the_boss_gives_energy_and_drops_shards()
    {
        NewGame();
        Strong();
        Do("touch Zone_Coll#0 Player_Zone_Coll");
        Do("touch Boss");
        // Touching the boss in zone 0 marks the fight as a boss fight before it starts, with its
        // own music and sprite.
        Assert.True(Battle.boss_fight);
        Assert.Equal("music4", Stat.Source_Music.clip.name);
        Assert.Equal("boss0", Battle.Mon_battle_spr.sprite.name);
        Do("call Battle_script START_BATTLE");
        Wait(5);
        Assert.True(Battle.WIN);
        Assert.False(Stat.boss_status[0]);
        Assert.False(Obj("Boss").activeSelf);
        // The expected 29 is written as 25 + 3 + 1 on top of the new-run 25; a plain won fight in
        // the first case ends at 24.
        Assert.Equal(25 + 3 + 1, Stat.Stat_Energy);
        Assert.Equal(1, Stat.run_boss_defeat);

        Do("call Battle_script CLOSE_BATTLE");
        Wait(1);
        // Closing the boss fight moves the monsters to zone level 2.
        Assert.Equal(2, Battle.Monster_Stat.zone_level);
        drop_item_scr[] shards = Drops().Where(d => d.shard_drop).ToArray();
        Assert.NotEmpty(shards);
        Assert.All(shards, d => Assert.InRange(d.shard_value, 5, 9));
        foreach (drop_item_scr shard in shards) Program.Touch(shard.gameObject, "Player");
        // Shards start at 0 in a new run, so the total picked up must equal the sum of the shard
        // drops.
        Assert.Equal(shards.Sum(d => d.shard_value), Stat.Stat_Shard);
    }

    [Fact]
    public void Luck_above_225_doubles_the_monsters_gold()
    {
        NewGame();
        // 224 and 226 sit either side of 225, so only the second value crosses the luck threshold.
        Stat.Stat_Luc = 224;
        Stat.CHANGE_ALL_STATUS();
        MeetEnemy();
        int unlucky = Battle.Mon_Gold;
        Stat.Stat_Luc = 226;
        Stat.CHANGE_ALL_STATUS();
        // PREPARE_TO_DIE recomputes the current monster from the refreshed stats, so both gold
        // values come from the same monster and only luck differs between them.
        Do("call Battle_script PREPARE_TO_DIE");
        // Not quite twice: luck also adds its own gold bonus, sqrt(Luc) / 60, and the gold is cut to an int.
        Assert.InRange(Battle.Mon_Gold / (double)unlucky, 1.99, 2.04);
    }

    [Fact]
    public void With_no_energy_left_closing_the_battle_runs_the_timer_then_the_summary_adds_the_run()
    {
        NewGame();
        // With 1 energy, the escape's cost of 3 leaves none, so closing the fight starts the
        // game-over timer rather than ending the battle normally.
        Stat.Stat_Energy = 1;
        Stat.Stat_level = 4500;
        MeetEnemy();
        Do("call Battle_script EscapeBattle");
        Do("call Battle_script START_BATTLE");
        Do("call Battle_script CLOSE_BATTLE");
        Assert.False(Battle.Enemy_Object.battle_win);
        Assert.True(Stat.Canvas_Timer.activeSelf);
        Assert.True(Stat.Game_Over_Status);
        Assert.Equal("music7", Stat.Source_Music.clip.name);
        // One second into the timer the countdown shows 4.
        Wait(1);
        Assert.Equal("4", Stat.Timer_game_over.text);
        Wait(6.2);
        // The game-over menu appears within 7.2 seconds, but the run is only added to the all-time
        // totals in the 1.2 seconds after that, so All_time_played is checked on both sides.
        Assert.True(Battle.Game_Over_Menu.activeSelf);
        Assert.Equal(0, Stat.All_time_played);
        Wait(1.2);
        Assert.Equal(1, Stat.All_time_played);
        Assert.Equal(1, Stat.All_death);
        Assert.Equal("0", Stat.run_boss_defeat_txt.text);
        Assert.Equal(0, Stat.All_boss_defeat);
        Assert.Equal(1, Stat.All_total_battle);
        Assert.Equal(2, Stat.Stat_Honor);
        Assert.Equal(2, Stat.All_Honor);
        // The run's honor text shows the previous total, 0, and the coloured gain, +2.
        Assert.Equal("0 <color=#80FFD5FF>+2</color>", Stat.run_honor_txt.text);
    }

    [Fact]
    public void Ads_load_a_banner_and_after_a_won_battle_an_interstitial_shown_half_a_second_after_asked()
    {
        // The ad manager reports through Console, so output goes to a StringWriter for the checks;
        // the finally block puts the real writer back even when an assertion fails.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Do("call AdMob_Manager Start_Up_Banner");
            Assert.Equal("[ads] banner YOUR_BANNER_AD_UNIT_ID loaded", output.ToString().Trim());
            NewGame();
            Strong();
            MeetEnemy();
            Do("call Battle_script START_BATTLE");
            Wait(5);
            Do("call Battle_script CLOSE_BATTLE");
            Assert.EndsWith("[ads] interstitial YOUR_INTERSTITIAL_AD_UNIT_ID loaded", output.ToString().Trim());
            Do("call AdMob_Manager Show_BannerBIG");
            // The interstitial is asked for here: nothing says shown after 0.4 seconds, and it is
            // shown by 0.6 seconds.
            Wait(0.4);
            Assert.DoesNotContain("shown", output.ToString());
            Wait(0.2);
            Assert.EndsWith("[ads] interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", output.ToString().Trim());
        }
        finally
        {
            Console.SetOut(console);
        }
    }

    [Fact]
    public void The_shield_lets_through_a_share_of_the_monsters_attack_by_its_ratio_to_defence()
    {
        NewGame();
        Do("touch Zone_Coll#0 Player_Zone_Coll");
        // Each pair is Stat_Dp and the expected Player_shield, the share of the monster's attack
        // that gets through: 40 defence lets 0.4 through, 20 lets 0.6, 10 lets 0.9, and 0 lets all
        // of it through.
        foreach (var (dp, shield) in new[] { (40, 0.4f), (20, 0.6f), (10, 0.9f), (0, 1f) })
        {
            Stat.Stat_Dp = dp;
            Stat.CHANGE_ALL_STATUS();
            // Battle.PREPARE_TO_DIE recomputes the shield from the stats just refreshed; zone 0
            // was entered first so there is a monster to measure against.
            Battle.PREPARE_TO_DIE();
            Assert.Equal(shield, Battle.Player_shield);
        }
    }

    [Fact]
    public void A_crit_deals_double_damage_and_a_combo_hits_twice()
    {
        NewGame();
        // A crit bonus of 100 is relied on to make the first hit a crit, so after 1.3 seconds the
        // monster has lost exactly 2 × Sum_Stat_Ap.
        first_menu.FirstMenu.Char_Bonus_CRIT = 100;
        Stat.CHANGE_ALL_STATUS();
        MeetEnemy();
        Do("call Battle_script START_BATTLE");
        Wait(1.3);
        Assert.Equal(Battle.Mon_Hp - 2 * Stat.Sum_Stat_Ap, Battle.Mon_battle_Hp);
        Assert.Equal("" + 2 * Stat.Sum_Stat_Ap, Battle.Mon_Damage3.text);

        // -100 rules crits out and combo 100 forces a second hit; PREPARE_TO_DIE restores the
        // monster's hp, so the loss is measured from Mon_Hp again.
        first_menu.FirstMenu.Char_Bonus_CRIT = -100;
        first_menu.FirstMenu.Char_Bonus_COMBO = 100;
        Stat.CHANGE_ALL_STATUS();
        Battle.PREPARE_TO_DIE();
        Do("call Battle_script START_BATTLE");
        // The first hit lands by 0.6 seconds and the combo hit by 1.0 second, each for
        // Sum_Stat_Ap.
        Wait(0.6);
        Assert.Equal(Battle.Mon_Hp - Stat.Sum_Stat_Ap, Battle.Mon_battle_Hp);
        Wait(0.4);
        Assert.Equal(Battle.Mon_Hp - 2 * Stat.Sum_Stat_Ap, Battle.Mon_battle_Hp);
    }

    [Fact]
    public void Regeneration_heals_after_each_hit_while_the_monster_lives()
    {
        NewGame();
        // Crit and combo are both ruled out, so exactly one plain hit lands in the 1.5 seconds
        // waited and regeneration triggers once.
        first_menu.FirstMenu.Char_Bonus_CRIT = -100;
        first_menu.FirstMenu.Char_Bonus_COMBO = -100;
        // Owning artifact 9 at upgrade 2 gives the regeneration; Update_Info and CHANGE_ALL_STATUS
        // must both run before the fight for it to take effect.
        art_init_scr.ArtInit.art_status[9] = 1;
        art_init_scr.ArtInit.art_upgrade[9] = 2;
        art_init_scr.ArtInit.Update_Info();
        Stat.CHANGE_ALL_STATUS();
        MeetEnemy();
        Battle.Player_battle_Hp = 50;
        Do("call Battle_script START_BATTLE");
        Wait(1.5);
        Assert.Equal(50 + 10, Battle.Player_battle_Hp);
        Assert.Equal("+10", Battle.Player_Heal.text);
    }
}
