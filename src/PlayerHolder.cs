/*
 * Sets a static flag to true when the pointer enters this object and false when it leaves, so any
 * script can read it.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class PlayerHolder : MonoBehaviour, IPointerEnterHandler ,IPointerExitHandler
{
    public static bool SettingsButtonOver;
    private void Start()
    {


    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        SettingsButtonOver = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        SettingsButtonOver = false;
    }
}
