/*
 * Stops the character while the pointer is over this element and gives back char_speed when it
 * leaves. Map objects instead restart a stopped character.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class player_holder : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

    public static bool SettingsButtonOver;
    public bool map_obj;

    public void OnPointerEnter(PointerEventData eventData)
    {        
        if (map_obj == true)
        {
            if (char_controll.char_control.speed == 0) 
                char_controll.char_control.speed = char_controll.char_control.char_speed;
        }
        else
        {
            char_controll.char_control.speed = 0;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Exit gives back full speed for map objects and other elements alike.
        char_controll.char_control.speed = char_controll.char_control.char_speed;
    }
}
