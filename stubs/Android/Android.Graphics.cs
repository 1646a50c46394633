// Stand-in for Android.Graphics and Android.Graphics.Drawables: plain bitmaps (a bitmap keeps its size and
// its encoded bytes; decoding reads the size from a PNG header, scaling and rotating keep the bytes), colours,
// and the paint/canvas calls of custom views (nothing is drawn).
using System;
using System.IO;

namespace Android.Graphics
{
    public partial struct Color
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public static implicit operator int(Color c) => c.argb;
        public static Color Transparent => new Color(0);
        public static Color Rgb(int red, int green, int blue) => new Color(unchecked((int)0xff000000) | red << 16 | green << 8 | blue);
        public static int GetRedComponent(int color) => color >> 16 & 0xff;
        public static int GetGreenComponent(int color) => color >> 8 & 0xff;
        public static int GetBlueComponent(int color) => color & 0xff;
        public override string ToString() => "#" + argb.ToString("X8");
    }

    public partial class Bitmap : Java.Lang.Object
    {
        public Bitmap(int width, int height, byte[] bytes) { Width = width; Height = height; Bytes = bytes; }
        public int Width { get; }
        public int Height { get; }
        /// <summary>The encoded image this bitmap was decoded from (what Compress writes back).</summary>
        public byte[] Bytes { get; }
        public bool IsRecycled { get; private set; }
        public void Recycle() => IsRecycled = true;
        /// <summary>
        /// Format and quality are ignored and the stored bytes are written unchanged, so a PNG
        /// stays PNG even when Jpeg is asked for; Android re-encodes the pixels in the given format
        /// and quality.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream) { stream.Write(Bytes, 0, Bytes.Length); return true; }
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(dstWidth, dstHeight, src.Bytes);
        /// <summary>
        /// The size is taken as given. Android sizes the result from the matrix.
        /// </summary>
        public static Bitmap CreateBitmap(Bitmap src, int x, int y, int width, int height, Matrix m, bool filter) => new Bitmap(width, height, src.Bytes);
        /// <summary>
        /// Holds no bytes, so Compress on it writes nothing, where Android would encode a blank
        /// image.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height, Array.Empty<byte>());
        public override string ToString() => "bitmap " + Width + "x" + Height;

        public sealed partial class CompressFormat : Java.Lang.Object { public static readonly CompressFormat Png = new CompressFormat(), Jpeg = new CompressFormat(); }
        public sealed partial class Config : Java.Lang.Object { public static readonly Config Argb8888 = new Config(); }
    }

    public partial class Rect : Java.Lang.Object { }

    public static partial class BitmapFactory
    {
        public partial class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            /// <summary>
            /// Decode ignores this, so the bitmap keeps the header's full size; Android's decoder
            /// shrinks the image by this factor.
            /// </summary>
            public int InSampleSize { get; set; } = 1;
            public bool InMutable { get; set; }
            public int OutWidth { get; set; } = -1;
            public int OutHeight { get; set; } = -1;
        }

        /// <summary>PNG data decodes to a bitmap of its header's size; anything else fails (null, as an undecodable image).</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => Decode(data.AsSpan(offset, length).ToArray(), null);

        public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            return Decode(ms.ToArray(), opts);
        }

        static Bitmap Decode(byte[] data, Options opts)
        {
            bool png = data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            int w = png ? data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19] : -1;
            int h = png ? data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23] : -1;
            if (opts != null) { opts.OutWidth = w; opts.OutHeight = h; if (opts.InJustDecodeBounds) return null; }
            return png ? new Bitmap(w, h, data) : null;
        }
    }

    public partial class Matrix : Java.Lang.Object
    {
        public void SetScale(float sx, float sy) { }
        public void SetRotate(float degrees) { }
        public bool PostScale(float sx, float sy) => true;
    }

    public partial class Paint : Java.Lang.Object
    {
        public bool AntiAlias { get; set; }
        public Color Color { get; set; }
        public Shader Shader { get; private set; }
        public Shader SetShader(Shader shader) => Shader = shader;
    }

    public partial class Shader : Java.Lang.Object
    {
        public enum TileMode { Clamp, Repeat, Mirror }
    }

    public partial class BitmapShader : Shader
    {
        public BitmapShader(Bitmap bitmap, TileMode tileX, TileMode tileY) { }
    }

    public partial class LinearGradient : Shader
    {
        public LinearGradient(float x0, float y0, float x1, float y1, int color0, int color1, TileMode tile) { }
    }

    public partial class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap) { Width = bitmap.Width; Height = bitmap.Height; }
        public int Width { get; }
        public int Height { get; }
        public void DrawCircle(float cx, float cy, float radius, Paint paint) { }
    }
}

namespace Android.Graphics.Drawables
{
    public partial class Drawable : Java.Lang.Object { }

    public partial class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
    }
}
