// Stand-in for the Unity engine: assets. The project's art is missing, so Resources hands out
// blank placeholders.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect rect;
        public Texture2D texture;

        /// <summary>A sprite that takes the part rect of the texture.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class Material : Object { }

    public class AudioClip : Object { }

    public static class Resources
    {
        /// <summary>A blank placeholder of that type, named after its path.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            return new T { name = path };
        }
    }
}
