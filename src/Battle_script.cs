/*
 * Runs a turn-based automatic fight between the player and one monster, driving the battle canvas,
 * health bars, animators, sounds and a scrolling text log. PREPARE_TO_DIE derives the monster's
 * stats from the current Zone_Coll and resets the UI. START_BATTLE then starts Attack_Player, and
 * it and Attack_Mon keep starting each other until one side's HP reaches zero. A loss goes through
 * BATTLE_LOSE; a win goes through BATTLE_WIN, after which Update moves Mon_Exp into the player's
 * experience frame by frame and shows the close button. CLOSE_BATTLE ends the fight, with state
 * shared through the static Battle_stat and the other scripts' static instances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Battle_script : MonoBehaviour {
    /// <summary>
    /// Assigned in the constructor, so it refers to the most recently constructed instance;
    /// BATTLE_WIN and CLOSE_BATTLE use it to swap Monster_Stat back to Old_Stat.
    /// </summary>
    public static Battle_script Battle_stat;

    /// <summary>
    /// Start_Battle is shown by PREPARE_TO_DIE and hidden by START_BATTLE. Close_Battle is shown by
    /// BATTLE_LOSE on a loss, or by Update once the won experience has been fully transferred.
    /// </summary>
    public GameObject
        Main_canvas,
        battle_canvas,
        black_fon,
        black_fon2,
        battle_fon,
        Close_Battle,
        Start_Battle,
        Game_Over_Menu;

    /// <summary>
    /// battle_win is set true near the end of the win path in Attack_Mon and keeps Update
    /// transferring experience until that finishes. WIN records the last outcome and decides which
    /// close path CLOSE_BATTLE takes.
    /// </summary>
    public bool battle_win;
    /// <summary>
    /// Switches gold and experience to Old_Stat's bonuses, changes the energy reward and close
    /// handling, and is cleared by CLOSE_BATTLE.
    /// </summary>
    public bool boss_fight;
    public bool WIN;
    public GameObject Heal_Button;
    public GameObject Heal_Active;
    /// <summary>
    /// HEAL is a request set by HEAL_B and consumed at the start of the next player turn, which
    /// clears both flags. The potion can therefore be used once per battle until PREPARE_TO_DIE
    /// re-arms HEAL_READY.
    /// </summary>
    public bool HEAL;
    public bool HEAL_READY;
    public GameObject Boss_Object;
    public GameObject Escape_b;
    /// <summary>
    /// Counts monster turns; after the sixth one the escape button appears.
    /// </summary>
    public int Timer_to_escape;

    public enemy_attack_scr Enemy_Object;

    /// <summary>
    /// Battle-only copy of the player's HP, starting at Sum_Stat_Hp and kept between zero and
    /// Sum_Stat_Hp by the heal clamps and the monster-hit clamp.
    /// </summary>
    public int Player_battle_Hp;
    public int Player_battle_Ap;
    public int Player_battle_Dp;
    public int Player_battle_Agi;
    public int Player_battle_Luc;

    /// <summary>
    /// Before_battle_Level is captured at setup so Update can show how many levels the won
    /// experience added.
    /// </summary>
    public long Player_battle_Exp;
    public int Before_battle_Level;

    /// <summary>
    /// Fraction of Mon_Ap that reaches the player, picked from four brackets at setup: 0.4, 0.6,
    /// 0.9 or 1.
    /// </summary>
    public float Player_shield;

    /// <summary>
    /// Mon_Hp is the monster's maximum and the denominator of its HP bar; Mon_battle_Hp is its
    /// current HP. Mon_Exp is the reward pool that Update drains to zero after a win.
    /// </summary>
    public long Mon_Hp;
    public long Mon_battle_Hp;
    public long Mon_Ap;
    public int Mon_Gold;
    public int Mon_Shard;
    public long Mon_Exp;
    public int Mon_Soul;
    /// <summary>
    /// Index into Monster_Stat's per-monster arrays: power, drops, drop chance and sprite.
    /// </summary>
    public int mon_number;

    /// <summary>
    /// Monster_Stat supplies the monster's level and power. In a boss fight Old_Stat supplies the
    /// gold and experience bonuses and replaces Monster_Stat again when the fight ends.
    /// </summary>
    public Zone_Coll Monster_Stat;
    public Zone_Coll Old_Stat;

    public Text Battle_info;

    /// <summary>
    /// Material_white is the flash on a normal hit; the next step of either coroutine puts
    /// Material_main back.
    /// </summary>
    public Material Material_white;
    public Material Material_main;

    public Image Mon_battle_spr;
    public Image Player_battle_spr;

    public Animator
        Animation_Sword_hit,
        Animation_Mon_hit,
        Animation_Mon_Dead,
        Animation_Mon_spr,
        Animation_Win,
        Animation_Lose,
        Animation_pl_dead,
        Animation_heal,
        Animation_heal2;

    public AudioSource Sound_Play;
    public AudioSource Sound_Play2;
    /// <summary>
    /// The coroutines read indexes 1, 2, 3, 4, 6, 7, 8, 9 and 14, so the array needs at least 15
    /// clips.
    /// </summary>
    public AudioClip[] Hit_Heal;

    public GameObject Win_obj;
    public Text
        EXP_Bar,
        LEVEL_Bar,
        EXP_EXP_Bar;
    public Image EXP_image_bar;

    public Text
        Mon_Damage1,
        Mon_Damage2,
        Mon_Damage3;
    public Text
        Player_Damage1,
        Player_Absorb,
        Player_Hp_Bar,
        Player_Heal,
        Player_Heal2;
    /// <summary>
    /// Mon_Hp_bar and Player_Hp_bar show current HP. The "2" bars are trailing bars that Update
    /// lowers toward them, and Player_Hp_bar_heal is the target Update raises Player_Hp_bar toward
    /// after a heal.
    /// </summary>
    public Image Mon_Hp_bar,
        Mon_Hp_bar2,
        Player_Hp_bar,
        Player_Hp_bar2,
        Player_Hp_bar_heal;

    /// <summary>
    /// Registers this instance as the static Battle_stat that other scripts use.
    /// </summary>
    public Battle_script() { Battle_stat = this; }

    private void Start() { }

    // Update is called once per frame
    private void Update() {
        // The monster's trailing bar drops 0.03 per frame while above the real bar, so damage
        // shows as a shrinking strip. It can end up to 0.03 below the real bar.
        if (Mon_Hp_bar2.fillAmount > Mon_Hp_bar.fillAmount)
            Mon_Hp_bar2.fillAmount -= 0.03f;
        // The player's trailing bar drops the same way but snaps to the real bar once it is not
        // above it, so it also follows heals upward at once.
        if (Player_Hp_bar2.fillAmount > Player_Hp_bar.fillAmount) {
            Player_Hp_bar2.fillAmount -= .03f;
        } else {
            Player_Hp_bar2.fillAmount = Player_Hp_bar.fillAmount;
        }
        // Animates heals: Player_hp_bar climbs 0.01 per frame toward the heal target. From 0.5 to
        // 0.8 that takes about 30 frames.
        if(Player_Hp_bar_heal.fillAmount > Player_Hp_bar.fillAmount) {
            Player_Hp_bar.fillAmount += .01f;
        }

        // After a win, each frame moves Mon_Exp / 15 + 1 into Cur_EXP. From 300 that is 21,
        // leaving 279, then 19, leaving 260. Because the remainder stays at 4 or more, the pool
        // always ends in the 1 to 4 branch below.
        if (battle_win && Mon_Exp > 4) {
            Player_Stat.PlayerStat.Cur_EXP += Mon_Exp / 15 + 1;
            Mon_Exp -= Mon_Exp / 15 + 1;
            EXP_image_bar.fillAmount = (float) Player_Stat.PlayerStat.Cur_EXP /
                                       (float) Player_Stat.PlayerStat.Stat_EXP;
            // The "+N" suffix compares the current level with the level captured at setup, so it
            // shows any levels gained during the transfer.
            LEVEL_Bar.text = "LEVEL: " + Player_Stat.PlayerStat.Stat_level + " <color=#94F6FFFF>(+" +
                             (Player_Stat.PlayerStat.Stat_level - Before_battle_Level) + ")</color>";
            EXP_EXP_Bar.text = Player_Stat.PlayerStat.Cur_EXP + "/" + Player_Stat.PlayerStat.Stat_EXP;
        } else if (Mon_Exp <= 4 && Mon_Exp > 0) {
            Player_Stat.PlayerStat.Cur_EXP += Mon_Exp;
            Mon_Exp = 0;
            EXP_image_bar.fillAmount = (float) Player_Stat.PlayerStat.Cur_EXP /
                                       (float) Player_Stat.PlayerStat.Stat_EXP;
            LEVEL_Bar.text = "LEVEL: " + Player_Stat.PlayerStat.Stat_level + " <color=#94F6FFFF>(+" +
                             (Player_Stat.PlayerStat.Stat_level - Before_battle_Level) + ")</color>";
            EXP_EXP_Bar.text = Player_Stat.PlayerStat.Cur_EXP + "/" + Player_Stat.PlayerStat.Stat_EXP;
            battle_win = false;
            Close_Battle.SetActive(true);
        }
    }

    /// <summary>
    /// Redraws the experience bar and level label without the "+N" suffix that Update adds.
    /// </summary>
    public void END_LVL_UP() {
        EXP_image_bar.fillAmount = (float) Player_Stat.PlayerStat.Cur_EXP / (float) Player_Stat.PlayerStat.Stat_EXP;
        LEVEL_Bar.text = "LEVEL: " + Player_Stat.PlayerStat.Stat_level;
        EXP_EXP_Bar.text = Player_Stat.PlayerStat.Cur_EXP + "/" + Player_Stat.PlayerStat.Stat_EXP;
    }

    /// <summary>
    /// Restores the character controller's movement speed to its configured char_speed.
    /// </summary>
    public void StartMove() { char_controll.char_control.speed = char_controll.char_control.char_speed; }

    /// <summary>
    /// Zeroing battle HP makes the next Attack_Player take the lose path, so escaping costs the
    /// same 3 energy as a defeat.
    /// </summary>
    public void EscapeBattle() { Player_battle_Hp = 0; }

    /// <summary>
    /// Starts the turn loop; each coroutine starts the next one until a side reaches zero HP.
    /// </summary>
    public void BATTLE_BEGIN() { StartCoroutine(Attack_Player()); }

    /// <summary>
    /// Sets up one fight: resets the UI and flags, computes the monster's stats from Monster_Stat
    /// and mon_number, copies drop data to Player_Stat, and picks the shield bracket. It must run
    /// before START_BATTLE.
    /// </summary>
    public void PREPARE_TO_DIE() {
        Player_Stat.PlayerStat.timetobattle = 10000;
        Player_Stat.PlayerStat.battle_begin = false;
        battle_canvas.SetActive(true);
        Before_battle_Level = Player_Stat.PlayerStat.Stat_level;
        battle_fon.SetActive(true);
        Start_Battle.SetActive(true);
        Close_Battle.SetActive(false);
        battle_win = false;
        HEAL = false;
        HEAL_READY = true;
        Timer_to_escape = 0;
        Escape_b.SetActive(false);
        // With hp_pot at zero a potion would heal Sum_Stat_Hp * 0 / 100 = 0, so the button is
        // hidden.
        if(art_init_scr.ArtInit.hp_pot == 0) {
            Heal_Button.SetActive(false);
        } else {
            Heal_Button.SetActive(true);
            Heal_Active.SetActive(false);
        }

        // Clips played from time 0 restart. Those played at normalized time 100 start far past
        // their end, so a non-looping clip rests on its last frame and hides the previous fight's
        // effect.
        Animation_Mon_spr.Play("mon_open_anim", 0, 0f);
        Animation_Mon_Dead.Play("Mon_dead", 0, 100f);
        Animation_Sword_hit.Play("Player_begin", 0, 0f);
        Animation_Mon_hit.Play("Mon_Hit0", 0, 100f);
        Animation_pl_dead.Play("ghost_anim0", 0, 100f);
        Animation_heal.Play("heal_anim1", 0, 100f);
        Animation_heal2.Play("heal_anim2", 0, 100f);
        Win_obj.SetActive(false);

        Player_battle_Hp = Player_Stat.PlayerStat.Sum_Stat_Hp;
        Player_battle_Luc = Player_Stat.PlayerStat.Sum_Stat_Luc;

        // Works out to about zone_level^1.5 times power, plus 150. At zone level 4 and power 1: 16
        // / 2 = 8, giving 158. At zone level 9 and power 2: 81 / 3 * 2 = 54, giving 204.
        Mon_Hp = 150 + (long) Mathf.Round(Monster_Stat.zone_level * Monster_Stat.zone_level /
                             Mathf.Sqrt(Monster_Stat.zone_level) * Monster_Stat.mon_power[mon_number]);
        Mon_battle_Hp = Mon_Hp;
        // Roughly zone_level^1.25 / 2 times power, truncated, plus 20. At zone level 16 and power
        // 1: 16 * 2 / 2 = 16, giving 36.
        Mon_Ap = 20 + (long) (Monster_Stat.zone_level *
                              Mathf.Sqrt(Mathf.Sqrt(Monster_Stat.zone_level)) / 2 * Monster_Stat.mon_power[mon_number]);
        // The luck factor rounds sqrt(Luc) / 30. It stays at 1 up to luck 225, where the half
        // rounds to the even 0, and jumps to 2 above it.
        Mon_Gold = (int) ((-5 + (Mathf.Round(Mathf.Sqrt((Monster_Stat.zone_level) / 2) *
                                         Monster_Stat.mon_power[mon_number] * 50))) * Monster_Stat.zone_bonus_gold
                                         *(1f + Mathf.Round(Mathf.Sqrt(Player_battle_Luc) / 30f))
                                         * Player_Stat.PlayerStat.Stat_bonus_gold
                                         * (1f + art_init_scr.ArtInit.art_gold / 100f)
                                         );
        Mon_Shard = Monster_Stat.Zone_shard;
        // Base 300 plus a rounded level term, times the zone bonus and artifact and accessory
        // multipliers, then halved. At zone level 5, bonus 1 and no extras: 30 / 5 = 6, and 3 * 6
        // * 0.3 = 5.4, which rounds to 5. The result is 305 / 2, truncated to 152.
        Mon_Exp = ( long) ((300 + (Mathf.Round(3 * (Monster_Stat.zone_level * (Monster_Stat.zone_level + 1) / 5) *
                                               0.3f))) * Monster_Stat.zone_bonus_exp 
                                               * (1+ art_init_scr.ArtInit.art_exp/100f+ acc_init_scr.AccInit.Acc_Summ_Exp/ 100f)/2);

        // Bosses recompute gold and experience with Old_Stat's bonus multipliers but
        // Monster_Stat's level and power. Experience is not halved, so the same inputs give 305
        // instead of 152.
        if (boss_fight) {
            Mon_Gold = (int) ((-5 + (Mathf.Round(Mathf.Sqrt((Monster_Stat.zone_level) / 2) *
                                                 Monster_Stat.mon_power[mon_number] * 50))) * Old_Stat.zone_bonus_gold *
                              (1f + Mathf.Round(Mathf.Sqrt(Player_battle_Luc) / 30f))
                              * Player_Stat.PlayerStat.Stat_bonus_gold
                              * (1f + art_init_scr.ArtInit.art_gold/ 100f));
            Mon_Exp = (long) ((300 + (Mathf.Round(3 * (Monster_Stat.zone_level * (Monster_Stat.zone_level + 1) / 5) *
                                                  0.3f))) * Old_Stat.zone_bonus_exp
                                                  *(1 + art_init_scr.ArtInit.art_exp/100f + acc_init_scr.AccInit.Acc_Summ_Exp / 100f));
        }

        Mon_Soul = 0;

        // Drop data is copied into Player_Stat before the fight, and the boss case copies the
        // whole arrays. The win paths then call GAIN_LOOT and TRY_GET_ITEM on Player_Stat.
        Player_Stat.PlayerStat.drop_wea = Monster_Stat.mon_drop_weapon[mon_number];
        Player_Stat.PlayerStat.drop_arm = Monster_Stat.mon_drop_armor[mon_number];
        Player_Stat.PlayerStat.drop_acc = Monster_Stat.mon_drop_acces[mon_number];
        Player_Stat.PlayerStat.boss_drop_acc = Monster_Stat.mon_drop_acces;
        Player_Stat.PlayerStat.boss_drop_procent = Monster_Stat.mon_drop_procent;
        Player_Stat.PlayerStat.drop_procent = Monster_Stat.mon_drop_procent[mon_number];

        Player_Hp_Bar.text = string.Empty + Player_battle_Hp;
        Battle_info.text = string.Empty;
        // Every bar is reset to full so no trailing or heal animation carries over from the
        // previous fight.
        Mon_Hp_bar.fillAmount = 1;
        Mon_Hp_bar2.fillAmount = 1;
        Player_Hp_bar.fillAmount = 1;
        Player_Hp_bar2.fillAmount = 1;
        Player_Hp_bar_heal.fillAmount = 1;

        Mon_battle_spr.sprite = Monster_Stat.Mon_Sprite[mon_number];

        Mon_battle_spr.enabled = true;
        Mon_Damage1.enabled = false;
        Mon_Damage2.enabled = false;
        Mon_Damage3.enabled = false;
        Animation_Win.GetComponent<Image>().enabled = false;
        Animation_Lose.GetComponent<Image>().enabled = false;


        // Monster attack versus defence in tenths, as long integer division. Sum_Stat_Dp must be
        // non-zero, because long division by zero throws. The four ranges do not overlap, so each
        // ratio gets exactly one shield. For example, Ap 36 and Dp 40 give 360 / 40 = 9, which
        // selects 0.6.
        var ap_dp_ratio = Mon_Ap * 10 / Player_Stat.PlayerStat.Sum_Stat_Dp;
        if (ap_dp_ratio <= 10 && ap_dp_ratio > 5)
            Player_shield = 0.6f;

        if (ap_dp_ratio <= 5) Player_shield = 0.4f;

        if (ap_dp_ratio <= 20 && ap_dp_ratio > 10) Player_shield = 0.9f;

        if (ap_dp_ratio > 20) Player_shield = 1f;
    }

    /// <summary>
    /// One player turn. It uses a potion if one was requested, otherwise rolls a crit, then a
    /// double hit, otherwise a normal hit. The steal and regen steps run only while the monster
    /// lives, and the turn ends by starting Attack_Mon.
    /// </summary>
    private IEnumerator Attack_Player() {
        

        // HP is checked at the start of the player's turn, so the monster's killing blow is shown
        // before the loss is handled.
        if ((Player_battle_Hp > 0)) {
            if (HEAL) {
                Animation_heal.Play("heal_anim1", 0, 0f);
                Animation_Sword_hit.Play("Sword_hit6", 0, 0f);
                Sound_Play.PlayOneShot(Hit_Heal[6], .7f);
                // Heals Sum_Stat_Hp * hp_pot / 100, truncated; 500 HP and hp_pot 30 give 150,
                // clamped to the maximum. This turn then deals no damage.
                Player_battle_Hp += (int)(Player_Stat.PlayerStat.Sum_Stat_Hp * (art_init_scr.ArtInit.hp_pot/ 100f));
                if(Player_Stat.PlayerStat.Sum_Stat_Hp < Player_battle_Hp) {
                    Player_battle_Hp = Player_Stat.PlayerStat.Sum_Stat_Hp;
                }
                Player_Heal.text = string.Empty + (int)(Player_Stat.PlayerStat.Sum_Stat_Hp * (art_init_scr.ArtInit.hp_pot / 100f));
                HEAL = false;
                HEAL_READY = false;
                Heal_Button.SetActive(false);
                // Only the heal target is set here; Update raises Player_Hp_bar toward it over the
                // following frames.
                Player_Hp_bar_heal.fillAmount = (float) Player_battle_Hp / (float) Player_Stat.PlayerStat.Sum_Stat_Hp;
                Player_Hp_Bar.text = string.Empty + Player_battle_Hp;
                Battle_info.text += "<color=#34FF3EFF><size=40>Healed </size> " + (int)(Player_Stat.PlayerStat.Sum_Stat_Hp * (art_init_scr.ArtInit.hp_pot / 100f)) + " <size=40> health points</size></color>\n";
                yield return new WaitForSeconds(.9f);
                StartCoroutine(Attack_Mon());
            } else {
                // Integer Random.Range(1, 100) returns 1 to 99, so a crit chance of 10 hits on 10
                // of 99 values. 99 or more always crits, and 0 never does.
                var crit_chance = Player_Stat.PlayerStat.Stat_Crit;
                if (Random.Range(1, 100) <= crit_chance) {
                    // A crit deals twice Sum_Stat_Ap at once, but the bar and log update only
                    // after the 1.2 s wait. Top_damage keeps the largest single-turn damage.
                    var Current_Damage = Player_Stat.PlayerStat.Sum_Stat_Ap * 2;
                    Mon_battle_Hp -= Current_Damage;
                    if (Player_Stat.PlayerStat.Top_damage
                        <= Current_Damage) Player_Stat.PlayerStat.Top_damage = Current_Damage;
                    // Integer Random.Range(1, 3) returns 1 or 2, choosing between the two crit
                    // animations and sounds evenly.
                    if (Random.Range(1, 3) == 1) {
                        Animation_Sword_hit.Play("Sword_hit2", 0, 0f);
                        Sound_Play.PlayOneShot(Hit_Heal[7], .7f);
                    } else {
                        Animation_Sword_hit.Play("Sword_hit4", 0, 0f);
                        Sound_Play.PlayOneShot(Hit_Heal[8], .7f);
                    }

                    Mon_Damage3.text = string.Empty + Current_Damage;
                    yield return new WaitForSeconds(1.2f);
                    Mon_Hp_bar.fillAmount = (float) Mon_battle_Hp / (float) Mon_Hp;
                    Animation_Mon_spr.Play("mon_take_hit", 0, 0f);

                    Battle_info.text += "<size=40>Your attack dealt</size> " + Current_Damage +
                                        " <size=40>crit damage</size>\n";


                    // Life steal from accessory slots 48 to 50; the highest equipped index wins.
                    // The heal is damage * acc_stat / 100 in integer math, so a 200 crit with stat
                    // 10 restores 20. Nothing is stolen if the hit killed the monster.
                    if (acc_init_scr.AccInit.acc_equip_count[48] > 0 || acc_init_scr.AccInit.acc_equip_count[49] > 0 ||
                        acc_init_scr.AccInit.acc_equip_count[50] > 0) {
                        if (Mon_battle_Hp > 0) {
                            yield return new WaitForSeconds(.3f);
                            Mon_battle_spr.material = Material_main;

                            Animation_heal2.Play("heal_anim2", 0, 0f);
                            Sound_Play2.PlayOneShot(Hit_Heal[14], 0.7f);
                            var Cur_heal = 0;
                            if (acc_init_scr.AccInit.acc_equip_count[50] > 0)
                                Cur_heal = Current_Damage * acc_init_scr.AccInit.acc_stat[50] / 100;
                            else if (acc_init_scr.AccInit.acc_equip_count[49] > 0)
                                Cur_heal = Current_Damage * acc_init_scr.AccInit.acc_stat[49] / 100;
                            else if (acc_init_scr.AccInit.acc_equip_count[48] > 0)
                                Cur_heal = Current_Damage * acc_init_scr.AccInit.acc_stat[48] / 100;
                            Player_battle_Hp += Cur_heal;
                            if (Player_Stat.PlayerStat.Sum_Stat_Hp < Player_battle_Hp) {
                                Player_battle_Hp = Player_Stat.PlayerStat.Sum_Stat_Hp;
                            }
                            Player_Hp_bar_heal.fillAmount = (float) Player_battle_Hp / (float) Player_Stat.PlayerStat.Sum_Stat_Hp;
                            Player_Heal2.text = "+" + Cur_heal;
                            Player_Hp_Bar.text = string.Empty + Player_battle_Hp;
                            Battle_info.text += "<color=#34FF3EFF><size=40>Restored </size> " + Cur_heal + " <size=40>points</size></color>\n";
                            yield return new WaitForSeconds(.7f);
                        }
                    }
                    // Regen restores regen_pot percent of maximum HP each player turn while the
                    // monster lives. The non-short-circuit & evaluates two plain comparisons, so
                    // it behaves like &&.
                    if (!(art_init_scr.ArtInit.regen_pot == 0) & Mon_battle_Hp > 0) {
                        yield return new WaitForSeconds(.3f);
                        Mon_battle_spr.material = Material_main;
                        Animation_heal.Play("heal_anim1", 0, 0f);
                        Sound_Play2.PlayOneShot(Hit_Heal[4], 0.7f);
                        Player_battle_Hp += (int)(Player_Stat.PlayerStat.Sum_Stat_Hp * (art_init_scr.ArtInit.regen_pot / 100f));
                        if (Player_Stat.PlayerStat.Sum_Stat_Hp < Player_battle_Hp) {
                            Player_battle_Hp = Player_Stat.PlayerStat.Sum_Stat_Hp;
                        }
                        Player_Hp_bar_heal.fillAmount = (float) Player_battle_Hp / (float) Player_Stat.PlayerStat.Sum_Stat_Hp;
                        Player_Heal.text = "+" +(int)(Player_Stat.PlayerStat.Sum_Stat_Hp * (art_init_scr.ArtInit.regen_pot / 100f));
                        Player_Hp_Bar.text = string.Empty + Player_battle_Hp;
                        Battle_info.text += "<color=#34FF3EFF><size=40>Restored </size> " + (int)(Player_Stat.PlayerStat.Sum_Stat_Hp * (art_init_scr.ArtInit.regen_pot / 100f))+ " <size=40> health points</size></color>\n";
                        yield return new WaitForSeconds(.2f);
                    }
                    StartCoroutine(Attack_Mon());
                } else {
                    // The same 1 to 99 roll decides the double hit, which is tried only when the
                    // crit roll failed. It lands two hits of Sum_Stat_Ap 0.4 s apart, without
                    // checking monster HP in between.
                    var double_chance = Player_Stat.PlayerStat.Stat_Double;
                    if (Random.Range(1, 100) <= double_chance) {
                        Animation_Sword_hit.Play("Sword_hit1", 0, 0f);
                        Sound_Play.PlayOneShot(Hit_Heal[3], .7f);
                        var Current_Damage = Player_Stat.PlayerStat.Sum_Stat_Ap;

                        Mon_Damage1.text = string.Empty + Current_Damage;
                        Mon_Damage2.text = string.Empty + Current_Damage;
                        yield return new WaitForSeconds(.5f);
                        Mon_battle_Hp -= Current_Damage;
                        Mon_Hp_bar.fillAmount = (float) Mon_battle_Hp / (float) Mon_Hp;
                        Animation_Mon_spr.Play("mon_take_hit", 0, 0f);

                        Battle_info.text += "<size=40>Your attack dealt</size> " + Current_Damage +
                                            " <size=40>damage</size>\n";
                        yield return new WaitForSeconds(.4f);
                        Mon_battle_Hp -= Current_Damage;
                        // Top_damage records the combined damage of both hits.
                        if (Player_Stat.PlayerStat.Top_damage
                            <= Current_Damage * 2) Player_Stat.PlayerStat.Top_damage = Current_Damage * 2;
                        Mon_Hp_bar.fillAmount = (float) Mon_battle_Hp / (float) Mon_Hp;
                        Animation_Mon_spr.Play("mon_take_hit", 0, 0f);
                        Battle_info.text += "<size=40>Your attack dealt</size> " + Current_Damage +
                                            " <size=40>damage</size>\n";
                        if (acc_init_scr.AccInit.acc_equip_count[48] > 0 || acc_init_scr.AccInit.acc_equip_count[49] > 0 ||
                        acc_init_scr.AccInit.acc_equip_count[50] > 0) {
                            if(Mon_battle_Hp > 0) {
                                yield return new WaitForSeconds(.3f);
                                Mon_battle_spr.material = Material_main;

                                Animation_heal2.Play("heal_anim2", 0, 0f);
                                Sound_Play2.PlayOneShot(Hit_Heal[14], 0.7f);
                                int Cur_heal = 0;
                                if (acc_init_scr.AccInit.acc_equip_count[50] > 0)
                                    Cur_heal = Current_Damage * acc_init_scr.AccInit.acc_stat[50] / 100;
                                else if (acc_init_scr.AccInit.acc_equip_count[49] > 0)
                                    Cur_heal = Current_Damage * acc_init_scr.AccInit.acc_stat[49] / 100;
                                else if (acc_init_scr.AccInit.acc_equip_count[48] > 0)
                                    Cur_heal = Current_Damage * acc_init_scr.AccInit.acc_stat[48] / 100;
                                // Life steal is applied once per hit, so the amount restored and
                                // shown is twice Cur_heal.
                                Player_battle_Hp += Cur_heal * 2;
                                if (Player_Stat.PlayerStat.Sum_Stat_Hp < Player_battle_Hp) {
                                    Player_battle_Hp = Player_Stat.PlayerStat.Sum_Stat_Hp;
                                }
                                Player_Hp_bar_heal.fillAmount = (float) Player_battle_Hp / (float) Player_Stat.PlayerStat.Sum_Stat_Hp;
                                Player_Heal2.text = "+" + Cur_heal * 2;
                                Player_Hp_Bar.text = string.Empty + Player_battle_Hp;
                                Battle_info.text += "<color=#34FF3EFF><size=40>Restored </size> " + Cur_heal * 2 + " <size=40> health points</size></color>\n";
                                yield return new WaitForSeconds(.7f);
                            }
                        }
                        if (!(art_init_scr.ArtInit.regen_pot == 0) & Mon_battle_Hp > 0) {
                            yield return new WaitForSeconds(.3f);
                            Mon_battle_spr.material = Material_main;
                            Animation_heal.Play("heal_anim1", 0, 0f);
                            Sound_Play2.PlayOneShot(Hit_Heal[4], 0.7f);
                            // Regen is doubled in the double-hit branch, matching the doubled life
                            // steal above.
                            Player_battle_Hp += (int)(Player_Stat.PlayerStat.Sum_Stat_Hp * (art_init_scr.ArtInit.regen_pot / 100f) * 2f);
                            if (Player_Stat.PlayerStat.Sum_Stat_Hp < Player_battle_Hp) {
                                Player_battle_Hp = Player_Stat.PlayerStat.Sum_Stat_Hp;
                            }
                            Player_Hp_bar_heal.fillAmount = (float) Player_battle_Hp / (float) Player_Stat.PlayerStat.Sum_Stat_Hp;
                            Player_Heal.text = "+" + (int)(Player_Stat.PlayerStat.Sum_Stat_Hp * (art_init_scr.ArtInit.regen_pot / 100f) * 2f);
                            Player_Hp_Bar.text = string.Empty + Player_battle_Hp;
                            Battle_info.text += "<color=#34FF3EFF><size=40>Restored </size> " + (int)(Player_Stat.PlayerStat.Sum_Stat_Hp * (art_init_scr.ArtInit.regen_pot / 100f)*2f)+ " <size=40> health points</size></color>\n";
                            yield return new WaitForSeconds(.2f);
                        }
                        StartCoroutine(Attack_Mon());
                    } else {
                        // The normal hit's two animations have different lead-ins, so damage lands
                        // 1.1 s or 0.8 s after the turn starts.
                        if (Random.Range(1, 3) == 1) {
                            Animation_Sword_hit.Play("Sword_hit3", 0, 0f);
                            Sound_Play.PlayOneShot(Hit_Heal[1], .7f);
                            yield return new WaitForSeconds(.7f);
                        } else {
                            Animation_Sword_hit.Play("Sword_hit5", 0, 0f);
                            Sound_Play.PlayOneShot(Hit_Heal[2], .7f);
                            yield return new WaitForSeconds(.4f);
                        }

                        yield return new WaitForSeconds(.4f);
                        var Current_Damage = Player_Stat.PlayerStat.Sum_Stat_Ap;
                        Mon_Damage1.text = string.Empty + Current_Damage;
                        Animation_Mon_spr.Play("mon_take_hit", 0, 0f);
                        // The white flash is cleared by Attack_Mon's first step, or sooner by the
                        // steal or regen steps.
                        Mon_battle_spr.material = Material_white;
                        Mon_battle_Hp -= Current_Damage;
                        if (Player_Stat.PlayerStat.Top_damage
                            <= Current_Damage) Player_Stat.PlayerStat.Top_damage = Current_Damage;
                        Mon_Hp_bar.fillAmount = (float) Mon_battle_Hp / (float) Mon_Hp;
                        Battle_info.text += "<size=40>Your attack dealt</size> " + Current_Damage +
                                            " <size=40>damage</size>\n";
                        if (acc_init_scr.AccInit.acc_equip_count[48] > 0 || acc_init_scr.AccInit.acc_equip_count[49] > 0 ||
                        acc_init_scr.AccInit.acc_equip_count[50] > 0) {
                            if(Mon_battle_Hp > 0) {
                                yield return new WaitForSeconds(.3f);
                                Mon_battle_spr.material = Material_main;

                                Animation_heal2.Play("heal_anim2", 0, 0f);
                                Sound_Play2.PlayOneShot(Hit_Heal[14], 0.7f);
                                int Cur_heal = 0;
                                if (acc_init_scr.AccInit.acc_equip_count[50] > 0)
                                    Cur_heal = Current_Damage * acc_init_scr.AccInit.acc_stat[50] / 100;
                                else if (acc_init_scr.AccInit.acc_equip_count[49] > 0)
                                    Cur_heal = Current_Damage * acc_init_scr.AccInit.acc_stat[49] / 100;
                                else if (acc_init_scr.AccInit.acc_equip_count[48] > 0)
                                    Cur_heal = Current_Damage * acc_init_scr.AccInit.acc_stat[48] / 100;
                                Player_battle_Hp += Cur_heal;
                                if (Player_Stat.PlayerStat.Sum_Stat_Hp < Player_battle_Hp) {
                                    Player_battle_Hp = Player_Stat.PlayerStat.Sum_Stat_Hp;
                                }
                                Player_Hp_bar_heal.fillAmount = (float) Player_battle_Hp / (float) Player_Stat.PlayerStat.Sum_Stat_Hp;
                                Player_Heal2.text = "+" + Cur_heal;
                                Player_Hp_Bar.text = string.Empty + Player_battle_Hp;
                                Battle_info.text += "<color=#34FF3EFF><size=40>Restored </size> " + Cur_heal + " <size=40> health points</size></color>\n";
                                yield return new WaitForSeconds(.7f);
                            }
                        }
                        if (!(art_init_scr.ArtInit.regen_pot == 0) & Mon_battle_Hp > 0) {
                            yield return new WaitForSeconds(.3f);
                            Mon_battle_spr.material = Material_main;
                            Animation_heal.Play("heal_anim1", 0, 0f);
                            Sound_Play2.PlayOneShot(Hit_Heal[4], 0.7f);
                            Player_battle_Hp += (int)(Player_Stat.PlayerStat.Sum_Stat_Hp * (art_init_scr.ArtInit.regen_pot / 100f));
                            if (Player_Stat.PlayerStat.Sum_Stat_Hp < Player_battle_Hp) {
                                Player_battle_Hp = Player_Stat.PlayerStat.Sum_Stat_Hp;
                            }
                            Player_Hp_bar_heal.fillAmount = (float) Player_battle_Hp / (float) Player_Stat.PlayerStat.Sum_Stat_Hp;
                            Player_Heal.text = "+" + (int)(Player_Stat.PlayerStat.Sum_Stat_Hp * (art_init_scr.ArtInit.regen_pot / 100f));
                            Player_Hp_Bar.text = string.Empty + Player_battle_Hp;
                            Battle_info.text += "<color=#34FF3EFF><size=40>Restored </size> " + (int)(Player_Stat.PlayerStat.Sum_Stat_Hp * (art_init_scr.ArtInit.regen_pot / 100f))+ " <size=40> health points</size></color>\n";
                            yield return new WaitForSeconds(.2f);
                        }
                        StartCoroutine(Attack_Mon());
                    }
                }
            }
        } else {
            // The loss path starts no coroutine, so the turn loop stops here; BATTLE_LOSE applies
            // the penalties and shows the close button.
            Animation_Sword_hit.Play("Player_die", 0, 0f);
            Animation_pl_dead.Play("ghost_null", 0, 0f);
            Animation_Lose.Play("Lose_anim", 0, 0f);
            Battle_info.text += "<color=RED>YOU LOSE</color>\n" + "<color=yellow>Energy -3</color>\n";
            battle_win = false;
            WIN = false;
            BATTLE_LOSE();
        }
    }

    /// <summary>
    /// One monster turn. After a 0.2 s pause that also clears the hit flash, a living monster
    /// attacks and hands the turn back; otherwise the win sequence runs.
    /// </summary>
    private IEnumerator Attack_Mon() {
        yield return new WaitForSeconds(.2f);
        Mon_battle_spr.material = Material_main;
        if (Mon_battle_Hp > 0) {
            // Incremented once per monster turn, so the escape button appears on the sixth.
            Timer_to_escape += 1;
            if(Timer_to_escape > 5) {
                Escape_b.SetActive(true);
            }
            yield return new WaitForSeconds(.5f);
            // Integer Random.Range(0, 3) returns 0, 1 or 2, selecting the clip "Mon_Hit0" to
            // "Mon_Hit2".
            Animation_Mon_hit.Play("Mon_Hit" + Random.Range(0, 3), 0, 0f);
            Sound_Play.PlayOneShot(Hit_Heal[9], .7f);
            yield return new WaitForSeconds(.4f);
            // Damage is Mon_Ap * shield, truncated. With Ap 36 and shield 0.6 the player loses 21
            // and the absorbed text shows 14 (36 - 21.6, truncated), so the two shown numbers can
            // sum to one less than Mon_Ap.
            Player_battle_Hp -= (int) (Mon_Ap * Player_shield);
            // The clamp keeps the bar and text from going negative, and zero routes the next
            // Attack_Player to the loss path.
            if (Player_battle_Hp < 0) Player_battle_Hp = 0;
            Player_Damage1.text = string.Empty + (int) (Mon_Ap * Player_shield);
            Player_Absorb.text = "-" + (int) (Mon_Ap - Mon_Ap * Player_shield);
            Player_Hp_bar.fillAmount = (float) Player_battle_Hp / (float) Player_Stat.PlayerStat.Sum_Stat_Hp;
            // The heal target is lowered with the real bar. A stale higher target would make
            // Update raise the bar back up after the hit.
            Player_Hp_bar_heal.fillAmount = Player_Hp_bar.fillAmount;
            Player_Hp_Bar.text = string.Empty + Player_battle_Hp;
            Battle_info.text += "<color=#D9C8F9><size=40>Enemy attack deals</size> " +
                                (int) (Mon_Ap * Player_shield) + " <size=40>damage</size></color>\n" +
                                "<color=#94CAFFFF>You defence absorb " +
                                (int)(Mon_Ap - Mon_Ap * Player_shield) + " damage</color>\n";
            yield return new WaitForSeconds(.1f);
            StartCoroutine(Attack_Player());
        } else {
            // The boss message shows Boss_Energy + 1. That matches BATTLE_WIN's net change, which
            // adds Boss_Energy + 2 and then subtracts 1; normal wins net -1.
            Mon_battle_spr.enabled = false;
            if(boss_fight) {
                Battle_info.text += "<color=yellow>You got Energy +" + (Monster_Stat.Boss_Energy+1) + " from BOSS</color>\n";
            } else {
                Battle_info.text += "YOU WIN\n" + "<color=yellow>Energy -1</color>\n";
            }
            Battle_info.text += "<color=#58FF42FF>You gain " + Mon_Exp + " EXP</color>\n";
            Animation_Mon_Dead.Play("Mon_dead", 0, 0f);
            Win_obj.SetActive(true);
            Animation_Win.Play("win_anim", 0, 0f);
            // Rewards are booked at once, but battle_win turns true only 1.3 s later, so Update's
            // experience transfer starts after the victory sound.
            BATTLE_WIN();
            yield return new WaitForSeconds(1f);
            Player_Stat.PlayerStat.Source_Sound1.PlayOneShot(Player_Stat.PlayerStat.Audio_Clip[15], .7f);
            yield return new WaitForSeconds(.3f);
            battle_win = true;
            WIN = true;
        }
    }

    /// <summary>
    /// Button handler that only queues the heal for the next player turn, and only if it was not
    /// used yet this battle.
    /// </summary>
    public void HEAL_B() {
        if (HEAL_READY) {
            HEAL = true;
        }
    }

    /// <summary>
    /// Books a win: statistics, energy, boss defeat flags and the victory music. In boss fights
    /// Boss_Energy is read before Monster_Stat is swapped back to Old_Stat, so this order matters.
    /// </summary>
    public void BATTLE_WIN() {
        EXP_Bar.text = "EXP +" + Mon_Exp;
        Player_Stat.PlayerStat.run_exp += Mon_Exp;
        Player_Stat.PlayerStat.run_total_battle += 1;
        if(boss_fight) {
            Player_Stat.PlayerStat.run_boss_defeat += 1;
            Player_Stat.PlayerStat.Stat_Energy += (Monster_Stat.Boss_Energy + 2);
            Boss_Object.SetActive(false);
            Player_Stat.PlayerStat.boss_status[Monster_Stat.myindex] = false;
            Battle_stat.Monster_Stat = Battle_stat.Old_Stat;
        }
        music_play.MusicInit.Music_source.clip = music_play.MusicInit.Music_clip[9];
        music_play.MusicInit.Music_source.Play();
        LEVEL_Bar.text = "LEVEL: " + Player_Stat.PlayerStat.Stat_level;

        // Shows the level for now; Update overwrites it with current and required experience on
        // the first transfer frame.
        EXP_EXP_Bar.text = string.Empty + Player_Stat.PlayerStat.Stat_level;
        Player_battle_Exp = Mon_Exp;

        // Every win costs 1 energy, applied after any boss bonus.
        Player_Stat.PlayerStat.Stat_Energy -= 1;
        Animation_Win.GetComponent<Image>().enabled = true;
        Player_Stat.PlayerStat.CHANGE_ALL_STATUS();
        Menu_stat.Menustat.CHANGE_MENU_STAT();
    }

    /// <summary>
    /// Win close for the normal energy case. A normal enemy plays its death animation and is
    /// disabled on the map, while a boss grants a shard. Then the zone music returns and loot is
    /// handed out.
    /// </summary>
    public void CLOSE_WIN() {
        if(!boss_fight) {
            Enemy_Object.die_anim.Play("enemy_die", 0, 0f);
            Enemy_Object.battle_win = true;
            Enemy_Object.mon_spr.enabled = false;
            Enemy_Object.Disable_obj();
        } else {
            Player_Stat.PlayerStat.GAIN_BOSS_SHARD();

        }
        Player_Stat.PlayerStat.GoogleAdsScript.Start_BannerBIG();
        music_play.MusicInit.Music_source.clip = music_play.MusicInit.Music_clip[Player_Stat.PlayerStat.Music_number];
        music_play.MusicInit.Music_source.Play();

        Player_Stat.PlayerStat.GAIN_LOOT();
        Player_Stat.PlayerStat.TRY_GET_ITEM();
    }

    /// <summary>
    /// Loss close: a normal enemy plays its victory animation and is disabled, and the zone music
    /// is restored.
    /// </summary>
    public void CLOSE_LOSE() {
        Enemy_Object.battle_win = false;
        if(!boss_fight) {
            Enemy_Object.die_anim.Play("enemy_win_anim", 0, 0f);
            Enemy_Object.Disable_obj();
        }
        music_play.MusicInit.Music_source.clip = music_play.MusicInit.Music_clip[Player_Stat.PlayerStat.Music_number];
        music_play.MusicInit.Music_source.Play();
    }

    /// <summary>
    /// Books a loss: 3 energy, death and battle counters, defeat music, a refresh of the status and
    /// menu displays, and Zone_change on every registered zone.
    /// </summary>
    public void BATTLE_LOSE() {
        Player_Stat.PlayerStat.Stat_Energy -= 3;
        Animation_Lose.GetComponent<Image>().enabled = true;
        Close_Battle.SetActive(true);
        Player_Stat.PlayerStat.run_death += 1;
        Player_Stat.PlayerStat.run_total_battle += 1;
        music_play.MusicInit.Music_source.clip = music_play.MusicInit.Music_clip[8];
        music_play.MusicInit.Music_source.Play();
        Player_Stat.PlayerStat.CHANGE_ALL_STATUS();
        Menu_stat.Menustat.CHANGE_MENU_STAT();
        foreach (Zone_Coll collZone in Zone_Coll.Zones) {
            collZone.Zone_change();
        }
    }

    /// <summary>
    /// Hides the start button after starting the loop, so another press cannot start a second
    /// Attack_Player chain.
    /// </summary>
    public void START_BATTLE() {
        DisableWhenBattle.ChangeEnebles(false);
        BATTLE_BEGIN();
        Start_Battle.SetActive(false);
    }

    /// <summary>
    /// When energy is zero or less, this handles the enemy and loot itself, switches to White_Canv
    /// and calls START_TIMER. Otherwise it delegates to CLOSE_WIN or CLOSE_LOSE and recomputes zone
    /// danger from the level reached after the transfer.
    /// </summary>
    public void CLOSE_BATTLE() {
        DisableWhenBattle.ChangeEnebles(true);
        if(Player_Stat.PlayerStat.Summ_Energy <= 0) {
            Player_Stat.PlayerStat.Summ_Energy = 0;
            Main_canvas.SetActive(false);
            if (WIN) {
                if (!boss_fight) {
                    Enemy_Object.die_anim.Play("enemy_die", 0, 0f);
                    Enemy_Object.battle_win = true;
                    Enemy_Object.mon_spr.enabled = false;
                    Enemy_Object.Disable_obj();
                }
            } else {
                Enemy_Object.battle_win = false;
                if(!boss_fight) {
                    Enemy_Object.die_anim.Play("enemy_win_anim", 0, 0f);
                    Enemy_Object.Disable_obj();
                }
            }
            // BATTLE_WIN already swaps the zone back after a boss win, so this restore matters
            // mainly after a boss loss.
            if(boss_fight) {
                Battle_stat.Monster_Stat = Battle_stat.Old_Stat;
            }
            battle_canvas.SetActive(false);
            battle_fon.SetActive(false);
            Player_Stat.PlayerStat.White_Canv.SetActive(true);
            if (WIN && !boss_fight) {
                Enemy_Object.die_anim.Play("enemy_die", 0, 0f);
                Enemy_Object.battle_win = true;
                Enemy_Object.mon_spr.enabled = false;
                Enemy_Object.Disable_obj();
            } else if (WIN) {
                Player_Stat.PlayerStat.GAIN_BOSS_SHARD();

            }
            // Cleared only after its last read in this path.
            boss_fight = false;
            if (WIN) {
                Player_Stat.PlayerStat.GAIN_LOOT();
                Player_Stat.PlayerStat.TRY_GET_ITEM();
            }
            Player_Stat.PlayerStat.START_TIMER();
        } else {
            // Restores the zone before the close handlers run; boss_fight stays set until after
            // them because both branch on it.
            if(boss_fight) {
                Battle_stat.Monster_Stat = Battle_stat.Old_Stat;
            }
            if (WIN) {
                CLOSE_WIN();
            } else {
                CLOSE_LOSE();
            }
            boss_fight = false;
            battle_canvas.SetActive(false);
            battle_fon.SetActive(false);
            // Each zone recomputes its danger from the player's current level and then refreshes
            // through Zone_change.
            foreach (Zone_Coll collZone in Zone_Coll.Zones) {
                collZone.ComputeDanger(Player_Stat.PlayerStat.Stat_level);
                collZone.Zone_change();
            }
        }
    }
}
