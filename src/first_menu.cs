/*
 * Runs the opening menu: a timed intro, save-slot browsing, a character picker with an animated
 * preview, and the hand-off of the chosen character's base stats to the shared player state. Start
 * fills the per-character tables, loads the current slot through save_load_scr and launches the
 * Start_Game coroutine, which hides the buttons for 4.2 seconds. Changing character or slot
 * rebuilds m_spriteFrames from that character's sheet with CreateSpriteFrames and then calls
 * UpdateInfo to refresh bonuses, labels, the save summary and the reward backgrounds. game_begin
 * decides whether Continue shows and whether NEW_GAME starts at once, and skip_status tells a
 * pending intro coroutine that SKIP_NOW already restored the menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class first_menu : MonoBehaviour
{
    /// <summary>
    /// Shared instance, assigned in the constructor, through which this and other code reach
    /// Save_Slot and game_begin.
    /// </summary>
    public static first_menu FirstMenu;

    /// <summary>
    /// The sheet is split into animFrames_w columns and animFrames_h rows of equal cells; both must
    /// be non-zero, or the integer cell division in CreateSpriteFrames throws.
    /// </summary>
    public int animFrames_h;
    /// <summary>
    /// Number of rows skipped after each row that is read, so 0 reads every row and 1 reads every
    /// other row.
    /// </summary>
    public int animFrames_number_h;
    public int animFrames_w;
    public Text Bonus_1;
    public Text Bonus_2;
    public float Char_Bonus_AGI;
    public float Char_Bonus_AP;
    public int Char_Bonus_COMBO;
    public int Char_Bonus_CRIT;
    public float Char_Bonus_DP;
    public float Char_Bonus_DROP;
    public float Char_Bonus_GOLD;
    public float Char_Bonus_HP;
    public float Char_Bonus_LUC;
    public string[] char_bonus_text;
    /// <summary>
    /// Bonus percent per character, read by UpdateInfo both as a multiplier and as the "+n%" label.
    /// </summary>
    public int[] char_bonus_value;
    public Vector3 char_null_position;
    public int char_number;
    public Sprite[] char_spr;
    public int[] char_stat_agi;
    public int[] char_stat_ap;
    public int[] char_stat_dp;
    public int[] char_stat_hp;
    public int[] char_stat_luc;
    /// <summary>
    /// Twelve slots like the other per-character tables, but only indexes 0 to 4 can be chosen,
    /// because RIGHT_CHAR_B stops at 4.
    /// </summary>
    public int[] char_status;
    public GameObject Main_Menu;
    public GameObject first_up_MENU;
    public GameObject first_MENU;
    public GameObject Choose_Start_b;
    public GameObject Contunie_b;
    public GameObject Start_New_Game_Canv;
    public GameObject logo2;
    public GameObject fon_gold1;
    public GameObject fon_gold2;
    public GameObject fon_gold3;
    public GameObject fon_gold4;
    public GameObject fon_gold5;
    public GameObject fon_wea;
    public GameObject fon_arm;
    public Text Curent_max_text;
    public Animator first_down;
    public Animator first_up;
    /// <summary>
    /// Set by START_GAME and cleared by CLOSE_RUN_GAME; while it is false the Continue button is
    /// never switched on.
    /// </summary>
    public bool game_begin;
    public bool isAnim;

    /// <summary>
    /// Index of the preview frame, cycled 0 to 11 by UpdateAnim.
    /// </summary>
    public int m_internalFrame;

    public GameObject menu_all;
    /// <summary>
    /// One pivot per sheet row; CreateSpriteFrames forces the array to exactly four entries.
    /// </summary>
    public Vector2[] Pivot;
    public Sprite Save_char_none;
    public Image Save_char_spr;
    public Text Save_level_max;
    /// <summary>
    /// Slot number used in the save file name; the arrow methods keep it between 1 and 4.
    /// </summary>
    public int Save_Slot = 1;
    public Text Save_slot_text;
    public GameObject Skip_b;
    /// <summary>
    /// Set by SKIP_NOW so a pending Start_Game coroutine does not show the menu a second time.
    /// </summary>
    public bool skip_status;
    public GameObject Start_b;
    public Text Stat_Agi;
    public Text Stat_AP;
    public Text Stat_DP;
    public Text Stat_HP;
    public Text Stat_Luc;
    public Image TargetSpriteRenderer;
    /// <summary>
    /// Sliced frames of the current character's sheet; callers index entries 1 and 11, so a sheet
    /// must yield at least 12 frames.
    /// </summary>
    public List<Sprite> m_spriteFrames = new List<Sprite>();

    private float m_curFrameTime;

    private void Start()
    {
        // The player's position at startup is kept so START_GAME can put the player and camera
        // back there.
        char_null_position = Player_Stat.PlayerStat.Player_obj.transform.position;

        char_number = 0;
        // A 1 marks indexes 0 to 4 as the five playable characters; the stat tables below follow
        // the same index.
        char_status = new int[]
        {
            1,
            1,
            1,
            1,
            1,
            0,
            0,
            0,
            0,
            0,
            0, 0
        };
        char_stat_hp = new int[]
        {
            100,
            350,
            120,
            180,
            190,
            0,
            0,
            0,
            0,
            0,
            0, 0
        };
        char_stat_ap = new int[]
        {
            45,
            10,
            10,
            10,
            10,
            0,
            0,
            0,
            0,
            0,
            0, 0
        };
        char_stat_dp = new int[]
        {
            10,
            10,
            45,
            10,
            10,
            0,
            0,
            0,
            0,
            0,
            0, 0
        };
        char_stat_agi = new int[]
        {
            5,
            5,
            5,
            55,
            5,
            0,
            0,
            0,
            0,
            0,
            0, 0
        };
        char_stat_luc = new int[]
        {
            1,
            1,
            1,
            1,
            55,
            0,
            0,
            0,
            0,
            0,
            0, 0
        };
        // Each of the five characters has one bonus; its text and its percent share the
        // character's index.
        char_bonus_text = new string[]
        {
            "Attack Power",
            "Health Point",
            "Defence Power",
            "Critical chance",
            "Combo chance",
            "",
            "",
            "",
            "",
            "",
            "",
            ""
        };
        char_bonus_value = new int[]
        {
            10,
            15,
            10,
            10,
            10,
            0,
            0,
            0,
            0,
            0,
            0,
            0
        };
        Save_slot_text.text = "save slot: " + Save_Slot;
        Save_slot_text.text = "save slot: " + Save_Slot;
        // The slot is loaded before the existence check so that Game.FileSave holds this slot's
        // level for the label below.
        save_load_scr.Load();
        if (File.Exists(Application.persistentDataPath + "/savedGames" + FirstMenu.Save_Slot + ".gd"))
        {
            CreateSpriteFrames();
            // Entry 1 of the freshly sliced sheet stands in as the save thumbnail.
            Save_char_spr.sprite = m_spriteFrames[1];
            Save_level_max.text = "max level: " + Player_Stat.PlayerStat.Max_level;
            Curent_max_text.text = "CURENT LVL: " + Game.FileSave.Stat_level;
            Contunie_b.SetActive(true);
        }
        else
        {
            Save_char_spr.sprite = Save_char_none;
            Save_level_max.text = "max level: none";
            Curent_max_text.text = string.Empty;
            Contunie_b.SetActive(false);
        }

        // The intro coroutine is started before UpdateInfo, but its body only continues after 4.2
        // seconds, so UpdateInfo's label changes show first.
        StartCoroutine(Start_Game());
        CreateSpriteFrames();

        UpdateInfo();
    }

    public first_menu()
    {
        // The static reference is set when the object is constructed, before Start runs.
        FirstMenu = this;
    }

    public void CLOSE_CHAR_SELECT()
    {
        // Clearing isAnim ends the UpdateAnim loop after its next tick, which still advances one
        // frame.
        isAnim = false;

        Start_b.SetActive(true);
        // With no save file, Continue keeps whatever state it already had.
        if (File.Exists(Application.persistentDataPath + "/savedGames" + FirstMenu.Save_Slot + ".gd"))
        {
            if (game_begin)
            {
                Contunie_b.SetActive(true);
            }
            else
            {
                Contunie_b.SetActive(false);
            }
        }
    }

    public void CLOSE_RUN_GAME()
    {
        // Returning to the menu replays the intro, so Start and Continue are hidden again for 4.2
        // seconds.
        StartCoroutine(Start_Game());
        Choose_Start_b.SetActive(true);
        // A normalized time of 100 starts the state far past its end.
        Player_Stat.PlayerStat.First_menu_tp.Play("tp_anim_world", 0, 100f);
        // Max_level only grows: at level 7 with a best of 5 it becomes 7, at level 3 it stays 5.
        if (Player_Stat.PlayerStat.Max_level <= Player_Stat.PlayerStat.Stat_level)
        {
            Player_Stat.PlayerStat.Max_level = Player_Stat.PlayerStat.Stat_level;
        }

        Skip_b.SetActive(true);

        Choose_Start_b.SetActive(true);
        music_play.MusicInit.Music_source.clip = music_play.MusicInit.Music_clip[0];
        music_play.MusicInit.Music_source.Play();
        // game_begin is cleared before Save and UpdateInfo, and before the intro coroutine
        // resumes, so Continue stays hidden after the intro.
        game_begin = false;

        save_load_scr.Save();

        UpdateInfo();
    }

    public void CreateSpriteFrames()
    {
        // Sprites made by an earlier call are destroyed before the list is cleared, so switching
        // characters does not pile up sprite objects.
        foreach (var i in m_spriteFrames)
        {
            DestroyImmediate(i);
        }

        m_spriteFrames.Clear();
        // With no sheet for the current character the list is left empty.
        if (char_spr[char_number] != null)
        {
            // A missing or short pivot array is replaced by four bottom-centre pivots.
            if (Pivot == null || Pivot.Length < 4)
            {
                Pivot = new[]
                {
                    new Vector2(0.5f, 0f),
                    new Vector2(0.5f, 0f),
                    new Vector2(0.5f, 0f),
                    new Vector2(0.5f, 0f)
                };
            }
            else if (Pivot.Length != 4)
            {
                // Longer arrays are cut to their first four entries.
                Array.Resize(ref Pivot, 4);
            }

            // The cast applies to the width before the integer division: a 192 by 128 sheet with 3
            // columns and 2 rows gives 64 by 64 cells.
            var cell_w = (int)char_spr[char_number].rect.width / animFrames_w;
            var cell_h = (int)char_spr[char_number].rect.height / animFrames_h;
            var frame_number = 0;
            var rect = new Rect(0f, 0f, cell_w, cell_h);
            // Rows are read top-down in steps of cell_h * (1 + animFrames_number_h), so
            // animFrames_number_h rows are skipped between used rows. With 0 and the sheet above,
            // rows start at y 192, 128, 64 and 0, which gives 16 frames.
            rect.y = char_spr[char_number].rect.yMax - cell_h * (1 + animFrames_number_h);
            // Rows run from the top down to the sheet's lower edge; for the 192 by 128 sheet with
            // no skipped rows, rows start at y 64 and 0, giving six frames, with Pivot[0] for
            // frames 0 to 2 and Pivot[1] for frames 3 to 5.
            while (rect.y >= char_spr[char_number].rect.y)
            {
                rect.x = char_spr[char_number].rect.x;
                while (rect.x < char_spr[char_number].rect.xMax)
                {
                    try
                    {
                        // frame_number / animFrames_w is the row of this frame, used to pick its
                        // pivot. A frame whose Create throws, such as a row past Pivot[3], is
                        // dropped and frame_number is held back, so frame names stay consecutive.
                        var sprite = Sprite.Create(char_spr[char_number].texture, rect, Pivot[frame_number / animFrames_w], 100f);
                        sprite.name = char_spr[char_number].name + "_" + frame_number;
                        m_spriteFrames.Add(sprite);
                    }
                    catch
                    {
                        frame_number--;
                    }

                    rect.x += cell_w;
                    frame_number++;
                }

                // With animFrames_number_h at 1 on that sheet, the first row starts at y 0 and the
                // next step falls below the sheet, so only three frames are made.
                rect.y -= cell_h * (1 + animFrames_number_h);
            }

            if (TargetSpriteRenderer != null)
            {
                // m_internalFrame must be below the number of frames just built.
                TargetSpriteRenderer.sprite = m_spriteFrames[m_internalFrame];
            }
        }
    }

    public void LEFT_CHAR_B()
    {
        // Index 0 is the lowest character, so the left arrow does nothing there.
        if (char_number > 0)
        {
            char_number--;
            CreateSpriteFrames();
            UpdateInfo();
        }
    }

    public void LEFT_SAVE_SLOT()
    {
        // Slots run 1 to 4; the left arrow does nothing at slot 1.
        if (Save_Slot > 1)
        {
            Save_Slot--;
            Save_slot_text.text = "save slot: " + Save_Slot;
            // The new slot is loaded first so that Game.FileSave reflects it in the checks and
            // labels below.
            save_load_scr.Load();
            // The saved summary is shown here only when a save exists and a game has begun;
            // otherwise the placeholders are set and Continue is hidden.
            if (File.Exists(Application.persistentDataPath + "/savedGames" + FirstMenu.Save_Slot + ".gd") && game_begin)
            {
                CreateSpriteFrames();
                Save_char_spr.sprite = m_spriteFrames[1];
                // The slot's stored best level replaces the current one before it is displayed.
                Player_Stat.PlayerStat.Max_level = Game.FileSave.Max_level;
                Save_level_max.text = "max level: " + Player_Stat.PlayerStat.Max_level;
                Curent_max_text.text = "CURENT LVL: " + Game.FileSave.Stat_level;
                if (game_begin)
                {
                    Contunie_b.SetActive(true);
                }
                else
                {
                    Contunie_b.SetActive(false);
                }
            }
            else
            {
                Save_char_spr.sprite = Save_char_none;
                Save_level_max.text = "max level: none";
                Curent_max_text.text = string.Empty;
                Contunie_b.SetActive(false);
            }

            // UpdateInfo runs last and checks only whether the file exists, so its summary is what
            // stays on screen, while the Continue state set above is kept.
            CreateSpriteFrames();
            UpdateInfo();
        }
    }

    public void RIGHT_CHAR_B()
    {
        // Characters 0 to 4 can be picked; the right arrow does nothing at 4.
        if (char_number < 4)
        {
            char_number++;
            CreateSpriteFrames();
            UpdateInfo();
        }
    }

    public void RIGHT_SAVE_SLOT()
    {
        // Slot 4 is the highest; beyond it the right arrow does nothing.
        if (Save_Slot < 4)
        {
            Save_Slot++;
            Save_slot_text.text = "save slot: " + Save_Slot;
            save_load_scr.Load();
            // Same rule as LEFT_SAVE_SLOT: the saved summary needs both an existing file and a
            // begun game.
            if (File.Exists(Application.persistentDataPath + "/savedGames" + FirstMenu.Save_Slot + ".gd") && game_begin)
            {
                CreateSpriteFrames();
                Save_char_spr.sprite = m_spriteFrames[1];
                Player_Stat.PlayerStat.Max_level = Game.FileSave.Max_level;
                Save_level_max.text = "max level: " + Player_Stat.PlayerStat.Max_level;
                Curent_max_text.text = "CURENT LVL: " + Game.FileSave.Stat_level;
                if (game_begin)
                {
                    Contunie_b.SetActive(true);
                }
                else
                {
                    Contunie_b.SetActive(false);
                }
            }
            else
            {
                Save_char_spr.sprite = Save_char_none;
                Save_level_max.text = "max level: none";
                Curent_max_text.text = string.Empty;
                Contunie_b.SetActive(false);
            }

            CreateSpriteFrames();
            UpdateInfo();
        }
    }

    /// <summary>
    /// Like CLOSE_RUN_GAME, but game_begin stays set, so Continue returns when the intro ends if
    /// the save file exists.
    /// </summary>
    public void SAVE_GAME()
    {
        StartCoroutine(Start_Game());
        Choose_Start_b.SetActive(true);
        Player_Stat.PlayerStat.First_menu_tp.Play("tp_anim_world", 0, 100f);
        music_play.MusicInit.Music_source.clip = music_play.MusicInit.Music_clip[0];
        music_play.MusicInit.Music_source.Play();
        if (Player_Stat.PlayerStat.Max_level <= Player_Stat.PlayerStat.Stat_level)
        {
            Player_Stat.PlayerStat.Max_level = Player_Stat.PlayerStat.Stat_level;
        }

        Skip_b.SetActive(true);
        save_load_scr.Save();
        UpdateInfo();
    }

    public void SKIP_NOW()
    {
        // Both intro animators jump far past their end so the menu appears at once.
        first_up.Play("firstUP_menu_anim", 0, 100f);
        first_down.Play("first_menu_anim", 0, 100f);
        Start_b.SetActive(true);
        // Continue is shown only when a save file exists and a game has begun.
        if (File.Exists(Application.persistentDataPath + "/savedGames" + FirstMenu.Save_Slot + ".gd") && game_begin)
        {
            if (game_begin)
            {
                Contunie_b.SetActive(true);
            }
            else
            {
                Contunie_b.SetActive(false);
            }
        }

        menu_all.SetActive(true);
        Skip_b.SetActive(false);
        // The flag stops the still-running Start_Game coroutine from showing the menu again; that
        // coroutine then clears it.
        skip_status = true;
    }

    public void START_GAME()
    {
        // The chosen character's base stats overwrite the player's; character 1, for example,
        // starts with 350 HP, 10 AP, 10 DP, 5 AGI and 1 LUC.
        Player_Stat.PlayerStat.Stat_Hp = char_stat_hp[char_number];
        Player_Stat.PlayerStat.Stat_Ap = char_stat_ap[char_number];
        Player_Stat.PlayerStat.Stat_Dp = char_stat_dp[char_number];
        Player_Stat.PlayerStat.Stat_Agi = char_stat_agi[char_number];
        Player_Stat.PlayerStat.Stat_Luc = char_stat_luc[char_number];
        // Level, points, energy, experience, gold and the run counters are reset to their starting
        // values.
        Player_Stat.PlayerStat.Stat_level = 1;
        Player_Stat.PlayerStat.Stat_point = 0;
        Player_Stat.PlayerStat.Stat_Energy = 25;
        Player_Stat.PlayerStat.Stat_EXP = 100L;
        Player_Stat.PlayerStat.Cur_EXP = 0L;
        Player_Stat.PlayerStat.Stat_Gold = 0;
        Player_Stat.PlayerStat.timetobattle = 10000;
        Player_Stat.PlayerStat.run_exp = 0L;
        Player_Stat.PlayerStat.run_death = 0;
        Player_Stat.PlayerStat.run_boss_defeat = 0;
        Player_Stat.PlayerStat.run_total_battle = 0;
        Player_Stat.PlayerStat.run_gold_gain = 0;
        Player_Stat.PlayerStat.run_shard_gain = 0;
        Player_Stat.PlayerStat.Music_number = 1;
        FirstMenu.game_begin = true;
        Choose_Start_b.SetActive(false);
        char_controll.char_control.SpriteSet = char_spr[char_number];
        char_controll.char_control.CreateSpriteFrames();
        // Frame 11 of the preview sheet becomes the battle sprite, which needs at least 12 frames.
        Battle_script.Battle_stat.Player_battle_spr.sprite = m_spriteFrames[11];
        Player_Stat.PlayerStat.CHANGE_ALL_STATUS();
        // The player returns to the position cached in Start, and the camera follows it while
        // keeping its own depth.
        Player_Stat.PlayerStat.Player_obj.transform.position = char_null_position;
        Player_Stat.PlayerStat.Camera_obj.transform.position = new Vector3(char_null_position.x, char_null_position.y,
            Player_Stat.PlayerStat.Camera_obj.transform.position.z);
        art_init_scr.ArtInit.Update_Info();
    }

    public void START_NEWGAME()
    {
        // UpdateAnim restarts itself every 0.2 seconds until isAnim is cleared.
        isAnim = true;
        StartCoroutine(UpdateAnim());
    }

    public void NEW_GAME()
    {
        // Once a game has begun, this method only shows Start_New_Game_Canv and starts nothing.
        if (game_begin)
        {
            Start_New_Game_Canv.SetActive(true);
        }
        else
        {
            // Starting data is loaded before START_GAME writes the chosen character's stats over
            // the player state.
            Player_Stat.PlayerStat.LOAD_START_GAME();
            START_GAME();
            Main_Menu.SetActive(true);
            first_up_MENU.SetActive(false);
            logo2.SetActive(false);
            CLOSE_CHAR_SELECT();
        }
    }

    public void UpdateInfo()
    {
        // Only the bonus that belongs to the current character departs from its neutral value;
        // character 1 gives an HP multiplier of 1 + 15 / 100 = 1.15, and every other multiplier
        // stays 1.
        if (char_number == 1)
        {
            Char_Bonus_HP = 1f + char_bonus_value[1] / 100f;
        }
        else
        {
            Char_Bonus_HP = 1f;
        }

        if (char_number == 0)
        {
            Char_Bonus_AP = 1f + char_bonus_value[0] / 100f;
        }
        else
        {
            Char_Bonus_AP = 1f;
        }

        if (char_number == 2)
        {
            Char_Bonus_DP = 1f + char_bonus_value[2] / 100f;
        }
        else
        {
            Char_Bonus_DP = 1f;
        }

        if (char_number == 3)
        {
            // Crit and combo bonuses are flat values, not multipliers: character 3 gets 10, others
            // 0.
            Char_Bonus_CRIT = char_bonus_value[3];
        }
        else
        {
            Char_Bonus_CRIT = 0;
        }

        if (char_number == 4)
        {
            Char_Bonus_COMBO = char_bonus_value[4];
        }
        else
        {
            Char_Bonus_COMBO = 0;
        }

        if (char_number == 8)
        {
            Char_Bonus_AGI = 1f + char_bonus_value[4] / 100f;
        }
        else
        {
            Char_Bonus_AGI = 1f;
        }

        if (char_number == 9)
        {
            Char_Bonus_LUC = 1f + char_bonus_value[4] / 100f;

        }
        else
        {
            Char_Bonus_LUC = 1f;
        }



        // The labels read the chosen character's slot in each table, so char_number must lie
        // within them.
        Stat_HP.text = "HP " + char_stat_hp[char_number];
        Stat_AP.text = "AP " + char_stat_ap[char_number];
        Stat_DP.text = "DP " + char_stat_dp[char_number];
        Stat_Agi.text = "AGI " + char_stat_agi[char_number];
        Stat_Luc.text = "LUC " + char_stat_luc[char_number];
        // For character 1 the two labels read "Health Point" and "+15%".
        Bonus_1.text = string.Empty + char_bonus_text[char_number];
        Bonus_2.text = "+" + char_bonus_value[char_number] + "%";
        // The summary depends only on whether the slot's file exists, not on game_begin.
        if (File.Exists(Application.persistentDataPath + "/savedGames" + FirstMenu.Save_Slot + ".gd"))
        {
            CreateSpriteFrames();
            Save_char_spr.sprite = m_spriteFrames[1];
            // Max_level is raised to the current level, never lowered.
            if (Player_Stat.PlayerStat.Max_level <= Player_Stat.PlayerStat.Stat_level)
            {
                Player_Stat.PlayerStat.Max_level = Player_Stat.PlayerStat.Stat_level;
            }

            Save_level_max.text = "max level: " + Player_Stat.PlayerStat.Max_level;
            Curent_max_text.text = "CURENT LVL: " + Game.FileSave.Stat_level;
        }
        else
        {
            Save_char_spr.sprite = Save_char_none;
            Save_level_max.text = "max level: none";
            Curent_max_text.text = string.Empty;
        }

        // Each background needs gold strictly above its threshold: 50,000 turns on only the first
        // two, and exactly 10,000 turns on none.
        if (Player_Stat.PlayerStat.All_gold > 10000L)
        {
            fon_gold1.SetActive(true);
        }
        else
        {
            fon_gold1.SetActive(false);
        }

        if (Player_Stat.PlayerStat.All_gold > 100000L)
        {
            fon_gold2.SetActive(true);
        }
        else
        {
            fon_gold2.SetActive(false);
        }

        if (Player_Stat.PlayerStat.All_gold > 1000000L)
        {
            fon_gold3.SetActive(true);
        }
        else
        {
            fon_gold3.SetActive(false);
        }

        if (Player_Stat.PlayerStat.All_gold > 9000000L)
        {
            fon_gold4.SetActive(true);
        }
        else
        {
            fon_gold4.SetActive(false);
        }

        if (Player_Stat.PlayerStat.All_gold > 20000000L)
        {
            fon_gold5.SetActive(true);
        }
        else
        {
            fon_gold5.SetActive(false);
        }

        // Weapon and armor backgrounds appear above 10 items each.
        if (Player_Stat.PlayerStat.All_Weapon > 10)
        {
            fon_wea.SetActive(true);
        }
        else
        {
            fon_wea.SetActive(false);
        }

        if (Player_Stat.PlayerStat.All_Armor > 10)
        {
            fon_arm.SetActive(true);
        }
        else
        {
            fon_arm.SetActive(false);
        }
    }

    IEnumerator Start_Game()
    {
        // The menu and its buttons stay hidden while the intro plays.
        Start_b.SetActive(false);
        Contunie_b.SetActive(false);
        menu_all.SetActive(false);
        // The check below sees whatever skip_status and game_begin hold 4.2 seconds later, not
        // their values at the start.
        yield return new WaitForSeconds(4.2f);
        // If SKIP_NOW already restored the menu, nothing is shown again.
        if (!skip_status)
        {
            menu_all.SetActive(true);
            Start_b.SetActive(true);
            if (File.Exists(Application.persistentDataPath + "/savedGames" + FirstMenu.Save_Slot + ".gd") && game_begin)
            {
                if (game_begin)
                {
                    Contunie_b.SetActive(true);
                }
                else
                {
                    Contunie_b.SetActive(false);
                }
            }
        }

        // Both branches end by hiding Skip and clearing skip_status, ready for the next intro.
        Skip_b.SetActive(false);
        skip_status = false;
    }

    /// <summary>
    /// Each call waits 0.2 seconds, shows the next frame and starts a new call while isAnim is set,
    /// so the preview cycles through 12 frames in 2.4 seconds.
    /// </summary>
    IEnumerator UpdateAnim()
    {
        yield return new WaitForSeconds(0.2f);
        // After frame 11 the index wraps to 0, so m_spriteFrames must hold at least 12 frames.
        if (m_internalFrame < 11)
        {
            m_internalFrame++;
        }
        else
        {
            m_internalFrame = 0;
        }

        TargetSpriteRenderer.sprite = m_spriteFrames[m_internalFrame];
        // isAnim is checked after the frame is shown, so clearing it stops the loop only after
        // this tick.
        if (isAnim)
        {
            StartCoroutine(UpdateAnim());
        }
    }
}
