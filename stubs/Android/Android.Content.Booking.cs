// Stand-in for Context's name of the layout inflater service (GetSystemService answers it with a LayoutInflater).
namespace Android.Content
{
    public abstract partial class Context
    {
        public const string LayoutInflaterService = "layout_inflater";
    }
}
