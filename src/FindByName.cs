using UnityEngine;

public class FindByName : MonoBehaviour {

    /// <summary>
    /// The component T of the active object of that name, or null when there is none.
    /// </summary>
    public static T Get<T>(string name) where T : Component
    {
        GameObject obj = GameObject.Find(name);
        if (obj == null) return null;
        return obj.GetComponent<T>();
    }
}
