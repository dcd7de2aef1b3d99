/*
 * Holds the accessory catalogue as parallel 64-entry arrays indexed by accessory number, builds
 * the list of shop buttons, and sums the bonuses of the accessories in the player's current
 * equipment set. StartScript must run before anything reads the arrays, since it fills them and
 * ends with the first Update_Info. Update_Button recomputes the Acc_Summ_ totals and then redraws
 * the acc_but_scr buttons and acc_equip_b slots. Change_Position swaps which index range the
 * buttons show, and BUY_YES/BUY_NO finish a purchase whose accessory index was stored in
 * button_number.
 */
using UnityEngine;
using UnityEngine.UI;


public class acc_init_scr : MonoBehaviour
{
    /// <summary>
    /// Set in the constructor so other scripts reach the instance as acc_init_scr.AccInit; if more
    /// than one instance is constructed, the last one wins.
    /// </summary>
    public static acc_init_scr AccInit;
    public GameObject Acc_Menu;
    /// <summary>
    /// Bonus totals from equipped accessories, rebuilt from zero by each Update_Info call.
    /// </summary>
    public int Acc_Summ_Hp;
    public int Acc_Summ_Ap;
    public int Acc_Summ_Dp;
    public int Acc_Summ_Agi;
    public int Acc_Summ_Luc;
    public int Acc_Summ_Exp;
    public int Acc_Summ_Energy;
    public int Acc_Summ_Spd;
    public int Acc_Summ_Crit;
    public int Acc_Summ_Double;
    public int Acc_Summ_Regen;

    public int Acc_Summ_StatPoinBonus;
    public int Acc_Summ_Encounter_Slower;

    //sort
    public int[] Sort_nachalo;
    /// <summary>
    /// Per tab, Sort_nachalo is the first accessory index and Sort_dlina the count, so tab i covers
    /// Sort_nachalo[i] through Sort_nachalo[i] + Sort_dlina[i] - 1; tab 6, for example, covers 36
    /// to 63.
    /// </summary>
    public int[] Sort_dlina;
    public Image[] Sort_bSpr;
    public Text[] Sort_bTxt;
    public float test_y;

    //acc
    public int acc_change_button;
    /// <summary>
    /// acc_change_button holds the slot that will receive a picked accessory (set by acc_equip_b),
    /// and button_number holds the accessory index that BUY_YES charges for.
    /// </summary>
    public int button_number;
    public Vector3 rect_y;

    public GameObject acc_Button;
    public Transform button_container;
    public GameObject Buy_Canvas;

    //acc
    public int[] acc_stat;
    /// <summary>
    /// These arrays are parallel: entry i of acc_stat, acc_ability, acc_price, acc_name,
    /// acc_opisanie and acc_spr all describe the same accessory, while acc_have and acc_equip_count
    /// hold its owned and equipped counts.
    /// </summary>
    public int[] acc_ability;
    public int[] acc_price;
    public string[] acc_name;
    public int[] acc_status;//status = have/equip
    public string[] acc_opisanie;
    public int[] acc_have;
    public int[] acc_equip_count;
    public Sprite[] acc_spr;

    public int AccIndex4Equip;

    public acc_init_scr()
    {
        AccInit = this;
    }

