/*
 * When an object tagged Player enters the trigger, switches the shared music source to clip
 * Music_number, unless that number is already recorded as playing.
 */
using UnityEngine;

public class music_change : MonoBehaviour {

    public AudioSource Music_source;
    public int Music_number;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && Player_Stat.PlayerStat.Music_number != Music_number)
        {
            Player_Stat.PlayerStat.Music_number = Music_number;

            music_play.MusicInit.Music_source.clip = music_play.MusicInit.Music_clip[Music_number];
            music_play.MusicInit.Music_source.Play();
        }
    }
}
