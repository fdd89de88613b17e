// Part of the stand-in for the Unity engine: art assets, blank placeholders with no pixels.

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }

        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public void Apply() { }

        /// <summary>No pixels are kept: gives the PNG file signature only.</summary>
        public byte[] EncodeToPNG() { return new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }; }

        /// <summary>Accepts any bytes; the size is kept.</summary>
        public bool LoadImage(byte[] data) { return true; }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
    }

    public class Sprite : Object
    {
    }

    public class AnimationCurve
    {
    }
}
