using UnityEngine;

/// <summary>
/// The artifacts: each owned artifact gives one bonus, its value times its upgrade level.
/// </summary>
public class art_init_scr : MonoBehaviour
{
    public static art_init_scr ArtInit;

    public string[] art_name;
    public Sprite[] art_sprite;
    public int[] art_status;//status: 0 missing, 1 owned
    public int[] art_upgrade;
    public int[] art_ability;
    public float[] art_stat;

    //bonuses of the owned artifacts
    public float art_atk;//percent
    public float art_def;//percent
    public float art_crit;
    public float art_doublehit;
    public float speed_pot;//percent
    public float art_drop;//percent
    public float art_gold;//percent
    public float art_exp;//percent
    public float hp_pot;//percent of max HP the heal potion gives
    public float regen_pot;//percent of max HP restored each turn

    public art_init_scr()
    {
        ArtInit = this;
    }

    public void Start_Script()
    {
        art_name = new string[10] {"War Banner", "Stone Shield", "Eagle Eye", "Twin Fang", "Wind Boots",
            "Lucky Clover", "Golden Idol", "Sage Tome", "Healing Flask", "Troll Heart"};
        //art_ability: (Atk) 0 -- (Def) 1 -- (Crit) 2 -- (Double) 3 -- (Speed) 4 -- (Drop) 5 -- (Gold) 6 -- (Exp) 7 -- (Heal potion) 8 -- (Regen) 9
        art_ability = new int[10] {0, 1, 2, 3, 4, 5, 6, 7, 8, 9};
        art_stat = new float[10] {10, 10, 5, 5, 20, 20, 20, 20, 30, 5};
        art_status = new int[10];
        art_upgrade = new int[10];

        art_sprite = new Sprite[10];
        for (int item = 0; item < art_sprite.Length; item++)
        {
            art_sprite[item] = Resources.Load <Sprite> ("ArtSprite/art" + (item + 1));
        }
    }

    // The pickups mark an artifact owned without a call, so the bonuses are rebuilt every frame.
    void Update()
    {
        Update_Info();
    }

    /// <summary>
    /// Rebuilds every bonus from scratch out of the owned artifacts.
    /// </summary>
    public void Update_Info()
    {
        float[] summ = new float[10];
        for (int item = 0; item < art_status.Length; item++)
        {
            if (art_status[item] == 1)
            {
                summ[art_ability[item]] += art_stat[item] * art_upgrade[item];
            }
        }
        art_atk = summ[0];
        art_def = summ[1];
        art_crit = summ[2];
        art_doublehit = summ[3];
        speed_pot = summ[4];
        art_drop = summ[5];
        art_gold = summ[6];
        art_exp = summ[7];
        hp_pot = summ[8];
        regen_pot = summ[9];
    }
}
