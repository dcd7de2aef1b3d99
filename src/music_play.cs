/*
 * Holds the shared music source and clips, reachable through the static MusicInit.
 */
using UnityEngine;

public class music_play : MonoBehaviour {

    public static music_play MusicInit;
    public AudioClip [] Music_clip;
    public int Music_number;
    public AudioSource Music_source;
    

	public music_play()
    {
        MusicInit = this;
    }
}
