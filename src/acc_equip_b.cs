/*
 * Drives one accessory slot of the equipment screen: it shows whether the slot is locked, empty or
 * holding an accessory, unlocks it for gold after a yes/no confirmation, and opens the accessory
 * picker when an unlocked slot is pressed. Slot state lives in Player_Stat.PlayerStat
 * (acc_eq_button_status and the per-set set_acc_equip table), while names and sprites come from
 * acc_init_scr.AccInit, so both must exist before Start runs. Each change redraws the slots
 * through the shared static list, and unlocks and picks then recompute player stats.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class acc_equip_b : MonoBehaviour
{
    /// <summary>
    /// Every slot registers itself here on Start and leaves on destroy, so any slot can refresh all
    /// the others after an unlock or an equip change.
    /// </summary>
    public static List <acc_equip_b> acc_eq_b = new List <acc_equip_b> (100);
    /// <summary>
    /// Index of this slot; it selects the unlock price, the lock flag in acc_eq_button_status and
    /// the column of set_acc_equip, so it must stay within the six entries of unlock_price.
    /// </summary>
    public int acc_b_eq_number;
    //acc//
    public Image Acc_eq_spr;
    public Text Acc_eq_name;
    public Text Acc_eq_info;
    /// <summary>
    /// Gold needed to unlock each slot, indexed by acc_b_eq_number; slot 0 costs nothing.
    /// </summary>
    public int[] unlock_price = new int[6] {0, 1000, 50000, 250000, 750000, 1500000};
    public GameObject unlock_canvas; 
    public Text unlock_b_price;
    public Text unlock_text;
    public GameObject yes_b;
    public GameObject no_b;
    public GameObject Acc_Canvas;

    void Start ()
    {
        acc_eq_b.Add(this);
        Update_Info();
    }

    void OnDestroy()
    {
        acc_eq_b.Remove(this);
    }

    public void Update_Info()//ACCESSUAR
    {
        // The price label is rewritten on every refresh, although it is only visible while the
        // slot is locked.
        unlock_b_price.text = "UNLOCK " + unlock_price[acc_b_eq_number] + "G";
        // Status 0 means locked: only the unlock prompt shows, and the yes/no buttons stay hidden
        // until PRESS_BUTTON asks for confirmation.
        if (Player_Stat.PlayerStat.acc_eq_button_status[acc_b_eq_number] == 0)
        {
            Acc_eq_spr.enabled = false;
            Acc_eq_name.enabled = false;
            Acc_eq_info.enabled = false;
            unlock_text.enabled = true;
            unlock_canvas.SetActive(true);
            yes_b.SetActive(false);
            no_b.SetActive(false);
        } else
        {
            unlock_canvas.SetActive(false);

            if (Player_Stat.PlayerStat.set_acc_equip[Player_Stat.PlayerStat.equip_set_number][acc_b_eq_number] == -1)// -1 nothing 0,1,2...-acc equip in button (acc_init_but)
            {
                Acc_eq_spr.enabled = false;
                Acc_eq_name.enabled = false;
                Acc_eq_info.enabled = false;
                unlock_text.enabled = false;
                yes_b.SetActive(false);
                no_b.SetActive(false);
            } else
            {
                Acc_eq_spr.enabled = true;
                Acc_eq_name.enabled = true;
                Acc_eq_info.enabled = true;
                unlock_text.enabled = false;
                yes_b.SetActive(false);
                no_b.SetActive(false);
                // The stored value is an index into acc_init_scr's parallel arrays, so the sprite,
                // name and description all come from the same accessory entry.
                Acc_eq_spr.sprite = acc_init_scr.AccInit.acc_spr[Player_Stat.PlayerStat.set_acc_equip[Player_Stat.PlayerStat.equip_set_number][acc_b_eq_number]];
                Acc_eq_name.text = "" + acc_init_scr.AccInit.acc_name[Player_Stat.PlayerStat.set_acc_equip[Player_Stat.PlayerStat.equip_set_number][acc_b_eq_number]];
                Acc_eq_info.text = "" + acc_init_scr.AccInit.acc_opisanie[Player_Stat.PlayerStat.set_acc_equip[Player_Stat.PlayerStat.equip_set_number][acc_b_eq_number]];
            }
        }
    }

    public void PRESS_BUTTON()
    {
        if (Player_Stat.PlayerStat.acc_eq_button_status[acc_b_eq_number] == 0 && Player_Stat.PlayerStat.Stat_Gold >= unlock_price[acc_b_eq_number])
        {
            // Redrawing every slot first hides any confirmation still open on another slot; this
            // slot's yes/no buttons are enabled afterwards so the redraw cannot hide them again.
            foreach (acc_equip_b slot in acc_eq_b)
            {
                slot.Update_Info();
            }
            foreach (acc_but_scr button in acc_but_scr.acc_button)
            {
                button.Update_Info();
            }
            unlock_text.enabled = false;
            yes_b.SetActive(true);
            no_b.SetActive(true);
        } else
        {
            // An unlocked slot opens the accessory picker and tells it, through acc_change_button,
            // which slot will receive the choice.
            if (Player_Stat.PlayerStat.acc_eq_button_status[acc_b_eq_number] == 1)
            {
                Acc_Canvas.SetActive(true);
                acc_init_scr.AccInit.acc_change_button = acc_b_eq_number;
                acc_init_scr.AccInit.Update_Info();
                foreach (acc_but_scr button in acc_but_scr.acc_button)
                {
                    button.Update_Info();
                }
                Player_Stat.PlayerStat.CHANGE_ALL_STATUS();
            }
        }
    }

    public void YES_BUTTON()
    {
        // Relies on the gold check made in PRESS_BUTTON before the confirmation was shown. Once
        // the status is 1, the redraw hides the unlock canvas and the yes/no buttons.
        Player_Stat.PlayerStat.acc_eq_button_status[acc_b_eq_number] = 1;
        Player_Stat.PlayerStat.Stat_Gold -= unlock_price[acc_b_eq_number];
        foreach (acc_equip_b slot in acc_eq_b)
        {
            slot.Update_Info();
        }
        Player_Stat.PlayerStat.CHANGE_ALL_STATUS();
    }

    public void NO_BUTTON()
    {
        // Cancelling only redraws every slot, which returns this one to its plain locked view.
        foreach (acc_equip_b slot in acc_eq_b)
        {
            slot.Update_Info();
        }
    }
}
