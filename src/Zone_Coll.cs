/*
 * Drives one map zone or boss trigger: each instance adds itself to the static Zones or Bosses
 * list in Start and removes itself from both in OnDestroy. Ordinary zones load up to four monster
 * sprites from Resources, color themselves by danger relative to the player's level, and roll
 * timed exp, gold, drop or crit/double bonuses in Zone_change. Entering a zone's trigger makes it
 * the current Battle_script monster source and refreshes every zone, map, boss and teleport.
 * Entering a boss trigger saves the previous zone, switches music and starts the fight. State is
 * shared with Player_Stat, Battle_script and enemy_attack_scr through their static instances.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Zone_Coll : MonoBehaviour
{
    /// <summary>
    /// Registry of ordinary zones, filled in Start and used to recolor every zone when the player
    /// enters one; 100 is only the initial capacity.
    /// </summary>
    public static List<Zone_Coll> Zones = new List<Zone_Coll>(100);
    /// <summary>
    /// Registry of boss triggers; Start adds each boss whether or not boss_status leaves it active.
    /// </summary>
    public static List<Zone_Coll> Bosses = new List<Zone_Coll>(100);
    /// <summary>
    /// Matches a name of exactly the form "Boss (12)", capturing the digits.
    /// </summary>
    public static Regex Boss_Name = new Regex(@"^Boss\s\(([0-9]+)\)$");
    public int zone_level;
    /// <summary>
    /// True makes this instance a boss trigger; Start, Zone_change and OnTriggerEnter2D each branch
    /// on it.
    /// </summary>
    public bool Boss_Trigger;
    public int Zone_shard;
    /// <summary>
    /// Danger materials picked by ComputeDanger: index 0 for the highest player-to-zone level
    /// ratio, 3 for the lowest.
    /// </summary>
    public Material[] Zone_mat = new Material[4];
    public MeshRenderer Zone_mat_change;
    public Sprite[] Mon_Sprite = new Sprite[4];
    public Sprite Boss_Sprite;
    /// <summary>
    /// Start resets these for zones and overwrites all four with Boss_Power for bosses.
    /// </summary>
    public float[] mon_power = new float[] { 1.0f, 1.1f, 1.2f, 1.3f };
    public float Boss_Power;
    public int Boss_Energy;
    /// <summary>
    /// Index into Player_Stat.boss_status for this boss.
    /// </summary>
    public int myindex;
    public int[] mon_drop_weapon = new int[4];
    public int[] mon_drop_armor = new int[4];
    public int[] mon_drop_acces = new int[4];
    public int[] mon_drop_procent = new int[4];

    // Zone BONUS
    public float zone_bonus_exp;
    public float zone_bonus_gold;
    public float zone_bonus_drop;
    public int zone_bonus_crit_double;
    /// <summary>
    /// Remaining count of the active bonus; Zone_change decrements it and rolls a new bonus once it
    /// reaches zero.
    /// </summary>
    public float zone_bonus_value;
    public TextMesh zone_text_lvl;
    public TextMesh zone_text_bonus;
    /// <summary>
    /// Selects the mon_verh rather than mon_niz sprite folder, and hides Dung_Shadow on entry.
    /// </summary>
    public bool mon_up;
    /// <summary>
    /// Number of monster sprites found in Resources, passed to enemy_attack_scr on entry.
    /// </summary>
    public int mon_amount = 4;

    // Use this for initialization
    void Start()
    {
        if (!Boss_Trigger)
        {
            Zones.Add(this);
            // ComputeDanger reads only zone_level and the player level, so it can run before the
            // reset; Zone_change recomputes it at its end.
            ComputeDanger(Player_Stat.PlayerStat.Stat_level);

            // Discards Inspector values so each zone starts at 1x exp and gold with no bonus;
            // zone_bonus_value 0 makes the Zone_change call below roll a bonus immediately.
            mon_power = new float[] { 1.0f, 1.1f, 1.2f, 1.3f };
            zone_bonus_exp = 1;
            zone_bonus_gold = 1;
            zone_bonus_drop = 0;
            zone_bonus_crit_double = 0;
            zone_bonus_value = 0;
            Zone_change();

            zone_text_lvl.text = "Zone lvl:" + zone_level;

            mon_amount = 0;
            // i runs 1 to 4 to match file names such as "mon_niz/7 1" to "mon_niz/7 4" for
            // zone_level 7. A missing file leaves its slot as it was and isn't counted, so the
            // filled slots need not be the first mon_amount ones.
            for (int i = 1; i < 5; i++)
            {
                if (mon_up)
                {
                    // Each found sprite is loaded twice, once to test for null and once to store.
                    if (Resources.Load<Sprite>("mon_verh/" + zone_level + " " + i) != null)
                    {
                        Mon_Sprite[i - 1] = Resources.Load<Sprite>("mon_verh/" + zone_level + " " + i);
                        mon_amount++;
                    }
                }
                else if (Resources.Load<Sprite>("mon_niz/" + zone_level + " " + i) != null)
                {
                    {
                        Mon_Sprite[i - 1] = Resources.Load<Sprite>("mon_niz/" + zone_level + " " + i);
                        mon_amount++;
                    }
                } 
            }

          
        }
        else
        {
            Bosses.Add(this);
            // All four slots hold the boss's power and sprite.
            for (int i = 0; i < 4; i++)
            {
                mon_power[i] = Boss_Power;
                Mon_Sprite[i] = Boss_Sprite;
                zone_bonus_exp = 1;
                zone_bonus_gold = 1;
            }
            // Bosses not yet unlocked in boss_status are hidden; Boss_Activate re-enables them.
            if (!Player_Stat.PlayerStat.boss_status[myindex]) gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        // List.Remove returns false without error when the item is absent, so calling both works
        // for either kind.
        Zones.Remove(this);
        Bosses.Remove(this);
    }

    public void Boss_Activate()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Advances the bonus countdown one step, rolls a new bonus once it is exhausted, then
    /// refreshes player stats and the danger color; boss triggers do nothing here.
    /// </summary>
    public void Zone_change()
    {
        if (!Boss_Trigger)
        {
            // Example: value 3 becomes 2 and the label shows "(2)"; value 1 becomes 0, so the roll
            // below runs in the same call and replaces the label.
            if (zone_bonus_value > 0)
            {
                zone_bonus_value--;
            // Only one bonus is non-neutral at a time (neutral is exp and gold 1, drop and crit
            // 0), so this chain finds the one to show.
            if (zone_bonus_exp > 1)
            {
                zone_text_bonus.text = "zone bonus: <color=#67FF94FF>exp x" + zone_bonus_exp + "(" + zone_bonus_value + ")</color>";
            }
            else if (zone_bonus_gold > 1)
            {
                zone_text_bonus.text = "zone bonus: <color=#FFFA54FF>gold x" + zone_bonus_gold + "(" + zone_bonus_value + ")</color>";
            }
            else if (zone_bonus_drop > 1)
            {
                zone_text_bonus.text = "zone bonus: <color=#FF97FCFF>drop x" + zone_bonus_drop + "(" + zone_bonus_value + ")</color>";
            }
            else if (zone_bonus_crit_double > 1)
            {
                zone_text_bonus.text = "zone bonus: <color=#FFA3A3FF>Crit/Double +" + zone_bonus_crit_double + "%(" + zone_bonus_value + ")</color>";
            }
            else
            {
                zone_text_bonus.text = "";
            }
            }

            if (zone_bonus_value <= 0)
            {
                // Integer Random.Range excludes its max, so Range(1, 30) gives 1 to 29 and this
                // branch has a 3/29 chance; each later branch rolls again only if the earlier ones
                // failed.
                if (UnityEngine.Random.Range(1, 30) <= 3)
                {
                    // Range(1, 2) is always 1, so the exp bonus is always x2.
                    zone_bonus_exp = UnityEngine.Random.Range(1, 2) + 1;
                    zone_bonus_gold = 1;
                    zone_bonus_drop = 0;
                    zone_bonus_crit_double = 0;
                    // Duration of 1 to 5 Zone_change calls.
                    zone_bonus_value = UnityEngine.Random.Range(1, 6);
                    zone_text_bonus.text = "zone bonus: <color=#67FF94FF>exp x" + zone_bonus_exp + "(" + zone_bonus_value + ")</color>";
                }
                else if (UnityEngine.Random.Range(1, 30) <= 5)
                {
                    zone_bonus_exp = 1;
                    // Gold multiplier 2 to 5.
                    zone_bonus_gold = UnityEngine.Random.Range(1, 5) + 1;
                    zone_bonus_drop = 0;
                    zone_bonus_crit_double = 0;
                    zone_bonus_value = UnityEngine.Random.Range(1, 6);
                    zone_text_bonus.text = "zone bonus: <color=#FFFA54FF>gold x" + zone_bonus_gold + "(" + zone_bonus_value + ")</color>";
                }
                else if (UnityEngine.Random.Range(1, 40) <= 3)
                {
                    zone_bonus_exp = 1;
                    zone_bonus_gold = 1;
                    // Drop bonus is 2, 4 or 6.
                    zone_bonus_drop = UnityEngine.Random.Range(1, 4) * 2;
                    zone_bonus_crit_double = 0;
                    zone_bonus_value = UnityEngine.Random.Range(1, 6);
                    zone_text_bonus.text = "zone bonus: <color=#FF97FCFF>drop x" + zone_bonus_drop + "(" + zone_bonus_value + ")</color>";
                }
                else if (UnityEngine.Random.Range(1, 30) <= 3)
                {
                    zone_bonus_exp = 1;
                    zone_bonus_gold = 1;
                    zone_bonus_drop = 0;
                    zone_bonus_crit_double = 25;
                    zone_bonus_value = UnityEngine.Random.Range(1, 6);
                    zone_text_bonus.text = "zone bonus: <color=#FFA3A3FF>Crit/Double +" + zone_bonus_crit_double + "%(" + zone_bonus_value + ")</color>";
                }
                else
                {
                    // No bonus; value 0 makes the next call roll again.
                    zone_bonus_exp = 1;
                    zone_bonus_gold = 1;
                    zone_bonus_drop = 0;
                    zone_bonus_crit_double = 0;
                    zone_bonus_value = 0;
                    zone_text_bonus.text = "";
                }
            } 
            // Player stats are refreshed on every call, whether or not a bonus changed.
            Player_Stat.PlayerStat.CHANGE_ALL_STATUS();
            ComputeDanger(Player_Stat.PlayerStat.Stat_level);
        }
    }
   

    /// <summary>
    /// Picks the zone's material by the ratio (playerLvl + 2) / zone_level. Example: level 8 in a
    /// level 20 zone gives 0.5, under 0.625, so Zone_mat[2]; level 18 gives 1.0, so Zone_mat[0].
    /// The division is in float, so zone_level 0 with a positive numerator yields infinity and
    /// Zone_mat[0].
    /// </summary>
    public void ComputeDanger(float playerLvl)
    {
        float diff = (playerLvl + 2) / zone_level;
        if (diff < 0.25f) Zone_mat_change.material = Zone_mat[3];
        else if (diff < 5.0f / 8) Zone_mat_change.material = Zone_mat[2];
        else if (diff < 1.0f) Zone_mat_change.material = Zone_mat[1];
        else Zone_mat_change.material = Zone_mat[0];
    }
    
    /// <summary>
    /// In the zone branch the current zone is set only for the Player_Zone_Coll tag, but the
    /// refresh loops run for any collider that enters. The boss branch reacts only to the Player
    /// tag while the game isn't over.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        // Если обычная зона
        if (!Boss_Trigger)
        {
            if (col.gameObject.tag == "Player_Zone_Coll")
            {
                Player_Stat.PlayerStat.zone_text_lvl.text = "" + zone_level;

                // The danger menu uses a +5 margin, looser than ComputeDanger's +2: level 0 in a
                // level 24 zone gives 5/24, about 0.21, so the menu opens.
                float diff = (Player_Stat.PlayerStat.Stat_level + 5f) / zone_level;
                if (diff < 0.25f) Player_Stat.PlayerStat.danger_menu.SetActive(true);
                else Player_Stat.PlayerStat.danger_menu.SetActive(false);

                // Battle_script takes its monster data from this zone from here on; boss_fight
                // false marks a normal fight.
                Battle_script.Battle_stat.Monster_Stat = this;
                Player_Stat.PlayerStat.boss_fight = false;

                // The crit bonus is copied before Change_Crit recomputes crit.
                Player_Stat.PlayerStat.Zone_bonus_Crit_Double = zone_bonus_crit_double;
                Player_Stat.PlayerStat.Change_Crit();
                enemy_attack_scr.EnemyAttack.monAmount = mon_amount;

                // Reads this zone's own label through Monster_Stat, which was just set to this.
                Player_Stat.PlayerStat.zone_text_bonus.text = Battle_script.Battle_stat.Monster_Stat.zone_text_bonus.text;


                if (mon_up)
                    Player_Stat.PlayerStat.Dung_Shadow.SetActive(false);
                else
                    Player_Stat.PlayerStat.Dung_Shadow.SetActive(true);

            }
            // Recolors every zone against the current player level.
            foreach (Zone_Coll item in Zone_Coll.Zones) item.ComputeDanger(Player_Stat.PlayerStat.Stat_level);
            foreach (Map_On_Off item in Map_On_Off.maps) item.ON_OFF();
            // Locked bosses stay hidden; unlocked ones are shown only within 10 units of the
            // player through Boss_On_Off.
            foreach (Zone_Coll item in Zone_Coll.Bosses)
            {
                if (!Player_Stat.PlayerStat.boss_status[item.myindex]) item.gameObject.SetActive(false);
                else item.Boss_On_Off();
            }
            foreach (Teleport item in Teleport.Teleports) item.Teleport_On_Off();
        }
        // ЕСЛи ЭТО БОСС
        else
        {
            if (col.gameObject.tag == "Player" && !Player_Stat.PlayerStat.Game_Over_Status)
            {
                // ИГРОК СТОИТ
                char_controll.char_control.speed = 0;

                // ОБНОВЛЯЕМ ЕГО СТАТЫ
                Player_Stat.PlayerStat.CHANGE_ALL_STATUS();

                //ЛОГИРУЕМ СТАРЫЙ МОНСТР. ЭТО НУЖНО. ПОТОМУ ЧТО ПОСЛЕ БОССА ИГРОКА ВЫКИНИТ И ПРИДЕТСЯ РАБОТАТЬ СО СТАРЫМ МОНСТРОМ
                if (!Battle_script.Battle_stat.boss_fight) Battle_script.Battle_stat.Old_Stat = Battle_script.Battle_stat.Monster_Stat;

                // PREPARE_TO_DIE is called last, after both boss_fight flags, Boss_Object,
                // mon_number 0 and Monster_Stat are set.
                Player_Stat.PlayerStat.boss_fight = true;
                Battle_script.Battle_stat.Boss_Object = gameObject;
                Battle_script.Battle_stat.mon_number = 0;
                Battle_script.Battle_stat.boss_fight = true;
                Battle_script.Battle_stat.Monster_Stat = this;
                music_play.MusicInit.Music_source.clip = music_play.MusicInit.Music_clip[4];
                music_play.MusicInit.Music_source.Play();
                Battle_script.Battle_stat.PREPARE_TO_DIE();

            }
        }
    }

    /// <summary>
    /// Shows the boss only within 10 world units of Player_obj, with the distance measured in 3D, z
    /// included.
    /// </summary>
    public void Boss_On_Off()
    {
        if (Vector3.Distance(Player_Stat.PlayerStat.Player_obj.transform.position, transform.position) > 10)
            gameObject.SetActive(false);
        else
            gameObject.SetActive(true);
    }
}
