// Stand-in for the Unity engine: renderers, text, animators, sound and colliders. They hold the
// state the scripts set; nothing is drawn or heard.
namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class MeshRenderer : Behaviour
    {
        public Material material;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    /// <summary>Keeps the state last played.</summary>
    public class Animator : Behaviour
    {
        public string state = "";
        public float normalizedTime;

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            this.normalizedTime = normalizedTime;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Pause() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }
}
