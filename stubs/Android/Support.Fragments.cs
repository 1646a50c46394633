// Stand-in for fragments declared in a layout (<fragment android:name="..." android:id="...">): inflating the
// tag creates the fragment, runs its OnCreate and OnCreateView, files it in the activity's
// SupportFragmentManager under its id (FindFragmentById) and puts its view in the layout.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.Support.V4.App
{
    public partial class FragmentManager
    {
        internal readonly List<Fragment> Added = new List<Fragment>();
        public Fragment FindFragmentById(int id) => Added.LastOrDefault(f => f.Id == id);
    }

    public partial class Fragment
    {
        public int Id { get; internal set; }
    }
}

namespace Stubs
{
    public static partial class Host
    {
        static View InflateFragment(Context context, Dictionary<string, string> a)
        {
            var type = (App?.GetType(a["name"]) ?? typeof(View).Assembly.GetType(a["name"])) ?? throw new System.TypeLoadException("no fragment class " + a["name"]);
            var fragment = (Android.Support.V4.App.Fragment)System.Activator.CreateInstance(type);
            fragment.Id = a.TryGetValue("id", out var id) ? ResourceId("Id", id.Substring(id.IndexOf('/') + 1)) : -1;
            (context as Android.Support.V4.App.FragmentActivity)?.SupportFragmentManager.Added.Add(fragment);
            fragment.OnCreate(null);
            var view = fragment.OnCreateView(new LayoutInflater(context), null, null) ?? new Android.Widget.FrameLayout(context);
            fragment.View = view;
            view.Id = fragment.Id;
            return view;
        }
    }
}
