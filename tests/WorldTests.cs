/*
 * Xunit facts drive a game session through the Play base's NewGame, Do command strings, Wait and
 * Obj lookups, then check world state held in the static Stat, Battle and char_controll fields.
 * Most tests start from NewGame; the zone colour and cloud tests read the scene as it stands.
 * Commands run in order, and the tests rely on a "hold" staying in effect across later Waits until
 * "release".
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Play
{
    [Fact]
    public void Walking_toward_the_pointer_brings_an_enemy_that_chases_and_its_touch_starts_the_battle()
    {
        NewGame();
        Do("touch Zone_Coll#0 Player_Zone_Coll");
        Do("call Battle_script StartMove");
        Do("hold 700 240");
        Wait(1);
        // After one second of holding, the player is expected at x 3, y 0, showing sprite hero0_7.
        Assert.Equal(3f, Stat.Player_obj.transform.position.x, 2);
        Assert.Equal(0f, Stat.Player_obj.transform.position.y, 2);
        Assert.Equal("hero0_7", Stat.Player_spr.sprite.name);
        GameObject enemy = Stat.Enemy_Obj;
        // Polls at most 40 half-second steps, so up to 20 seconds of walking, for the encounter to
        // activate the enemy.
        for (int i = 0; i < 40 && !enemy.activeSelf; i++) Wait(0.5);
        Do("release");
        Assert.True(enemy.activeSelf);
        Assert.True(Stat.battle_begin);

        // The enemy must close at least 0.3 units of distance within 1.2 seconds, which shows that
        // it chases.
        float before = Vector3.Distance(enemy.transform.position, Stat.Player_obj.transform.position);
        Wait(1.2);
        Assert.True(Vector3.Distance(enemy.transform.position, Stat.Player_obj.transform.position) < before - 0.3f);
        Do("touch enemy_attack_scr");
        Assert.True(Battle.battle_canvas.activeSelf);
        Assert.True(Battle.Start_Battle.activeSelf);
        // The encounter counter is expected back at 10000 once the battle opens.
        Assert.Equal(10000, Stat.timetobattle);
    }

    [Fact]
    public void Encounters_count_only_while_walking_and_none_rolls_before_the_counter_reaches_9300()
    {
        NewGame();
        Do("touch Zone_Coll#0 Player_Zone_Coll");
        Do("call Inventory_Button OnPointerEnter");
        // While the pointer is over the inventory button, the hold must neither move the player
        // nor lower the counter.
        Do("hold 400 0");
        Wait(1);
        Assert.Equal(10000, Stat.timetobattle);
        Do("call Inventory_Button OnPointerExit");
        Wait(2);
        // After two seconds of walking, 10000 drops to 9816, 184 lower and still above 9300, so no
        // enemy can have appeared yet.
        Assert.Equal(9816, Stat.timetobattle);
        Assert.False(Stat.Enemy_Obj.activeSelf);
        Do("release");
        // After release, one idle second leaves the counter unchanged.
        Wait(1);
        Assert.Equal(9816, Stat.timetobattle);
    }

    [Fact]
    public void Zones_set_the_battles_monsters_and_warn_of_danger_and_far_sections_hide()
    {
        NewGame();
        Do("touch Zone_Coll#1 Player_Zone_Coll");
        Assert.Equal("40", Stat.zone_text_lvl.text);
        Assert.True(Stat.danger_menu.activeSelf);
        Assert.Equal(40, Battle.Monster_Stat.zone_level);
        Assert.False(Stat.Dung_Shadow.activeSelf);
        Assert.Equal(Battle.Monster_Stat.zone_text_bonus.text, Stat.zone_text_bonus.text);
        Assert.True(Obj("Map_On_Off").activeSelf);
        Assert.False(Obj("Map_On_Off_far").activeSelf);
        Assert.True(Obj("Boss").activeSelf);
        Assert.True(Obj("Teleport").activeSelf);

        // From 0,-3, retouching zone 1 hides Teleport but keeps Boss, so each section's visibility
        // is decided separately.
        Stat.Player_obj.transform.position = new Vector3(0, -3, 0);
        Do("touch Zone_Coll#1 Player_Zone_Coll");
        Assert.False(Obj("Teleport").activeSelf);
        Assert.True(Obj("Boss").activeSelf);

        // At 100,0 the zone 0 touch hides every near section and shows the far map instead.
        Stat.Player_obj.transform.position = new Vector3(100, 0, 0);
        Do("touch Zone_Coll#0 Player_Zone_Coll");
        Assert.False(Stat.danger_menu.activeSelf);
        Assert.Equal(2, Battle.Monster_Stat.zone_level);
        Assert.True(Stat.Dung_Shadow.activeSelf);
        Assert.False(Obj("Map_On_Off").activeSelf);
        Assert.True(Obj("Map_On_Off_far").activeSelf);
        Assert.False(Obj("Boss").activeSelf);
        Assert.False(Obj("Teleport").activeSelf);
    }

    [Fact]
    public void Zone_colour_follows_the_player_level_against_the_zone_level()
    {
        Zone_Coll zone = Obj("Zone_Coll#1").GetComponent<Zone_Coll>();
        // Each pair gives a player level and the material expected against this zone, from
        // zone_mat3 at level 1 to zone_mat0 at level 38.
        foreach (var (level, material) in new[] { (1, "zone_mat3"), (8, "zone_mat2"), (23, "zone_mat1"), (38, "zone_mat0") })
        {
            zone.ComputeDanger(level);
            Assert.Equal(material, zone.Zone_mat_change.material.name);
        }
    }

    [Fact]
    public void Music_zones_switch_the_track_and_battles_switch_it_as_written()
    {
        NewGame();
        Do("touch music_change");
        Assert.Equal("music2", Stat.Source_Music.clip.name);
        Assert.Equal(2, Stat.Music_number);
        MeetEnemy();
        Assert.Equal("music10", Stat.Source_Music.clip.name);
        // Escaping and then starting a battle plays music8, and closing the battle restores the
        // zone's music2.
        Do("call Battle_script EscapeBattle");
        Do("call Battle_script START_BATTLE");
        Assert.Equal("music8", Stat.Source_Music.clip.name);
        Do("call Battle_script CLOSE_BATTLE");
        Assert.Equal("music2", Stat.Source_Music.clip.name);
    }

    [Fact]
    public void Clouds_come_in_pairs_every_5_seconds_and_each_goes_after_24()
    {
        // The scene is re-scanned on each call, because clones spawn and are destroyed while time
        // passes.
        GameObject[] Clouds() => Engine.objects.Where(o => o.name.EndsWith("(Clone)") && o.name.StartsWith("Oblaka")).ToArray();
        Assert.Equal(new[] { "Oblaka(Clone)", "Oblaka2(Clone)" }, Clouds().Select(o => o.name));
        GameObject first = Clouds()[0];
        Wait(5.1);
        // At 5.1 seconds a second pair has spawned.
        Assert.Equal(4, Clouds().Length);
        Wait(18.8);
        // Unity's overloaded equality makes a destroyed object compare equal to null, so the first
        // cloud must go between 23.9 and 24.1 seconds.
        Assert.True(first != null);
        Wait(0.2);
        Assert.True(first == null);
        // Pairs spawned at 0, 5, 10, 15 and 20 seconds make 10 clouds, minus the first pair,
        // leaves 8.
        Assert.Equal(8, Clouds().Length);
    }

    [Fact]
    public void Ui_under_the_pointer_stops_walking_and_battles_hide_the_world_ui()
    {
        NewGame();
        Do("call Inventory_Button OnPointerEnter");
        Assert.Equal(0f, char_controll.char_control.speed);
        Do("call Map_Button OnPointerEnter");
        // Entering a second button restores walking speed, and leaving the first does not stop it
        // again.
        Assert.Equal(char_controll.char_control.char_speed, char_controll.char_control.speed);
        Do("call Inventory_Button OnPointerExit");
        Assert.Equal(char_controll.char_control.char_speed, char_controll.char_control.speed);

        Do("touch Zone_Coll#0 Player_Zone_Coll");
        Vector3 start = Stat.Player_obj.transform.position;
        Do("call Settings_Button OnPointerEnter");
        Do("hold 400 480");
        Wait(1);
        Assert.Equal(start, Stat.Player_obj.transform.position);
        Assert.Equal(10000, Stat.timetobattle);
        Do("call Settings_Button OnPointerExit");
        Wait(1);
        Do("release");
        // Once the pointer leaves the button, the still-held pointer moves the player upward and
        // starts the countdown.
        Assert.True(Stat.Player_obj.transform.position.y > start.y);
        Assert.True(Stat.timetobattle < 10000);

        MeetEnemy();
        Do("call Battle_script START_BATTLE");
        // Starting a battle hides the menu buttons, and closing it shows them again.
        Assert.False(Obj("Menu_Buttons").activeSelf);
        Do("call Battle_script EscapeBattle");
        Wait(3);
        Do("call Battle_script CLOSE_BATTLE");
        Assert.True(Obj("Menu_Buttons").activeSelf);
    }
}
