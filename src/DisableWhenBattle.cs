using System.Collections.Generic;
using UnityEngine;

public class DisableWhenBattle : MonoBehaviour
{
    /// <summary>
    /// The static list keeps its contents between scene loads; each object leaves it when it is
    /// destroyed.
    /// </summary>
    private static List<GameObject> objects2disable = new List<GameObject>();
    void Start()
    {
        objects2disable.Add(this.gameObject);
    }

    void OnDestroy()
    {
        objects2disable.Remove(this.gameObject);
    }

    /// <summary>
    /// Pass false when a battle starts and true when it ends.
    /// </summary>
    public static void ChangeEnebles(bool isEnable)
    {
        foreach (GameObject obj in objects2disable)
        {
            obj.SetActive(isEnable);
        }
    }
}
