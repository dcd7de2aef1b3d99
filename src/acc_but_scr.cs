/*
 * Drives one entry in an accessory list. Each instance registers itself in a shared static list on
 * Start and reads its accessory, picked by but_number, from the parallel arrays on
 * acc_init_scr.AccInit and from Player_Stat.PlayerStat gold. Update_Info redraws the entry and
 * always hides its buy and equip buttons, so PRESS_BUTTON first refreshes every entry and only
 * then shows buy and equip choices for the pressed one. BUY_BUTTON opens the purchase panel for
 * the entry. EQUIP_BUTTON writes the entry into the current equip set's selected slot, refreshes
 * everything, calls CHANGE_ALL_STATUS and closes the menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;





public class acc_but_scr : MonoBehaviour
{

    /// <summary>
    /// Every started entry. PRESS_BUTTON, BUY_BUTTON and EQUIP_BUTTON walk it to redraw all
    /// entries. The 100 is only the starting capacity, and the list grows if more entries start.
    /// </summary>
    public static List<acc_but_scr> acc_button = new List<acc_but_scr>(100);
    /// <summary>
    /// Index into the acc_init_scr.AccInit arrays (acc_price, acc_have, acc_equip_count, acc_spr,
    /// acc_name, acc_opisanie). It must lie within their bounds or Update_Info throws.
    /// </summary>
    public int but_number;
    public Image item_icon;

    /// <summary>
    /// Pip images for the owned count, lit by Update_Info from acc_have.
    /// </summary>
    public Image spr_have0;
    public Image spr_have1;
    public Image spr_have2;
    public Image spr_have3;

    /// <summary>
    /// Pip images for the equipped count, lit by Update_Info from acc_equip_count with the same
    /// mapping as the owned pips.
    /// </summary>
    public Image spr_equip0;
    public Image spr_equip1;
    public Image spr_equip2;
    public Image spr_equip3;

    /// <summary>
    /// not_mon flags an unowned entry the player cannot afford. not_sale flags a zero-price entry
    /// the player does not own.
    /// </summary>
    public GameObject not_mon;
    public GameObject not_sale;
    /// <summary>
    /// Each action has an active and a greyed variant. PRESS_BUTTON shows exactly one of each pair,
    /// and every other method hides all four.
    /// </summary>
    public GameObject buy_b;
    public GameObject equip_b;

    public GameObject buy_b_false;
    public GameObject equip_b_false;

    public Text item_name;
    public Text item_opisanie;
    public Text item_price;

    /// <summary>
    /// Shown in place of the real icon while a zero-price accessory is not owned.
    /// </summary>
    public Sprite Uncknown_spr;

    /// <summary>
    /// Purchase panel that BUY_BUTTON fills and opens.
    /// </summary>
    public GameObject Buy_Canvas;
    public Image Buy_icon;
    public Text buy_name;
    public Text buy_price;

    /// <summary>
    /// Registers before the first draw so that later list-wide refreshes include this entry.
    /// </summary>
    void Start()
    {
        acc_button.Add(this);
        Update_Info();
    }
    /// <summary>
    /// Chooses one of three displays from price and owned count. With price 0 and none owned, it
    /// shows only question marks and not_sale. With price 0 but some owned, it shows the real icon,
    /// name and text, with the price still hidden. Any other price shows everything. Every branch
    /// clears the pips, re-enables item_opisanie and hides all four action buttons.
    /// </summary>
    public void Update_Info()
    {
        if (acc_init_scr.AccInit.acc_price[but_number] == 0)
        {
            if (acc_init_scr.AccInit.acc_have[but_number] == 0)
            {
                item_icon.sprite = Uncknown_spr;
                item_price.text = "????";
                item_name.text = "????";
                item_opisanie.text = "????";
                item_opisanie.enabled = true;
                not_sale.SetActive(true);
                not_mon.SetActive(false);

                spr_have0.enabled = false;
                spr_have1.enabled = false;
                spr_have2.enabled = false;
                spr_have3.enabled = false;

                spr_equip0.enabled = false;
                spr_equip1.enabled = false;
                spr_equip2.enabled = false;
                spr_equip3.enabled = false;
                buy_b.SetActive(false);
                buy_b_false.SetActive(false);
                equip_b.SetActive(false);
                equip_b_false.SetActive(false);

            }
            else
            {

                not_sale.SetActive(false);
                spr_have0.enabled = false;
                spr_have1.enabled = false;
                spr_have2.enabled = false;
                spr_have3.enabled = false;

                spr_equip0.enabled = false;
                spr_equip1.enabled = false;
                spr_equip2.enabled = false;
                spr_equip3.enabled = false;

                item_opisanie.enabled = true;
                not_mon.SetActive(false);

                buy_b.SetActive(false);
                buy_b_false.SetActive(false);
                equip_b.SetActive(false);
                equip_b_false.SetActive(false);


                // The pips were cleared above, so these checks only switch images on. A count of 1
                // lights images 0 and 1, a count of 2 lights 0 to 2, and a count of 3 lights all
                // four. A count of 0 or above 3 leaves all of them off.
                if (acc_init_scr.AccInit.acc_have[but_number] == 1)
                {
                    spr_have0.enabled = true;
                    spr_have1.enabled = true;
                    spr_have2.enabled = false;
                    spr_have3.enabled = false;

                }
                if (acc_init_scr.AccInit.acc_have[but_number] == 2)
                {
                    spr_have0.enabled = true;
                    spr_have1.enabled = true;
                    spr_have2.enabled = true;
                    spr_have3.enabled = false;

                }
                if (acc_init_scr.AccInit.acc_have[but_number] == 3)
                {
                    spr_have0.enabled = true;
                    spr_have1.enabled = true;
                    spr_have2.enabled = true;
                    spr_have3.enabled = true;

                }




                // The equipped count uses the same mapping; for example, acc_equip_count 2 lights
                // spr_equip0 to spr_equip2.
                if (acc_init_scr.AccInit.acc_equip_count[but_number] == 1)
                {
                    spr_equip0.enabled = true;
                    spr_equip1.enabled = true;
                    spr_equip2.enabled = false;
                    spr_equip3.enabled = false;

                }
                if (acc_init_scr.AccInit.acc_equip_count[but_number] == 2)
                {
                    spr_equip0.enabled = true;
                    spr_equip1.enabled = true;
                    spr_equip2.enabled = true;
                    spr_equip3.enabled = false;

                }
                if (acc_init_scr.AccInit.acc_equip_count[but_number] == 3)
                {
                    spr_equip0.enabled = true;
                    spr_equip1.enabled = true;
                    spr_equip2.enabled = true;
                    spr_equip3.enabled = true;

                }



                item_icon.sprite = acc_init_scr.AccInit.acc_spr[but_number];
                item_name.text = "" + acc_init_scr.AccInit.acc_name[but_number];
                item_opisanie.text = "" + acc_init_scr.AccInit.acc_opisanie[but_number];
                // Owned zero-price items still hide their price.
                item_price.text = "????";
            }
        }
        else
        {
            not_sale.SetActive(false);
            // Example: with 120 gold, price 300 and none owned, not_mon shows. With one owned it
            // stays hidden whatever the gold.
            if (Player_Stat.PlayerStat.Stat_Gold < acc_init_scr.AccInit.acc_price[but_number] && acc_init_scr.AccInit.acc_have[but_number] == 0)
            {
                not_mon.SetActive(true);
            }
            else
            {
                not_mon.SetActive(false);
            }
            spr_have0.enabled = false;
            spr_have1.enabled = false;
            spr_have2.enabled = false;
            spr_have3.enabled = false;

            spr_equip0.enabled = false;
            spr_equip1.enabled = false;
            spr_equip2.enabled = false;
            spr_equip3.enabled = false;

            item_opisanie.enabled = true;

            buy_b.SetActive(false);
            buy_b_false.SetActive(false);
            equip_b.SetActive(false);
            equip_b_false.SetActive(false);


            // Same pip mapping as in the owned zero-price branch.
            if (acc_init_scr.AccInit.acc_have[but_number] == 1)
            {
                spr_have0.enabled = true;
                spr_have1.enabled = true;
                spr_have2.enabled = false;
                spr_have3.enabled = false;

            }
            if (acc_init_scr.AccInit.acc_have[but_number] == 2)
            {
                spr_have0.enabled = true;
                spr_have1.enabled = true;
                spr_have2.enabled = true;
                spr_have3.enabled = false;

            }
            if (acc_init_scr.AccInit.acc_have[but_number] == 3)
            {
                spr_have0.enabled = true;
                spr_have1.enabled = true;
                spr_have2.enabled = true;
                spr_have3.enabled = true;

            }




            if (acc_init_scr.AccInit.acc_equip_count[but_number] == 1)
            {
                spr_equip0.enabled = true;
                spr_equip1.enabled = true;
                spr_equip2.enabled = false;
                spr_equip3.enabled = false;

            }
            if (acc_init_scr.AccInit.acc_equip_count[but_number] == 2)
            {
                spr_equip0.enabled = true;
                spr_equip1.enabled = true;
                spr_equip2.enabled = true;
                spr_equip3.enabled = false;

            }
            if (acc_init_scr.AccInit.acc_equip_count[but_number] == 3)
            {
                spr_equip0.enabled = true;
                spr_equip1.enabled = true;
                spr_equip2.enabled = true;
                spr_equip3.enabled = true;

            }



            item_icon.sprite = acc_init_scr.AccInit.acc_spr[but_number];
            item_name.text = "" + acc_init_scr.AccInit.acc_name[but_number];
            item_opisanie.text = "" + acc_init_scr.AccInit.acc_opisanie[but_number];
            item_price.text = "" + acc_init_scr.AccInit.acc_price[but_number];
        }
    }


    /// <summary>
    /// Destroys the whole game object, not just this component.
    /// </summary>
    public void DESTROY()
    {
        Destroy(gameObject);

    }


    /// <summary>
    /// Refreshes every entry first because Update_Info hides all action buttons. Setting this
    /// entry's buttons before the loop would see them cleared again when the loop reached this
    /// entry.
    /// </summary>
    public void PRESS_BUTTON()
    {
        foreach (acc_but_scr but_t in acc_button)
        {
            but_t.Update_Info();
            but_t.item_opisanie.enabled = true;

        }
        // Buy is offered only when the price is nonzero, gold covers it and fewer than three are
        // owned. Example: with 500 gold, price 300 and 2 owned, buy_b shows. With 3 owned or 200
        // gold, buy_b_false shows instead.
        if (Player_Stat.PlayerStat.Stat_Gold >= acc_init_scr.AccInit.acc_price[but_number]
            && acc_init_scr.AccInit.acc_have[but_number] < 3 
            && acc_init_scr.AccInit.acc_price[but_number] != 0)
        {
            buy_b.SetActive(true);
            buy_b_false.SetActive(false);
        }
        else
        {
            buy_b.SetActive(false);
            buy_b_false.SetActive(true);
        }
        // Equip is offered when some owned copy is not yet equipped and the selected slot
        // (acc_change_button) of the current set (equip_set_number) does not already hold this
        // index. Example: with 2 owned, 1 equipped and the slot holding another index, equip_b
        // shows.
        if (acc_init_scr.AccInit.acc_equip_count[but_number] < acc_init_scr.AccInit.acc_have[but_number] && Player_Stat.PlayerStat.set_acc_equip[Player_Stat.PlayerStat.equip_set_number][acc_init_scr.AccInit.acc_change_button] != but_number)
        {
            equip_b.SetActive(true);
            equip_b_false.SetActive(false);
        }
        else       
        {
            equip_b.SetActive(false);
            equip_b_false.SetActive(true);
        }
        // Hidden only on the pressed entry; the loop above re-enabled it on all of them.
        item_opisanie.enabled = false;

        // Equip slot displays and AccInit are redrawn after the entries so they reflect the same
        // state.
        foreach (acc_equip_b slot in acc_equip_b.acc_eq_b)
        {
            slot.Update_Info();
           
        }
        acc_init_scr.AccInit.Update_Info();
    }
    /// <summary>
    /// Records this index in AccInit.button_number and fills and opens Buy_Canvas, showing the
    /// price as the number followed by G. It then clears this entry's action buttons and redraws
    /// every entry and AccInit. No gold or owned count changes here.
    /// </summary>
    public void BUY_BUTTON()
    {
        acc_init_scr.AccInit.button_number = but_number;
        item_opisanie.enabled = true;
        Buy_Canvas.SetActive(true);
        Buy_icon.sprite = acc_init_scr.AccInit.acc_spr[but_number];
        buy_name.text = "" + acc_init_scr.AccInit.acc_name[but_number];
        buy_price.text = "" + acc_init_scr.AccInit.acc_price[but_number] + "G";
        buy_b.SetActive(false);
        buy_b_false.SetActive(false);
        equip_b.SetActive(false);
        equip_b_false.SetActive(false);
        foreach (acc_but_scr but_t in acc_button)
        {
            but_t.Update_Info();

        }
        acc_init_scr.AccInit.Update_Info();
    }




    /// <summary>
    /// Writes this index into the current set's selected slot before any refresh. AccInit, every
    /// entry and every acc_equip_b slot therefore redraw from the new assignment before
    /// CHANGE_ALL_STATUS runs and Acc_Menu is hidden.
    /// </summary>
    public void EQUIP_BUTTON()
    {
        Player_Stat.PlayerStat.set_acc_equip[Player_Stat.PlayerStat.equip_set_number][acc_init_scr.AccInit.acc_change_button] = but_number;
        item_opisanie.enabled = true;
        buy_b.SetActive(false);
        buy_b_false.SetActive(false);
        equip_b.SetActive(false);
        equip_b_false.SetActive(false);
        acc_init_scr.AccInit.Update_Info();
        foreach (acc_but_scr but_t in acc_button)
        {
            but_t.Update_Info();

        }
        foreach ( acc_equip_b slot in acc_equip_b.acc_eq_b)
        {
            slot.Update_Info();

        }
        Player_Stat.PlayerStat.CHANGE_ALL_STATUS();
        acc_init_scr.AccInit.Acc_Menu.SetActive(false);
    }







}
