using System.Collections.Generic;
using UnityEngine;

public class Teleport : MonoBehaviour {

    public static List<Teleport> Teleports = new List<Teleport>(100);

    void Start()
    {
        Teleports.Add(this);
    }

    void OnDestroy()
    {
        Teleports.Remove(this);
    }

    /// <summary>
    /// The same rule as Zone_Coll.Boss_On_Off: shown within 10 units of the player, hidden farther
    /// away.
    /// </summary>
    public void Teleport_On_Off()
    {
        if (Vector3.Distance(Player_Stat.PlayerStat.Player_obj.transform.position, transform.position) > 10)
            gameObject.SetActive(false);
        else
            gameObject.SetActive(true);
    }
}
