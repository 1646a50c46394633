// Stand-in for the Android parts the travel alerts use: a colour from its components and back (A, R, G, B, which is
// how an alert's colour goes to JSON and back in an intent extra), white, a colour list of one colour, a text
// colour, and the snackbar's length constants as its base class names them.
namespace Android.Graphics
{
    public partial struct Color
    {
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        [Newtonsoft.Json.JsonConstructor]
        public Color(int r, int g, int b, int a) { argb = (a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | b & 0xff; }
        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;
        public static Color White => new Color(255, 255, 255);
    }
}

namespace Android.Content.Res
{
    public partial class ColorStateList
    {
        public static ColorStateList ValueOf(int color) => new ColorStateList(new Android.Graphics.Color(color).ToString());
    }
}

namespace Android.Widget
{
    public partial class TextView
    {
        public void SetTextColor(Android.Graphics.Color color) => SetTextColor(Android.Content.Res.ColorStateList.ValueOf(color));
    }
}

namespace Android.Support.Design.Widget
{
    public abstract partial class BaseTransientBottomBar : Java.Lang.Object
    {
        public const int LengthIndefinite = Snackbar.LengthIndefinite, LengthShort = Snackbar.LengthShort, LengthLong = Snackbar.LengthLong;
    }
}
