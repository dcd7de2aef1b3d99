using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the stat points menu; but_number is the stat it raises, in Menu_stat.Stat_Name
/// order.
/// </summary>
public class stat_button : MonoBehaviour {

    public static List<stat_button> stat_but = new List<stat_button>(100);
    public int but_number;
    public Text Stat_Name_text;
    public Text Stat_Value_text;
    public Text Stat_Info_text;

    void Start()
    {
        stat_but.Add(this);
        Update_Info();
    }

    void OnDestroy()
    {
        stat_but.Remove(this);
    }

    /// <summary>
    /// Shows the stat's name, its current value with the pending change, and its description.
    /// </summary>
    public void Update_Info()
    {
        Stat_Name_text.text = Menu_stat.Menustat.Stat_Name[but_number];
        Stat_Value_text.text = "" + Menu_stat.Menustat.stat_stats[but_number] + " <color=#94F6FFFF>+" + Menu_stat.Menustat.stat_change[but_number] + "</color>";
        Stat_Info_text.text = Menu_stat.Menustat.Stat_Info[but_number];
    }

    /// <summary>
    /// Puts one free point into this stat as a pending change; with no point left it changes
    /// nothing.
    /// </summary>
    public void PLUS_BUTTON()
    {
        if (Menu_stat.Menustat.Stat_Points - Menu_stat.Menustat.Stat_Points_change > 0)
        {
            Menu_stat.Menustat.Stat_Points_change += 1;
            Menu_stat.Menustat.stat_change[but_number] += Menu_stat.Menustat.stat_up[but_number];
            Menu_stat.Menustat.StatPoints_text.text = "" + (Menu_stat.Menustat.Stat_Points - Menu_stat.Menustat.Stat_Points_change);
            foreach (stat_button but in stat_but)
            {
                but.Update_Info();
            }
        }
    }
}
