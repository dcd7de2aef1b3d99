using UnityEngine;

/// <summary>
/// The armour table: every per-item array lines up by index. Armour 0 is the starter, equipped
/// from the start.
/// </summary>
public class armor_init_scr : MonoBehaviour
{
    public static armor_init_scr ArmInit;

    public string[] Names;
    public int[] dp;
    public int[] drp;
    public int[] price;
    public int[] weapon_forge;
    public int[] status;//status: 0 locked, 1 owned, 2 equipped
    public Sprite[] item_spr;
    public int[] forge_price;

    public int button_number;
    public GameObject Buy_Canvas;
    public GameObject Up_Canvas;

    public armor_init_scr()
    {
        ArmInit = this;
    }

    public void StartScript()
    {
        Names = new string[10] {"Cloth Tunic", "Leather Armor", "Chain Mail", "Scale Armor", "Plate Armor",
            "Mithril Mail", "Guardian Plate", "Shadow Cloak", "Dragon Scale", "Star Aegis"};
        dp = new int[10] {5, 20, 60, 175, 450, 1250, 3500, 10000, 30000, 75000};
        // DRP is the percent of the summed defence that holds; every value is above 0, since the
        // battle divides by the summed DP.
        drp = new int[10] {100, 105, 110, 115, 120, 130, 140, 150, 165, 180};
        // A price of 0 means the armour is never sold; it comes only from drops and chests.
        price = new int[10] {0, 500, 5000, 30000, 150000, 600000, 2000000, 0, 0, 0};
        weapon_forge = new int[10];
        status = new int[10] {2, 0, 0, 0, 0, 0, 0, 0, 0, 0};
        // Shards for each of the 10 forge steps, indexed by the current forge level.
        forge_price = new int[10] {1, 2, 4, 7, 11, 16, 22, 30, 40, 55};

        item_spr = new Sprite[10];
        for (int item = 0; item < item_spr.Length; item++)
        {
            item_spr[item] = Resources.Load <Sprite> ("ArmSprite/a" + (item + 1));
        }
    }

    /// <summary>
    /// Closes the buy dialog that arm_but_scr opened for button_number. Gold is taken without a
    /// check here.
    /// </summary>
    public void BUY_YES()
    {
        status[button_number] = 1;
        Player_Stat.PlayerStat.Stat_Gold -= price[button_number];
        Buy_Canvas.SetActive(false);
        Player_Stat.PlayerStat.CHANGE_ALL_STATUS();
    }

    /// <summary>
    /// One forge step for button_number, paid in shards at the price of the level it leaves.
    /// </summary>
    public void UPGRADE_YES()
    {
        Player_Stat.PlayerStat.Stat_Shard -= forge_price[weapon_forge[button_number]];
        weapon_forge[button_number] += 1;
        Up_Canvas.SetActive(false);
        Player_Stat.PlayerStat.CHANGE_ALL_STATUS();
    }
}
