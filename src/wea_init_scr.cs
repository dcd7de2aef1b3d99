using UnityEngine;

/// <summary>
/// The weapon table: every per-item array lines up by index. Weapon 0 is the starter, equipped
/// from the start.
/// </summary>
public class wea_init_scr : MonoBehaviour
{
    public static wea_init_scr WeaInit;

    public string[] weapon_name;
    public int[] weapon_ap;
    public int[] weapon_arp;
    public int[] weapon_price;
    public int[] weapon_forge;
    public int[] weapon_status;//status: 0 locked, 1 owned, 2 equipped
    public Sprite[] item_spr;
    public int[] forge_price;

    public int button_number;
    public GameObject Buy_Canvas;
    public GameObject Up_Canvas;

    public wea_init_scr()
    {
        WeaInit = this;
    }

    public void StartScript()
    {
        weapon_name = new string[10] {"Wooden Sword", "Iron Sword", "Steel Blade", "Knight Sword", "Flame Saber",
            "Frost Edge", "Thunder Brand", "Shadow Fang", "Dragon Slayer", "Star Blade"};
        weapon_ap = new int[10] {10, 40, 120, 350, 900, 2500, 7000, 20000, 60000, 150000};
        // ARP is the percent of the summed attack that lands; 100 keeps it whole.
        weapon_arp = new int[10] {100, 105, 110, 115, 120, 130, 140, 150, 165, 180};
        // A price of 0 means the weapon is never sold; it comes only from drops and chests.
        weapon_price = new int[10] {0, 500, 5000, 30000, 150000, 600000, 2000000, 0, 0, 0};
        weapon_forge = new int[10];
        weapon_status = new int[10] {2, 0, 0, 0, 0, 0, 0, 0, 0, 0};
        // Shards for each of the 10 forge steps, indexed by the current forge level.
        forge_price = new int[10] {1, 2, 4, 7, 11, 16, 22, 30, 40, 55};

        item_spr = new Sprite[10];
        for (int item = 0; item < item_spr.Length; item++)
        {
            item_spr[item] = Resources.Load <Sprite> ("WeaSprite/w" + (item + 1));
        }
    }

    /// <summary>
    /// Closes the buy dialog that wea_but_scr opened for button_number. Gold is taken without a
    /// check here.
    /// </summary>
    public void BUY_YES()
    {
        weapon_status[button_number] = 1;
        Player_Stat.PlayerStat.Stat_Gold -= weapon_price[button_number];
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