    public void StartScript()
    {
        // Each literal below must keep exactly 64 elements, because C# rejects an initializer
        // whose element count differs from the declared size. acc_stat is the bonus amount, and
        // its meaning comes from acc_ability at the same index: index 0 adds 500 to HP, while
        // index 30 adds 10 to the Exp total.
        acc_stat = new int[64] {500, 3000, 9000, 50000, 150000, 350000, 
            200, 1000, 3500, 18000, 50000, 125000, 
            200, 1000, 3500, 18000, 50000, 125000, 
            150, 700, 2300, 12000, 33000, 80000, // agi
            150, 700, 2300, 12000, 33000, 80000, 10, 20, 30, 50, 80, 100, //Luc exp prevent
            1, 2, 3, 4, 6, 8, 5, 10, 15, 5, 10, 15, 1, 3, 5, // energy, crit-chance, combo, hp-restore
            1000, 3000, 15000, 40000, 80000, 
            2000, 4500, 25000, 65000, 120000, 
            10, 30, 1};
        //acc_ability: (Hp) 0 -- (Ap) 1 -- (Dp) 2 -- (Agi) 3 -- (Luc) 4 -- (Exp) 5 -- (Energy) 6 -- (Spd) 7 -- (Crit) 8
        // Double 9 hp restore 10 AllStat 11 AD 12 Encounter 13
        acc_ability = new int[64] {0, 0, 0, 0, 0, 0, //hp
            1, 1, 1, 1, 1, 1, //ap
            2, 2, 2, 2, 2, 2, //dp
            3, 3, 3, 3, 3, 3, //agi
            4, 4, 4, 4, 4, 4, 5, 5, 5, 5, 5, 5, //luc, exp
            6, 6, 6, 6, 6, 6, 8, 8, 8, 9, 9, 9, 10, 10, 10, //energy, crit-chance, combo, hp-restore
            11, 11, 11, 11, 11, 
            12, 12, 12, 12, 12,
            13, 13, 14
        };
        // Shop price in gold for each accessory; BUY_YES subtracts the entry at button_number.
        acc_price = new int[64] {1500, 50000, 800000, 2500000, 0, 0, 
            1500, 40000, 750000, 2350000, 0, 0, 
            1500, 40000, 750000, 2350000, 0, 0, 
            2500, 60000, 650000, 0, 0, 0, 
            2500, 60000, 650000, 0, 0, 0, 50000, 500000, 0, 0, 0, 0,
            50000, 620000, 0, 0, 0, 0, 
            100000, 2000000, 0, 100000, 2000000, 0, 0, 0, 0,
            750000, 0, 0, 0, 0, 
            830000, 0, 0, 0, 0,  
            50000, 350000, 1000000};
        
        acc_name = new string[64] {"HP Gem +1", "HP Gem +2", "HP Gem +3", "HP Gem +4", "HP Gem +5", "HP Gem +6", 
            "AP Gem +1", "AP Gem +2", "AP Gem +3", "AP Gem +4", "AP Gem +5", "AP Gem +6", 
            "DP Gem +1", "DP Gem +2", "DP Gem +3", "DP Gem +4", "DP Gem +5", "DP Gem +6",
            "Agi Gem +1", "Agi Gem +2", "Agi Gem +3", "Agi Gem +4", "Agi Gem +5", "Agi Gem +6",
            "Luc Gem +1", "Luc Gem +2", "Luc Gem +3", "Luc Gem +4", "Luc Gem +5", "Luc Gem +6", 
            "EXP Book v.1", "EXP Book v.2", "EXP Book v.3", "EXP Book v.4", "EXP Book v.5", "EXP Book v.6", 
            "Energy Ring +1", "Energy Ring +2", "Energy Ring +3", "Energy Ring +4", "Energy Ring +5", "Energy Ring +6", 
            "Critical Emblem +1", "Critical Emblem +2", "Critical Emblem +3", 
            "Double Ring +1", "Double Ring +2", "Double Ring +3",
            "Vampire Necklace +1", "Vampire Necklace +2", "Vampire Necklace +3",
            "Honor Insignia +1", "Honor Insignia +2", "Honor Insignia +3", "Honor Insignia +4", "Honor Insignia +5",
            "Demon Emblem +1", "Demon Emblem +2", "Demon Emblem +3", "Demon Emblem +4", "Demon Emblem +5", 
            "Desteny Armlet +1", "Desteny Armlet +2",  
            "Enemy Portal", 
        };
        acc_status = new int [64];
        acc_opisanie = new string [64] {"HP increases by 500", "HP increases by 3000", "HP increases by 9000", "HP increases by 50000", "HP increases by 150000", "HP increases by 350000", 
            "AP increases by 200", "AP increases by 1000", "AP increases by 3500", "AP increases by 18000", "AP increases by 50000", "AP increases by 125000", 
            "DP increases by 200", "DP increases by 1000", "DP increases by 3500", "DP increases by 18000", "DP increases by 50000", "DP increases by 125000", 
            "Agi increases by 150", "Agi increases by 700", "Agi increases by 2300", "Agi increases by 12000", "Agi increases by 33000", "Agi increases by 80000", 
            "Luc increases by 150", "Luc increases by 700", "Luc increases by 2300", "Luc increases by 12000", "Luc increases by 33000", "Luc increases by 80000", 
            "Exp increases by 10%", "Exp increases by 20%", "Exp increases by 30%", "Exp increases by 50%", "Exp increases by 80%", "Exp increases by 100%",  
            "Energy Plus 1", "Energy Plus 2", "Energy Plus 3", "Energy Plus 4","Energy Plus 6", "Energy Plus 8", 
            "Crit chance increases by 5%", "Crit chance increases by 10%", "Crit chance increases by 15%", 
            "Combo chance increases by 5%", "Combo chance increases by 10%", "Combo chance increases by 15%",
            "Restore 1% HP from damage dealt", "Restore 3% HP from damage dealt", "Restore 5% HP from damage dealt",
            "All stats increases by 1000", "All stats increases by 3000", "All stats increases by 15000", "All stats increases by 40000", "All stats increases by 80000", 
            "AP, DP, AGI stats increases by 2000", "AP, DP, AGI stats increases by 4500", "AP, DP, AGI stats increases by 25000", "AP, DP, AGI stats increases by 65000", "AP, DP, AGI stats increases by 120000", 
            "Reduce the vigilance of monsters by 10%", "Reduce the vigilance of monsters by 30%",
            "Instantly attack a monster", 
        };
        acc_have = new int[64];
        acc_equip_count = new int[64];
        acc_spr = new Sprite[64];

        // Sprites are loaded by position, so index 0 loads AccSprite/ac1_0 and index 63 loads
        // AccSprite/ac64_0; a missing file leaves a null entry, since Resources.Load returns null
        // when nothing matches.
        for (int item = 0; item < acc_spr.Length; item++)
        {
            acc_spr[item] = Resources.Load <Sprite> ("AccSprite/ac" + (item + 1) + "_0");
        }


        //SORT
        Sort_nachalo = new int[7] {0, 6, 12, 18, 24, 30, 36};
        Sort_dlina = new int[7] {6, 6, 6, 6, 6, 6, 28};

        // Together with the template, the five clones numbered 1 to 5 make up the six entries of
        // tab 0 (Sort_dlina[0] = 6).
        for (int i = 0; i < 5; i ++)
        {
            GameObject new_acc = Instantiate (acc_Button);
            new_acc.transform.SetParent(button_container);
            new_acc.GetComponent <acc_but_scr>().but_number = i + 1;
            // SetParent keeps the world transform by default, which can alter local scale, so each
            // clone copies the template's scale afterwards.
            new_acc.transform.localScale = acc_Button.transform.localScale;
        }

        // Tabs 1 to 6 are dimmed to 40% opacity, and tab 0 is left untouched as the selected tab.
        for (int tab = 1; tab < 7; tab ++)
        {
            Sort_bSpr [tab].color = new Color (Sort_bSpr [tab].color.r, Sort_bSpr [tab].color.g, Sort_bSpr [tab].color.b, 0.4f);
            Sort_bTxt [tab].color = new Color (Sort_bTxt [tab].color.r, Sort_bTxt [tab].color.g, Sort_bTxt [tab].color.b, 0.4f);
        }

        rect_y = button_container.transform.position;
        // Moves the container down by 480 units of an 800-wide layout, scaled to the real screen
        // width: on a 400-pixel-wide screen 800f / 400 = 2, so y drops by 240.
        rect_y.y -= 480 / (800f / Screen.width);
        button_container.transform.position = rect_y;

        Update_Info();
    }

