// Stand-in for the Unity engine: the immediate-mode GUI, textures and the screen-space GUI elements.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class GUIStyle { }

    // OnGUI runs once for a click, then once more to draw; drawn holds the names of what the last frame drew.
    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static List<string> drawn = new List<string>();
        internal static Vector2? click;

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            DrawTexture(position, image);
            Vector2 a = matrix.Map(position.x, position.y), b = matrix.Map(position.x + position.width, position.y + position.height);
            return click is Vector2 c && new Rect(a.x, a.y, b.x - a.x, b.y - a.y).Contains(c);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            if (click == null) drawn.Add(image.name);
        }
    }

    public class GUIText : Component
    {
        public string text;
        public Vector2 pixelOffset;
    }

    public class GUITexture : Component
    {
        public Rect pixelInset;
        // The rect on the screen: the position in screen fractions plus the inset.
        public Rect screenRect => new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        public bool HitTest(Vector3 screenPosition) => screenRect.Contains(screenPosition);
    }
}
