/*
 * Drives one entry of the armor shop list, showing the armor at index but_number from
 * armor_init_scr.ArmInit against the player's gold and shards in Player_Stat.PlayerStat.
 * Update_Info picks the layout from the item's price (0 means it is never offered for purchase)
 * and its status (0 not owned, 1 owned, 2 equipped). UpdateStats fills the name and forged values,
 * and UpdatePrice sets the upgrade cost. Pressing the entry opens the purchase dialog or equips
 * the armor, and PRESS_UPGRADE opens the forge dialog; both dialogs record but_number in
 * ArmInit.button_number.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class arm_but_scr : MonoBehaviour
{
    /// <summary>
    /// Each entry adds itself on Start and removes itself on OnDestroy, so PRESS_BUTTON can redraw
    /// every live entry.
    /// </summary>
    public static List <arm_but_scr> arm_button = new List <arm_but_scr> (100);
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
        arm_button.Add (this);
        Update_Info();
	}

    void OnDestroy ()
    {
        arm_button.Remove (this);
    }

    public void Update_Info ()
    {
        float current_dp = armor_init_scr.ArmInit.dp[but_number];
        int forge = armor_init_scr.ArmInit.weapon_forge[but_number];

        // Items priced 0 cannot be bought; while their status is 0 they show only the lock sprite,
        // question marks and the not_sale overlay.
        if (armor_init_scr.ArmInit.price[but_number] == 0)
        {
            switch (armor_init_scr.ArmInit.status [but_number])
            {
                case 0:
                    item_icon.sprite = lock_spr;
                    item_price.text = "????";
                    item_name.text = "????";
                    item_stat.text = "????";
                    item_pow.text = "????";

                    not_sale.SetActive(true);
                    not_mon.SetActive(false);
                    spr_have.enabled = false;
                    spr_equip.enabled = false;
                    text_e.enabled = false;
                    spr_have2.enabled = false;
                    spr_equip2.enabled = false;
                    Up_b.enabled = false;
                    Up_price_canv.SetActive(false);
                    break;

                case 1:
                    spr_have.enabled = true;
                    spr_equip.enabled = false;
                    text_e.enabled = false;

                    spr_have2.enabled = true;
                    spr_equip2.enabled = false;
                    item_price.enabled = false;

                    Up_price_canv.SetActive(true);
                    // Owned items show the forge cost in place of the shop price.
                    UpdatePrice(forge);

                    not_sale.SetActive(false);
                    not_mon.SetActive(false);
                    UpdateStats(current_dp, forge);
                    break;

                case 2:
                    spr_have.enabled = false;
                    spr_equip.enabled = true;
                    text_e.enabled = true;

                    spr_have2.enabled = false;
                    spr_equip2.enabled = true;
                    item_price.enabled = false;

                    not_sale.SetActive(false);
                    not_mon.SetActive(false);
                    UpdatePrice(forge);
                    UpdateStats(current_dp, forge);
                    break;
            }
        } else
        {
            not_sale.SetActive(false);
            // The not-enough-gold overlay appears only for an item not yet owned: with a price of
            // 1500, 1000 gold and status 0, it is shown.
            bool for_not_mon = Player_Stat.PlayerStat.Stat_Gold < armor_init_scr.ArmInit.price [but_number] && armor_init_scr.ArmInit.status [but_number] == 0;
            not_mon.SetActive(for_not_mon);

            // Up_b starts from the gold check, but UpdatePrice overrides it for owned and equipped
            // items, and the default case switches it off.
            Up_b.enabled = !for_not_mon;

            UpdateStats(current_dp, forge);

            switch (armor_init_scr.ArmInit.status [but_number])
            {
                case 1:
                    spr_have.enabled = true;
                    spr_equip.enabled = false;
                    text_e.enabled = false;

                    spr_have2.enabled = true;
                    spr_equip2.enabled = false;
                    item_price.enabled = false;

                    Up_price_canv.SetActive(true);
                    UpdatePrice(forge);
                    break;

                case 2:
                    spr_have.enabled = false;
                    spr_equip.enabled = true;
                    text_e.enabled = true;

                    spr_have2.enabled = false;
                    spr_equip2.enabled = true;
                    item_price.enabled = false;

                    UpdatePrice(forge);
                    break;

                // Status 0, or any other value, hides the owned and equipped marks and the upgrade
                // controls and leaves the shop price visible.
                default:
                    spr_have.enabled = false;
                    spr_equip.enabled = false;
                    text_e.enabled = false;

                    spr_have2.enabled = false;
                    spr_equip2.enabled = false;
                    Up_b.enabled = false;

                    Up_price_canv.SetActive(false);
                    break;
            }
        }
    }

    void UpdateStats (float dp, int forge)
    {
        item_icon.sprite = armor_init_scr.ArmInit.item_spr [but_number];
        item_name.text = forge > 0 ? armor_init_scr.ArmInit.Names[but_number] + " +" + forge.ToString() : armor_init_scr.ArmInit.Names[but_number];
        item_price.text = "" + armor_init_scr.ArmInit.price [but_number] + "G";
        // Each forge level adds 10% of the base DP, truncated to an int: dp 200 at forge 3 gives
        // 200 + 60 = 260.
        item_stat.text = ((int)(dp + dp * forge / 10.0f)).ToString();
        // Each forge level adds 5 points to the listed percentage.
        item_pow.text = armor_init_scr.ArmInit.drp[but_number] + 5 * forge + "%";

        //EQUIP...//

        int equipped_armor = Player_Stat.PlayerStat.set_arm_equip[Player_Stat.PlayerStat.equip_set_number];
        // When this armor is the one equipped in the active set, the player's equipment panel
        // copies the same texts so both displays agree.
        if (equipped_armor == but_number)
        {
            Player_Stat.PlayerStat.Equip_Arm_Dp.text = item_stat.text;
            Player_Stat.PlayerStat.Equip_Arm_Name.text = item_name.text;
            Player_Stat.PlayerStat.Equip_Arm_Drp.text = item_pow.text;
        }
    }

    void UpdatePrice (int forge)
    {
        // Forge level 10 is the cap here: the label becomes --- and the && stops forge_price from
        // being read at that level.
        up_price_but.text = forge < 10 ? armor_init_scr.ArmInit.forge_price[forge].ToString() : "---";
        Up_b.enabled = forge < 10 && !(Player_Stat.PlayerStat.Stat_Shard < armor_init_scr.ArmInit.forge_price[forge]);
    }

    public void PRESS_BUTTON()
    {
        if (Player_Stat.PlayerStat.Stat_Gold >= armor_init_scr.ArmInit.price[but_number] && armor_init_scr.ArmInit.status[but_number] == 0 && armor_init_scr.ArmInit.price [but_number] != 0)
        {
            Buy_Canvas.SetActive(true);
            armor_init_scr.ArmInit.button_number = but_number;

            Buy_icon.sprite = armor_init_scr.ArmInit.item_spr[but_number];
            buy_name.text = "" + armor_init_scr.ArmInit.Names[but_number];
            buy_price.text = "" + armor_init_scr.ArmInit.price[but_number] + "G";
        } else if (armor_init_scr.ArmInit.status[but_number] == 1)
        {
            // Every armor currently marked equipped goes back to owned before this one is set to
            // 2, leaving at most one equipped entry. The status array must be at least as long as
            // dp.
            for (int item = 0; item < armor_init_scr.ArmInit.dp.Length; item ++)
            {
                if (armor_init_scr.ArmInit.status [item] == 2)
                {
                    armor_init_scr.ArmInit.status [item] = 1;
                }
            }

            armor_init_scr.ArmInit.status[but_number] = 2;
            // The choice is also stored for the active equipment set, and UpdateStats compares
            // against it to fill the equipment panel.
            Player_Stat.PlayerStat.set_arm_equip[Player_Stat.PlayerStat.equip_set_number] = but_number;
            foreach (arm_but_scr button in arm_but_scr.arm_button)
            {
                button.Update_Info();
            }

            Player_Stat.PlayerStat.CHANGE_ALL_STATUS();
        }
    }

    public void PRESS_UPGRADE ()
    {
        Up_Canvas.SetActive(true);
        armor_init_scr.ArmInit.button_number = but_number;
        up_icon.sprite = armor_init_scr.ArmInit.item_spr[but_number];
        // The text shows the current level and, in a rich-text colour tag, the next one, as in X
        // +2 -> X +3; the cost shown is forge_price at the current level.
        up_name.text = "" + armor_init_scr.ArmInit.Names[but_number] + " +" + armor_init_scr.ArmInit.weapon_forge[but_number] + " ->\n<color=#96ACFFFF>" + armor_init_scr.ArmInit.Names[but_number]
            + " +" + (armor_init_scr.ArmInit.weapon_forge[but_number] + 1) + "</color>";
        up_price.text = "" + armor_init_scr.ArmInit.forge_price[armor_init_scr.ArmInit.weapon_forge[but_number]];
    }
}
