/*
 * Runs the stat allocation menu. Spending a point changes the pending amounts in stat_change,
 * indexed HP, AP, DP, AGI, LUC. OK_POINT adds those amounts to Player_Stat and subtracts
 * Stat_Points_change from the player's points. RESET_STAT_POINT drops the pending amounts and
 * leaves the player unchanged. Both end through CHANGE_MENU_STAT, which re-reads the points,
 * recomputes the player and redraws every stat_button. Awake reads Player_Stat.PlayerStat, so that
 * object must already be assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class Menu_stat : MonoBehaviour {

    /// <summary>
    /// Static handle assigned in the constructor, so other scripts can reach this menu without a
    /// lookup.
    /// </summary>
    public static Menu_stat Menustat;
    public Transform button_container;  
    
    /// <summary>
    /// The Change_* fields hold copies of stat_change only while OK_POINT applies them, and they
    /// are set back to zero afterwards.
    /// </summary>
    public int Change_Agi;
    public int Change_Ap;
    public int Change_Dp;
    public int Change_Hp;
    public int Change_Luc;   

    /// <summary>
    /// Summed stat totals in HP, AP, DP, AGI, LUC order, taken again after each confirm.
    /// </summary>
    public int [] main_summ_stats;
    public GameObject Stat_Button;    

    /// <summary>
    /// Pending amounts per stat, in the same order. Replacing it with a new array resets every
    /// entry to zero.
    /// </summary>
    public int [] stat_change;

    public string [] Stat_Info;
    public string [] Stat_Name;

    /// <summary>
    /// Copy of the player's available points, re-read on every refresh.
    /// </summary>
    public int Stat_Points;
    /// <summary>
    /// Points spent but not yet confirmed. OK_POINT subtracts this from the player's Stat_point.
    /// </summary>
    public int Stat_Points_change;
    public int [] stat_stats;
    public int [] stat_up;
    public Text StatPoints_text;
       


    public Menu_stat()
    {
        Menustat = this;
    }

    /// <summary>
    /// Resyncs the point count and its label from the player, recomputes the player's status, then
    /// lets each button redraw.
    /// </summary>
    public void CHANGE_MENU_STAT()
    {        

        Stat_Points = Player_Stat.PlayerStat.Stat_point;
        Stat_Points_change = 0;

        StatPoints_text.text = "" + Player_Stat.PlayerStat.Stat_point;

        Player_Stat.PlayerStat.CHANGE_ALL_STATUS();

        foreach (stat_button but in stat_button.stat_but)
        {
            but.Update_Info();
        }
    }

    /// <summary>
    /// For example, if stat_change is {2,0,0,1,0} and Stat_Points_change is 3, then Stat_Hp rises
    /// by 2, Stat_Agi rises by 1 and Stat_point drops by 3.
    /// </summary>
    public void OK_POINT()        //Добавляет статы плееру сообразно с Change.
    {       

        Change_Hp = stat_change[0];
        Change_Ap = stat_change[1];
        Change_Dp = stat_change[2];
        Change_Agi = stat_change[3];
        Change_Luc = stat_change[4];

        Player_Stat.PlayerStat.Stat_point -= Stat_Points_change;
        
        Player_Stat.PlayerStat.Stat_Hp += Change_Hp;
        Player_Stat.PlayerStat.Stat_Ap += Change_Ap;
        Player_Stat.PlayerStat.Stat_Dp += Change_Dp;
        Player_Stat.PlayerStat.Stat_Agi += Change_Agi;
        Player_Stat.PlayerStat.Stat_Luc += Change_Luc;

        // Recomputed before the snapshot below, so main_summ_stats holds the totals after the
        // change.
        Player_Stat.PlayerStat.CHANGE_ALL_STATUS();        

        stat_stats = new int[] { Player_Stat.PlayerStat.Stat_Hp,
                                 Player_Stat.PlayerStat.Stat_Ap,
                                 Player_Stat.PlayerStat.Stat_Dp,
                                 Player_Stat.PlayerStat.Stat_Agi,
                                 Player_Stat.PlayerStat.Stat_Luc
                               };

        main_summ_stats = new int[]{ Player_Stat.PlayerStat.Sum_Stat_Hp,
                                                   Player_Stat.PlayerStat.Sum_Stat_Ap,
                                                   Player_Stat.PlayerStat.Sum_Stat_Dp,
                                                   Player_Stat.PlayerStat.Sum_Stat_Agi,
                                                   Player_Stat.PlayerStat.Sum_Stat_Luc
                                     };

        // Clearing the pending amounts here stops a second confirm from adding the same amounts
        // again.
        stat_change = new int[5];

        foreach (stat_button but in stat_button.stat_but)
        {
            but.Update_Info();
        }

        CHANGE_MENU_STAT();

        Change_Hp = 0;
        Change_Ap = 0;
        Change_Dp = 0;
        Change_Agi = 0;
        Change_Luc = 0;
    }

    /// <summary>
    /// Throws away unconfirmed spending. Nothing on the player is changed, so the points come back
    /// from Stat_point.
    /// </summary>
    public void RESET_STAT_POINT()
    {        
        Stat_Points = Player_Stat.PlayerStat.Stat_point;
        Stat_Points_change = 0;
    
        stat_change = new int[5];
        
        CHANGE_MENU_STAT();

        Change_Hp = 0;
        Change_Ap = 0;
        Change_Dp = 0;
        Change_Agi = 0;
        Change_Luc = 0;

        foreach (stat_button but in stat_button.stat_but)
        {
            but.Update_Info();
        }
    }

    /// <summary>
    /// Builds the snapshots, the tables and the buttons once, before this menu takes any input.
    /// </summary>
    void Awake()
    {
        stat_stats = new int[] { Player_Stat.PlayerStat.Stat_Hp,
                                                   Player_Stat.PlayerStat.Stat_Ap,
                                                   Player_Stat.PlayerStat.Stat_Dp,
                                                   Player_Stat.PlayerStat.Stat_Agi,
                                                   Player_Stat.PlayerStat.Stat_Luc
                                     };
        
        main_summ_stats = new int[]{ Player_Stat.PlayerStat.Sum_Stat_Hp,
                                                   Player_Stat.PlayerStat.Sum_Stat_Ap,
                                                   Player_Stat.PlayerStat.Sum_Stat_Dp,
                                                   Player_Stat.PlayerStat.Sum_Stat_Agi,
                                                   Player_Stat.PlayerStat.Sum_Stat_Luc
                                     };

        stat_change = new int[5];

        stat_up = new int[] { 5, 3, 3, 1, 1 }; //Сколько добавляется за одно очко в характеристику.
        Stat_Name = new string[]{ "HP", 
                                             "AP",
                                             "DP",
                                             "AGI",
                                             "LUC"
                                           };

        Stat_Info = new string[]{ "Increase Health Point",
                                             "Increase Attack Point",
                                             "Increase Defence Point",
                                             "Combo attack and Critical rate depend on AGI",
                                             "Critical rate, gained item and gained money depend on Luc"
                                           };
        Stat_Points_change = 0;
        // Creates four buttons from the prefab, numbered 1 to 4.
        for (int i = 0; i < 4; i ++)
        {
            GameObject obj = Instantiate(Stat_Button);
            // SetParent keeps the world scale, so the prefab's local scale is set again to keep
            // the button's size inside the container.
            obj.transform.SetParent(button_container);
            obj.GetComponent<stat_button>().but_number = i + 1;
            obj.transform.localScale = Stat_Button.transform.localScale;
        }        

        StatPoints_text.text = "" + Player_Stat.PlayerStat.Stat_point;
        Stat_Points = Player_Stat.PlayerStat.Stat_point;

        Change_Hp = 0;
        Change_Ap = 0;
        Change_Dp = 0;
        Change_Agi = 0;
        Change_Luc = 0;            
    }    
}
