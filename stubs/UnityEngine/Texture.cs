// Stand-in for Unity's textures and UI geometry: Texture2D with real pixels (bilinear sampling,
// ReadPixels from a blank screen, PNG encoding), Sprite, RectTransform, RectTransformUtility,
// CanvasGroup and ICanvasRaycastFilter.
using System;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public readonly int width, height;
        public bool isReadable = true;
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
        public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];

        public Color32[] GetPixels32() =>
            isReadable ? pixels.Select(p => (Color32)p).ToArray() : throw new UnityException("Texture '" + name + "' is not readable.");

        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)MathF.Floor(x), y0 = (int)MathF.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color Mix(Color a, Color b, float t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
            return Mix(Mix(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx), Mix(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx), fy);
        }

        /// <summary>
        /// Nothing is rendered here, so the screen read is black.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, Color.black);
        }

        /// <summary>
        /// Empty in this stub, since pixels are read straight from the array; Unity's Apply uploads
        /// changes to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            var data = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32 c = GetPixel(x, height - 1 - y);
                    Array.Copy(new[] { c.r, c.g, c.b, c.a }, 0, data, (y * width + x) * 4, 4);
                }
            using var png = new MemoryStream();
            new ImageWriter().WritePng(data, width, height, ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        /// <summary>
        /// The pivot argument is dropped in this stub; a Unity sprite keeps it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    /// <summary>
    /// Its rect is relative to its pivot, which sits at its transform's position in screen pixels.
    /// </summary>
    public class RectTransform : Component
    {
        public Rect rect;
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// Ignores cam and always returns true, unlike Unity, which projects through the camera.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.transform.position;
            return true;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