    public void Update_Info ()
    {
        // Totals restart from zero so that repeated calls never accumulate.
        Acc_Summ_Hp = 0;
        Acc_Summ_Ap = 0;
        Acc_Summ_Dp = 0;
        Acc_Summ_Agi = 0;
        Acc_Summ_Luc = 0;
        Acc_Summ_Exp = 0;
        Acc_Summ_Energy = 0;
        Acc_Summ_Spd = 0;
        Acc_Summ_Crit = 0;
        Acc_Summ_Double = 0;
        Acc_Summ_Regen = 0;

        Acc_Summ_StatPoinBonus = 0;
        Acc_Summ_Encounter_Slower = 0;

        // Counts are rebuilt from the six slots of the active set. An empty slot holds -1 and is
        // skipped, and an accessory placed in two slots counts twice: index 0 in two slots gives
        // acc_equip_count[0] = 2, which adds 1000 HP.
        acc_equip_count = new int[64];
        for (int i = 0; i < 6; i ++)
        {
            if (Player_Stat.PlayerStat.set_acc_equip [Player_Stat.PlayerStat.equip_set_number][i] != -1)
            {
                acc_equip_count [Player_Stat.PlayerStat.set_acc_equip [Player_Stat.PlayerStat.equip_set_number][i]] ++;
            }
        }

        // Each accessory adds acc_stat times its equip count to the totals chosen by its
        // acc_ability code; a code with no branch below, such as 14 at index 63, adds nothing.
        for (int item = 0; item < acc_price.Length; item ++) //если эта бижутерия в слоте
        {
            if (acc_ability [item] == 0) //hp
            {
                Acc_Summ_Hp += acc_stat [item] * acc_equip_count[item];
            }
            if (acc_ability [item] == 1) //ap
            {
                Acc_Summ_Ap += acc_stat [item] * acc_equip_count[item];
            }
            if (acc_ability [item] == 2) //dp
            {
                Acc_Summ_Dp += acc_stat [item] * acc_equip_count[item];
            }
            if (acc_ability [item] == 3) //agi
            {
                Acc_Summ_Agi += acc_stat [item] * acc_equip_count[item];
            }
            if (acc_ability [item] == 4) //luc
            {
                Acc_Summ_Luc += acc_stat [item] * acc_equip_count[item];
            }
            if (acc_ability [item] == 5) //exp
            {
                Acc_Summ_Exp += acc_stat [item] * acc_equip_count[item];
            }
            if (acc_ability [item] == 6) //energy
            {
                Acc_Summ_Energy += acc_stat [item] * acc_equip_count[item];
            }
            if (acc_ability [item] == 7) //spd
            {
                Acc_Summ_Spd += acc_stat [item] * acc_equip_count[item];
            }
            if (acc_ability [item] == 8) //champ-crit
            {
                Acc_Summ_Crit += acc_stat [item] * acc_equip_count[item];
            }
            if (acc_ability [item] == 9) //double dmg
            {
                Acc_Summ_Double += acc_stat [item] * acc_equip_count[item];
            }
            if (acc_ability [item] == 10) //regen
            {
                Acc_Summ_Regen += acc_stat [item] * acc_equip_count[item];
            }
            // Code 11 raises HP, AP, DP, Agi and Luc together; one copy of index 51 (stat 1000)
            // adds 1000 to each of the five.
            if (acc_ability [item] == 11) //allstats
            {
                Acc_Summ_Hp += acc_stat [item] * acc_equip_count[item];
                Acc_Summ_Ap += acc_stat [item] * acc_equip_count[item];
                Acc_Summ_Dp += acc_stat [item] * acc_equip_count[item];
                Acc_Summ_Agi += acc_stat [item] * acc_equip_count[item];
                Acc_Summ_Luc += acc_stat [item] * acc_equip_count[item];
            }
            // Code 12 raises only AP, DP and Agi; one copy of index 56 adds 2000 to each.
            if (acc_ability [item] == 12) //ADA
            {
                Acc_Summ_Ap += acc_stat[item] * acc_equip_count[item];
                Acc_Summ_Dp += acc_stat[item] * acc_equip_count[item];
                Acc_Summ_Agi += acc_stat[item] * acc_equip_count[item];
            }
            // Code 13 accumulates into Acc_Summ_Encounter_Slower: one copy of index 61 adds 10,
            // and one copy of index 62 adds 30.
            if (acc_ability[item] == 13)
            {
                Acc_Summ_Encounter_Slower += acc_stat[item] * acc_equip_count[item];
            }
        }
    }
    /// <summary>
    /// The totals are recomputed first, so the button and slot redraws and the final
    /// CHANGE_ALL_STATUS call all run after the sums are current.
    /// </summary>
    public void Update_Button()
    {
        Update_Info();
        foreach (acc_but_scr button in acc_but_scr.acc_button)
        {
            button.Update_Info();
        } 
        foreach (acc_equip_b slot in acc_equip_b.acc_eq_b)
        {
            slot.Update_Info();
        }
        Player_Stat.PlayerStat.CHANGE_ALL_STATUS();
    }

