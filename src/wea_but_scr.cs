using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


/// <summary>
/// One weapon entry in the list, as arm_but_scr is for armour. Its but_number indexes every
/// per-item array in wea_init_scr.
/// </summary>
public class wea_but_scr : MonoBehaviour
{
    public static List <wea_but_scr> wea_button = new List <wea_but_scr> (100);
    public int but_number;
    public Image item_icon;
    public Image spr_have;
    public Image spr_have2;
    public Image spr_equip;
    public Image spr_equip2;
    public Text text_e;
    public GameObject not_mon;
    public GameObject not_sale;
    public Text item_name;
    public Text item_stat;
    public Text item_pow;
    public Text item_price;
    public Sprite lock_spr;
    //Buy...//

    public GameObject Buy_Canvas;

    public Image Buy_icon;
    public Text buy_name;
    public Text buy_price;

    //Up...//
    public GameObject Up_Canvas;
    public Image up_icon;
    public Text up_name;
    public Text up_price;
    public Image Up_b;
    public GameObject Up_price_canv;
    public Text up_price_but;

    void Start ()
    {
        wea_button.Add (this);
        Update_Info();
    }

    void OnDestroy ()
    {
        wea_button.Remove (this);
    }

    /// <summary>
    /// A price of 0 means the weapon is never sold: it shows "????" until owned. Status 0 is
    /// locked, 1 owned and 2 equipped.
    /// </summary>
    public void Update_Info ()
    {
        int status = wea_init_scr.WeaInit.weapon_status[but_number];
        int forge = wea_init_scr.WeaInit.weapon_forge[but_number];

        if (wea_init_scr.WeaInit.weapon_price[but_number] == 0 && status == 0)
        {
            item_icon.sprite = lock_spr;
            item_price.text = "????";
            item_name.text = "????";
            item_stat.text = "????";
            item_pow.text = "????";

            not_sale.SetActive(true);
            not_mon.SetActive(false);
            ShowStatus(status);
            Up_b.enabled = false;
            Up_price_canv.SetActive(false);
            return;
        }

        not_sale.SetActive(false);
        // The "no money" overlay is shown only for a weapon that is not yet owned and costs more
        // gold than the player has.
        not_mon.SetActive(Player_Stat.PlayerStat.Stat_Gold < wea_init_scr.WeaInit.weapon_price[but_number] && status == 0);
        UpdateStats(forge);
        ShowStatus(status);
        if (status == 0)
        {
            Up_b.enabled = false;
            Up_price_canv.SetActive(false);
        }
        else
        {
            item_price.enabled = false;
            if (status == 1) Up_price_canv.SetActive(true);
            UpdatePrice(forge);
        }
    }

    void ShowStatus (int status)
    {
        spr_have.enabled = status == 1;
        spr_have2.enabled = status == 1;
        spr_equip.enabled = status == 2;
        spr_equip2.enabled = status == 2;
        text_e.enabled = status == 2;
    }

    void UpdateStats (int forge)
    {
        int ap = wea_init_scr.WeaInit.weapon_ap[but_number];
        item_icon.sprite = wea_init_scr.WeaInit.item_spr [but_number];
        item_name.text = forge > 0 ? wea_init_scr.WeaInit.weapon_name[but_number] + " +" + forge : wea_init_scr.WeaInit.weapon_name[but_number];
        item_price.text = "" + wea_init_scr.WeaInit.weapon_price [but_number] + "G";
        // Each forge level adds 10% of the base AP, and arp rises by 5 points.
        item_stat.text = ((int)(ap + ap * forge / 10.0f)).ToString();
        item_pow.text = wea_init_scr.WeaInit.weapon_arp[but_number] + 5 * forge + "%";

        // Only the equipped entry writes into the summary texts for the equipped weapon.
        if (Player_Stat.PlayerStat.set_wea_equip[Player_Stat.PlayerStat.equip_set_number] == but_number)
        {
            Player_Stat.PlayerStat.Equip_Wea_Ap.text = item_stat.text;
            Player_Stat.PlayerStat.Equip_Wea_Name.text = item_name.text;
            Player_Stat.PlayerStat.Equip_Wea_Arp.text = item_pow.text;
        }
    }

    void UpdatePrice (int forge)
    {
        // Forge is capped at 10; forge_price is indexed by the current level.
        up_price_but.text = forge < 10 ? wea_init_scr.WeaInit.forge_price[forge].ToString() : "---";
        Up_b.enabled = forge < 10 && !(Player_Stat.PlayerStat.Stat_Shard < wea_init_scr.WeaInit.forge_price[forge]);
    }

    /// <summary>
    /// Opens the buy dialog for a weapon on sale that the player can pay for, or equips an owned
    /// one into the current set.
    /// </summary>
    public void PRESS_BUTTON()
    {
        if (Player_Stat.PlayerStat.Stat_Gold >= wea_init_scr.WeaInit.weapon_price[but_number] && wea_init_scr.WeaInit.weapon_status[but_number] == 0 && wea_init_scr.WeaInit.weapon_price [but_number] != 0)
        {
            Buy_Canvas.SetActive(true);
            wea_init_scr.WeaInit.button_number = but_number;

            Buy_icon.sprite = wea_init_scr.WeaInit.item_spr[but_number];
            buy_name.text = "" + wea_init_scr.WeaInit.weapon_name[but_number];
            buy_price.text = "" + wea_init_scr.WeaInit.weapon_price[but_number] + "G";
        } else if (wea_init_scr.WeaInit.weapon_status[but_number] == 1)
        {
            // Every other equipped weapon falls back to owned, so at most one is equipped.
            for (int item = 0; item < wea_init_scr.WeaInit.weapon_ap.Length; item ++)
            {
                if (wea_init_scr.WeaInit.weapon_status [item] == 2)
                {
                    wea_init_scr.WeaInit.weapon_status [item] = 1;
                }
            }

            wea_init_scr.WeaInit.weapon_status[but_number] = 2;
            Player_Stat.PlayerStat.set_wea_equip[Player_Stat.PlayerStat.equip_set_number] = but_number;
            Player_Stat.PlayerStat.CHANGE_ALL_STATUS();
        }
    }

    public void PRESS_UPGRADE ()
    {
        Up_Canvas.SetActive(true);
        wea_init_scr.WeaInit.button_number = but_number;
        up_icon.sprite = wea_init_scr.WeaInit.item_spr[but_number];
        up_name.text = "" + wea_init_scr.WeaInit.weapon_name[but_number] + " +" + wea_init_scr.WeaInit.weapon_forge[but_number] + " ->\n<color=#96ACFFFF>" + wea_init_scr.WeaInit.weapon_name[but_number]
            + " +" + (wea_init_scr.WeaInit.weapon_forge[but_number] + 1) + "</color>";
        up_price.text = "" + wea_init_scr.WeaInit.forge_price[wea_init_scr.WeaInit.weapon_forge[but_number]];
    }
}
