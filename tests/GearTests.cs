/*
 * Covers the hero's growth and gear: exp turning into levels and stat points, the stat menu,
 * buying, equipping and forging weapons and armour, the accessory menu with its tabs and slots,
 * artifact bonuses, and the sound settings, including their round trip through a save slot. Each
 * case starts a run with NewGame and drives the menus through text commands, then reads
 * Player_Stat and the init scripts' singletons. Shop and forge checks set gold or shards just at
 * or just below a price to show where buying starts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GearTests : Play
{
    [Fact]
    public void Exp_raises_the_level_and_stat_points_go_into_stats_on_ok()
    {
        NewGame();
        // A level-1 hero needs 100 exp; 101 gives level 2, five stat points and a next threshold
        // of 103.
        Stat.Cur_EXP = 101;
        Wait(0.1);
        Assert.Equal(2, Stat.Stat_level);
        Assert.Equal(5, Stat.Stat_point);
        Assert.Equal(103, Stat.Stat_EXP);

        Do("call Menu_stat CHANGE_MENU_STAT");
        // Each press on the first stat button spends one point and adds 5, so two presses give 10
        // and leave 3 of the 5 points.
        Do("call Stat_Button PLUS_BUTTON");
        Do("call Stat_Button PLUS_BUTTON");
        Assert.Equal(10, Menu_stat.Menustat.stat_change[0]);
        Assert.Equal("3", Text("StatPoints_text"));
        // RESET_STAT_POINT gives back the unconfirmed points and clears the pending change.
        Do("call Menu_stat RESET_STAT_POINT");
        Assert.Equal(0, Menu_stat.Menustat.stat_change[0]);
        Assert.Equal("5", Text("StatPoints_text"));

        // Six presses with five points end at 15 for AP and 0 points after OK, which fits five
        // accepted presses of 3 AP each and a sixth with no point left.
        for (int i = 0; i < 6; i++) Do("call Stat_Button(Clone)#0 PLUS_BUTTON");
        Assert.Equal(15, Menu_stat.Menustat.stat_change[1]);
        Assert.Equal("AP", Obj("Stat_Button(Clone)#0").GetComponent<stat_button>().Stat_Name_text.text);
        Do("call Menu_stat OK_POINT");
        // The first hero starts with 45 AP, so confirming adds the 15 on top, while HP keeps its
        // 100.
        Assert.Equal(45 + 15, Stat.Stat_Ap);
        Assert.Equal(100, Stat.Stat_Hp);
        Assert.Equal(0, Stat.Stat_point);
        Assert.Equal("60 <color=#94F6FFFF>+0</color>", Obj("Stat_Button(Clone)#0").GetComponent<stat_button>().Stat_Value_text.text);
    }

    [Fact]
    public void A_big_exp_gain_takes_the_largest_level_jump_that_fits_first()
    {
        NewGame();
        // The threshold starts at 100 and rises by 3 each level, so levels 1 to 10 cost 100 + 103
        // + … + 127 = 1135; 1136 reaches level 11 with 1 exp over, 50 points (5 a level) and a
        // next threshold of 130.
        Stat.Cur_EXP = 1136;
        // One frame is enough, so the ten-level jump is taken at once rather than a level per
        // frame.
        Engine.Frame();
        Assert.Equal(11, Stat.Stat_level);
        Assert.Equal(50, Stat.Stat_point);
        Assert.Equal(1, Stat.Cur_EXP);
        Assert.Equal(130, Stat.Stat_EXP);

        // Exp equal to the threshold of 130 does not raise the level.
        Stat.Cur_EXP = 130;
        Wait(0.5);
        Assert.Equal(11, Stat.Stat_level);

        // Ten levels cost as much as ten single ones, and a high level does not overflow the cost.
        Stat.Cur_EXP = 200;
        Engine.Frame();
        Assert.Equal(12, Stat.Stat_level);
        Stat.Stat_level = 46000;
        // 3 × 46000 + 97 equals 100 + 3 × 45999, the threshold that rule gives at level 46000.
        Stat.Stat_EXP = 3 * 46000 + 97;
        Stat.Cur_EXP = Stat.Stat_EXP + 1;
        Engine.Frame();
        Assert.Equal(46001, Stat.Stat_level);
    }

    [Fact]
    public void Weapons_are_bought_with_enough_gold_equipped_for_ap_and_forged_with_shards()
    {
        NewGame();
        Assert.Equal(60, Stat.Sum_Stat_Ap);
        // 600 gold buys weapon 1 and leaves 100, so it costs 500.
        Stat.Stat_Gold = 600;
        Do("call wea_but_scr#1 PRESS_BUTTON");
        Assert.True(wea_init_scr.WeaInit.Buy_Canvas.activeSelf);
        Do("call wea_init_scr BUY_YES");
        Assert.False(wea_init_scr.WeaInit.Buy_Canvas.activeSelf);
        Assert.Equal(1, wea_init_scr.WeaInit.weapon_status[1]);
        Assert.Equal(100, Stat.Stat_Gold);

        // Weapon 2 costs more than the 100 left: no buy canvas opens, nothing is bought, and the
        // not-enough-money marker shows.
        Do("call wea_but_scr#2 PRESS_BUTTON");
        Assert.False(wea_init_scr.WeaInit.Buy_Canvas.activeSelf);
        Assert.Equal(0, wea_init_scr.WeaInit.weapon_status[2]);
        Assert.True(Obj("wea_but_scr#2").GetComponent<wea_but_scr>().not_mon.activeSelf);

        // Pressing an owned weapon equips it: status 2 marks the equipped one, and weapon 0 drops
        // back to 1, owned but not equipped.
        Do("call wea_but_scr#1 PRESS_BUTTON");
        Assert.Equal(new[] { 1, 2 }, new[] { wea_init_scr.WeaInit.weapon_status[0], wea_init_scr.WeaInit.weapon_status[1] });
        Assert.Equal(1, Stat.set_wea_equip[0]);
        Assert.Equal(98, Stat.Sum_Stat_Ap);
        Assert.Equal("Iron Sword", Stat.Equip_Wea_Name.text);

        Stat.Stat_Shard = 10;
        // The first forge costs 1 shard and adds 10% to the weapon's power: AP goes from 98 to 107
        // and the power shows 110%.
        Do("call wea_but_scr#1 PRESS_UPGRADE");
        Assert.True(wea_init_scr.WeaInit.Up_Canvas.activeSelf);
        Do("call wea_init_scr UPGRADE_YES");
        Assert.Equal(1, wea_init_scr.WeaInit.weapon_forge[1]);
        Assert.Equal(9, Stat.Stat_Shard);
        Assert.Equal(107, Stat.Sum_Stat_Ap);
        Assert.Equal("110%", Stat.Equip_Wea_Arp.text);
    }

    [Fact]
    public void Armour_is_bought_equipped_for_dp_and_forged_the_same_way()
    {
        NewGame();
        Assert.Equal(15, Stat.Sum_Stat_Dp);
        // Armour 1 costs 500: 499 gold opens no buy canvas, while exactly 500 does and leaves 0.
        Stat.Stat_Gold = 499;
        Do("call arm_but_scr#1 PRESS_BUTTON");
        Assert.False(armor_init_scr.ArmInit.Buy_Canvas.activeSelf);
        Stat.Stat_Gold = 500;
        Do("call arm_but_scr#1 PRESS_BUTTON");
        Assert.True(armor_init_scr.ArmInit.Buy_Canvas.activeSelf);
        Do("call armor_init_scr BUY_YES");
        Assert.Equal(0, Stat.Stat_Gold);
        Do("call arm_but_scr#1 PRESS_BUTTON");
        // Pressing the bought armour equips it (status 2), and DP rises from 15 to 31.
        Assert.Equal(2, armor_init_scr.ArmInit.status[1]);
        Assert.Equal(31, Stat.Sum_Stat_Dp);

        Stat.Stat_Shard = 1;
        // One shard is enough for the first forge, which adds 4 DP and a +1 to the name.
        Do("call arm_but_scr#1 PRESS_UPGRADE");
        Do("call armor_init_scr UPGRADE_YES");
        Assert.Equal(0, Stat.Stat_Shard);
        Assert.Equal(35, Stat.Sum_Stat_Dp);
        Assert.Equal("Leather Armor +1", Stat.Equip_Arm_Name.text);
    }

    [Fact]
    public void Unsold_gear_hides_until_owned_and_forging_stops_at_10()
    {
        NewGame();
        wea_but_scr row = Obj("wea_but_scr#7").GetComponent<wea_but_scr>();
        // A weapon that is not for sale shows only question marks until it is owned.
        Assert.Equal("????", row.item_name.text);
        Assert.True(row.not_sale.activeSelf);
        // Owning weapon 7 at forge 10 and holding 1000 shards shows that forging stops at 10
        // whatever the shards: the upgrade price reads --- and its button is disabled. Power is
        // 100% plus 10% per forge, so 200%.
        wea_init_scr.WeaInit.weapon_status[7] = 1;
        wea_init_scr.WeaInit.weapon_forge[7] = 10;
        Stat.Stat_Shard = 1000;
        Stat.CHANGE_ALL_STATUS();
        Assert.Equal("Shadow Fang +10", row.item_name.text);
        Assert.Equal("---", row.up_price_but.text);
        Assert.False(row.Up_b.enabled);
        Assert.Equal("200%", row.item_pow.text);
    }

    [Fact]
    public void Accessories_list_by_tab_buy_up_to_three_equip_into_unlocked_slots_and_slots_unlock_for_gold()
    {
        // A second load of the scene leaves only its own slots registered.
        Engine.LoadScene(1);
        Engine.Frame();
        Assert.DoesNotContain(acc_equip_b.acc_eq_b, s => s == null);
        NewGame();
        Do("call acc_eq_button PRESS_BUTTON");
        Assert.True(acc_init_scr.AccInit.Acc_Menu.activeSelf);
        Wait(0.1);
        Do("call acc_init_scr Change_Position 1");
        Wait(0.1);
        // Tab 1 lists accessories 6 to 11, and its sort button is fully opaque while tab 0's is
        // faded to 0.4.
        Assert.Equal(new[] { 6, 7, 8, 9, 10, 11 }, acc_but_scr.acc_button.ConvertAll(b => b.but_number));
        Assert.Equal(1f, acc_init_scr.AccInit.Sort_bSpr[1].color.a);
        Assert.Equal(0.4f, acc_init_scr.AccInit.Sort_bSpr[0].color.a);
        Do("call acc_init_scr Change_Position 0");
        Wait(0.1);

        Stat.Stat_Gold = 2000;
        Do("call acc_Button PRESS_BUTTON");
        Assert.True(Obj("acc_Button").GetComponent<acc_but_scr>().buy_b.activeSelf);
        Do("call acc_Button BUY_BUTTON");
        Assert.True(acc_init_scr.AccInit.Buy_Canvas.activeSelf);
        // 2000 gold leaves 500 after the buy, so accessory 0 costs 1500.
        Do("call acc_init_scr BUY_YES");
        Assert.Equal(1, acc_init_scr.AccInit.acc_have[0]);
        Assert.Equal(500, Stat.Stat_Gold);
        // Holding three copies hides the buy button even with 5000 gold, so at most three can be
        // owned, and the equip button shows instead.
        acc_init_scr.AccInit.acc_have[0] = 3;
        Stat.Stat_Gold = 5000;
        Do("call acc_Button PRESS_BUTTON");
        Assert.False(Obj("acc_Button").GetComponent<acc_but_scr>().buy_b.activeSelf);
        Assert.True(Obj("acc_Button").GetComponent<acc_but_scr>().equip_b.activeSelf);

        // Equipping puts accessory 0 in slot 0 of the first set, raises total HP to 600 and closes
        // the menu.
        Do("call acc_Button EQUIP_BUTTON");
        Assert.Equal(0, Stat.set_acc_equip[0][0]);
        Assert.Equal(600, Stat.Sum_Stat_Hp);
        Assert.False(acc_init_scr.AccInit.Acc_Menu.activeSelf);

        Stat.Stat_Gold = 1500;
        // With 1500 gold the second locked slot offers no yes button while the first does;
        // unlocking it sets acc_eq_button_status[1] and costs 1000.
        Do("call acc_eq_button(Clone)#1 PRESS_BUTTON");
        Assert.False(Obj("acc_eq_button(Clone)#1").GetComponent<acc_equip_b>().yes_b.activeSelf);
        Do("call acc_eq_button(Clone)#0 PRESS_BUTTON");
        Assert.True(Obj("acc_eq_button(Clone)#0").GetComponent<acc_equip_b>().yes_b.activeSelf);
        Do("call acc_eq_button(Clone)#0 YES_BUTTON");
        Assert.Equal(1, Stat.acc_eq_button_status[1]);
        Assert.Equal(500, Stat.Stat_Gold);
    }

    [Fact]
    public void A_picked_up_artifacts_bonus_reaches_the_stats_when_they_are_refreshed()
    {
        NewGame();
        Assert.Equal(60, Stat.Sum_Stat_Ap);
        Do("touch chest_scr#2");
        // The chest's drops need about a second to appear before the artifact can be picked up.
        Wait(1);
        Program.Touch(Drops().Single(d => d.art_drop).gameObject, "Player");
        Assert.Equal("War Banner", Stat.drop_item_name.text);
        Wait(0.1);
        Assert.Equal(10f, art_init_scr.ArtInit.art_atk);
        // The bonus only shows in Sum_Stat_Ap once the stats are refreshed, here by opening the
        // stat menu; 66 is 60 plus art_atk 10 as a percentage, 6.
        Do("call Menu_stat CHANGE_MENU_STAT");
        Assert.Equal(66, Stat.Sum_Stat_Ap);
    }

    [Fact]
    public void Sliders_set_the_volumes_and_the_toggles_mute_and_unmute()
    {
        NewGame();
        // Music volume is the slider value over 20 (10 gives 0.5), while the sound volume is its
        // value over 10 (5 gives 0.5, and 4 gives 0.4 below); both sound sources follow the one
        // slider.
        Do("call Slider_Music set_value 10");
        Do("call Player_Stat Music_Slide");
        Assert.Equal(0.5f, Stat.Source_Music.volume);
        Do("call Slider_Sounds set_value 5");
        Do("call Player_Stat Sounds_Slide");
        Assert.Equal(0.5f, Stat.Source_Sound1.volume);
        Assert.Equal(0.5f, Stat.Source_Sound2.volume);

        // Each Off command toggles mute, so calling it twice restores sound.
        Do("call Player_Stat Music_Off");
        Assert.True(Stat.Source_Music.mute);
        Do("call Player_Stat Music_Off");
        Assert.False(Stat.Source_Music.mute);
        Do("call Player_Stat Sounds_Off");
        Assert.True(Stat.Source_Sound1.mute && Stat.Source_Sound2.mute);
        Do("call Player_Stat Sounds_Off");
        Assert.False(Stat.Source_Sound1.mute);
    }

    [Fact]
    public void A_loaded_slots_sound_settings_reach_the_sources()
    {
        NewGame();
        Do("call Player_Stat Music_Off");
        Do("call Slider_Music set_value 10");
        Do("call Player_Stat Music_Slide");
        Do("call Slider_Sounds set_value 4");
        Do("call Player_Stat Sounds_Slide");
        // The settings are saved through the title menu's SAVE_GAME to the current slot, then a
        // fresh scene is loaded and waited past its title.
        Do("call first_menu SAVE_GAME");

        Engine.LoadScene(1);
        Wait(4.3);
        Do("call Player_Stat LOAD_GAME");
        Assert.True(Stat.Source_Music.mute);
        Assert.Equal(0.5f, Stat.Source_Music.volume);
        Assert.Equal(10f, Stat.Slider_Music.value);
        // Loading restores the mute state, volume, slider position and the off sprite on the music
        // button, and the next toggle unmutes from that loaded state.
        Assert.Same(Stat.Off_spr, Stat.Music_b.sprite);
        Assert.False(Stat.Source_Sound1.mute);
        Assert.Equal(0.4f, Stat.Source_Sound2.volume);
        Do("call Player_Stat Music_Off");
        Assert.False(Stat.Source_Music.mute);
    }
}