    public void Change_Position (int i)
    {
        // The template button is reused as the first entry of tab i and kept, while every other
        // button whose number differs from that start index is destroyed.
        acc_Button.GetComponent <acc_but_scr>().but_number = Sort_nachalo [i];
        acc_Button.GetComponent <acc_but_scr>().Update_Info();

        foreach (acc_but_scr button in acc_but_scr.acc_button)
        {
            if (button.but_number != Sort_nachalo [i])
            {
                button.DESTROY();
            }
        }
        // The list is emptied and only the template is put back, so it no longer refers to the
        // destroyed buttons.
        acc_but_scr.acc_button.Clear();

        acc_but_scr.acc_button.Add(acc_Button.GetComponent <acc_but_scr>());

        // Clones fill the rest of the tab: for tab 6 (start 36, length 28) they take indices 37 to
        // 63.
        for (int row = 0; row < Sort_dlina [i] - 1; row ++)
        {
            GameObject new_acc = Instantiate (acc_Button);
            new_acc.transform.SetParent(button_container);
            new_acc.GetComponent <acc_but_scr>().but_number = row + Sort_nachalo [i] + 1;
            new_acc.transform.localScale = acc_Button.transform.localScale;
        }

        // All seven tabs are dimmed, and then only tab i is restored to full opacity.
        for (int tab = 0; tab < 7; tab ++)
        {
            Sort_bSpr [tab].color = new Color (Sort_bSpr [tab].color.r, Sort_bSpr [tab].color.g, Sort_bSpr [tab].color.b, 0.4f);
            Sort_bTxt [tab].color = new Color (Sort_bTxt [tab].color.r, Sort_bTxt [tab].color.g, Sort_bTxt [tab].color.b, 0.4f);
        }

        Sort_bSpr [i].color = new Color (Sort_bSpr [i].color.r, Sort_bSpr [i].color.g, Sort_bSpr [i].color.b, 1f);
        Sort_bTxt [i].color = new Color (Sort_bTxt [i].color.r, Sort_bTxt [i].color.g, Sort_bTxt [i].color.b, 1f);

        rect_y = button_container.transform.position;
        // 100 * Sort_dlina[i] / 2 is integer math done before the float multiply. Length 6 gives
        // 300 * 1.6 = 480, the same drop StartScript uses, and length 28 gives 1400 * 1.6 = 2240;
        // both are then scaled by Screen.width / 800 and subtracted from the current position.
        rect_y.y -= 100 * Sort_dlina[i]/2 * 1.6f / (800f / Screen.width);
        button_container.transform.position = rect_y;

        Update_Info();
        Update_Button();
    }

    /// <summary>
    /// Completes the purchase of the accessory index stored in button_number: one more copy is
    /// owned, its price is taken from gold, and then the shop buttons and player stats are
    /// refreshed.
    /// </summary>
    public void BUY_YES()
    {
        acc_have [button_number] ++;
        Buy_Canvas.SetActive(false);
        Player_Stat.PlayerStat.Stat_Gold -= acc_price [button_number];
        foreach (acc_but_scr button in acc_but_scr.acc_button)
        {
            button.Update_Info();
        }
        Player_Stat.PlayerStat.CHANGE_ALL_STATUS();
    }

    /// <summary>
    /// Cancelling only closes the dialog and redraws the buttons; nothing is bought or charged.
    /// </summary>
    public void BUY_NO()
    {
        Buy_Canvas.SetActive(false);
        foreach (acc_but_scr button in acc_but_scr.acc_button)
        {
            button.Update_Info();
        }
    }
}
