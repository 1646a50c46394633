// Stand-in for the Android resource system and layout inflation: numbers are mapped to names through the
// app's generated Resource class (reflection on HealthBooking.Droid.Resource+Layout, +Id, +String, ...),
// layouts are read from HealthBooking.Droid/Resources/layout/<name>.xml, strings from values/*.xml,
// and stand-in views are created by tag name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Views;

namespace Stubs
{
    public static partial class Host
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        static Dictionary<string, Dictionary<string, int>> byName;
        static Dictionary<int, (string kind, string name)> byNumber;
        static Dictionary<string, string> strings;
        static Dictionary<string, List<string>> arrays;
        static Dictionary<string, string> colors;
        static Dictionary<string, Type> viewTypes;
        static int nextId = 0x7f990000;

        static void ResetResources() { byName = null; byNumber = null; strings = null; arrays = null; colors = null; viewTypes = null; }

        static void LoadTable()
        {
            if (byName != null) return;
            byName = new Dictionary<string, Dictionary<string, int>>();
            byNumber = new Dictionary<int, (string, string)>();
            var res = App?.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.DeclaringType == null && t.GetNestedType("Layout") != null);
            if (res == null) return;
            foreach (var kind in res.GetNestedTypes())
            {
                var map = byName[kind.Name] = new Dictionary<string, int>();
                foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    var v = (int)f.GetValue(null);
                    map[f.Name] = v;
                    byNumber.TryAdd(v, (kind.Name, f.Name));
                }
            }
        }

        /// <summary>The name of a resource number and its kind ("Layout", "Id", "String", ...), or null.</summary>
        public static (string kind, string name)? ResourceName(int number) { LoadTable(); return byNumber.TryGetValue(number, out var r) ? r : null; }

        /// <summary>The name of a view id, for the device's screen ("-" when the view has none).</summary>
        public static string IdName(int id) => id == 0 || id == -1 ? "-" : ResourceName(id)?.name ?? id.ToString();

        /// <summary>The number of a named resource; ids the Resource class lacks get a fresh number.</summary>
        public static int ResourceId(string kind, string name)
        {
            LoadTable();
            if (!byName.TryGetValue(kind, out var map)) byName[kind] = map = new Dictionary<string, int>();
            if (!map.TryGetValue(name, out var v)) { map[name] = v = nextId++; byNumber[v] = (kind, name); }
            return v;
        }

        static string ValuesFolder => Path.Combine(AppFolder, "Resources", "values");

        static void LoadValues()
        {
            if (strings != null) return;
            strings = new Dictionary<string, string>(); arrays = new Dictionary<string, List<string>>(); colors = new Dictionary<string, string>();
            if (!Directory.Exists(ValuesFolder)) return;
            foreach (var file in Directory.GetFiles(ValuesFolder, "*.xml"))
                foreach (var e in XDocument.Load(file).Root.Elements())
                {
                    var name = (string)e.Attribute("name");
                    if (name == null) continue;
                    switch (e.Name.LocalName)
                    {
                        case "string": strings[name] = Unescape(e.Value); break;
                        case "color": colors[name] = e.Value.Trim(); break;
                        case "string-array": case "array": arrays[name] = e.Elements("item").Select(i => Text(i.Value)).ToList(); break;
                    }
                }
        }

        /// <summary>
        /// Only \', \", \n and surrounding quotes are handled, and runs of whitespace are kept,
        /// whereas Android's resource compiler collapses whitespace in unquoted text.
        /// </summary>
        static string Unescape(string s) => s.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n").Trim('"');

        /// <summary>GetString: the text of a string resource; a name that strings.xml lacks reads as the name itself.</summary>
        public static string GetString(int id)
        {
            var n = ResourceName(id)?.name ?? id.ToString();
            LoadValues();
            // An id with no known name comes back as its number in text, unlike Android, which
            // throws Resources.NotFoundException.
            return strings.TryGetValue(n, out var s) ? s : n;
        }

        public static string[] GetStringArray(int id)
        {
            LoadValues();
            var n = ResourceName(id)?.name;
            // An unknown array gives an empty array in this stub, unlike Android, which throws
            // Resources.NotFoundException.
            return n != null && arrays.TryGetValue(n, out var a) ? a.ToArray() : new string[0];
        }

        /// <summary>A colour resource as #AARRGGBB text (null if unknown).</summary>
        public static string GetColorText(int id)
        {
            if (FrameworkColors.TryGetValue(id, out var framework)) return framework;
            LoadValues();
            var n = ResourceName(id)?.name;
            return n != null && colors.TryGetValue(n, out var c) ? (c.StartsWith("@color/") ? colors.GetValueOrDefault(c.Substring(7)) : c) : null;
        }

        /// <summary>Resolves "@string/x" and literal texts of layout attributes.</summary>
        public static string Text(string value)
        {
            if (value == null) return null;
            if (value.StartsWith("@string/")) { LoadValues(); var n = value.Substring(8); return strings.TryGetValue(n, out var s) ? s : n; }
            return Unescape(value);
        }

        // ---- layout inflation ------------------------------------------------------------------

        /// <summary>Inflates layout <paramref name="layoutId"/>; with a root and attach, the views are added to it.</summary>
        public static View Inflate(Context context, int layoutId, ViewGroup root = null, bool attach = false)
        {
            var name = ResourceName(layoutId)?.name ?? throw new InvalidOperationException("no layout with number " + layoutId);
            var path = Path.Combine(AppFolder, "Resources", "layout", name + ".xml");
            if (!File.Exists(path)) throw new FileNotFoundException("layout missing: Resources/layout/" + name + ".xml", path);
            var xml = XDocument.Load(path).Root;
            // The children of a merge are added to root whatever attach is, unlike Android, which
            // throws InflateException unless a root is given and attachToRoot is true.
            if (xml.Name.LocalName == "merge")
            {
                foreach (var c in xml.Elements()) root.AddView(Build(context, c));
                return root;
            }
            var view = Build(context, xml);
            // With a root and attach false, the root is ignored here, whereas Android still uses
            // it to build the view's layout parameters.
            if (root != null && attach) { root.AddView(view); return root; }
            return view;
        }

        static View Build(Context context, XElement e)
        {
            if (e.Name.LocalName == "include")
            {
                var layout = ((string)e.Attribute("layout"))?.Replace("@layout/", "");
                var inc = Inflate(context, ResourceId("Layout", layout));
                var incId = (string)e.Attribute(AndroidNs + "id");
                if (incId != null) inc.Id = ResourceId("Id", incId.Substring(incId.IndexOf('/') + 1));
                return inc;
            }
            var attrs = new AttributeSet(e.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value));
            if (e.Name.LocalName == "fragment") return InflateFragment(context, attrs.Values);
            var type = ViewType(e.Name.LocalName, e.HasElements);
            var ctor = type.GetConstructor(new[] { typeof(Context), typeof(Android.Util.IAttributeSet) });
            var view = ctor != null ? (View)ctor.Invoke(new object[] { context, attrs }) : (View)Activator.CreateInstance(type, context);
            view.Attributes = attrs.Values;
            view.TagName = e.Name.LocalName;
            view.Apply(attrs.Values);
            if (view is ViewGroup group)
                foreach (var c in e.Elements()) group.AddView(Build(context, c));
            view.OnFinishInflate();
            return view;
        }

        /// <summary>The stand-in class for a layout tag: full names ("android.support.v7.widget.RecyclerView", the app's own views) or simple ones ("TextView").</summary>
        public static Type ViewType(string tag, bool hasChildren = false)
        {
            if (viewTypes == null)
            {
                viewTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                foreach (var asm in new[] { typeof(View).Assembly, App }.Where(a => a != null))
                    foreach (var t in asm.GetTypes().Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType))
                    {
                        viewTypes[t.FullName.Replace('+', '.')] = t;
                        if (t.Namespace == "Android.Widget" || t.Namespace == "Android.Views" || t.Namespace == "Android.Webkit") viewTypes.TryAdd(t.Name, t);
                    }
            }
            if (viewTypes.TryGetValue(tag, out var type)) return type;
            var simple = tag.Substring(tag.LastIndexOf('.') + 1);
            if (viewTypes.TryGetValue(simple, out type)) return type;
            var any = viewTypes.Values.FirstOrDefault(t => t.Name.Equals(simple, StringComparison.OrdinalIgnoreCase));
            if (any != null) return any;
            // An unknown tag falls back to a FrameLayout or plain View in this stub, unlike
            // Android, which throws InflateException when the class is not found.
            return hasChildren || tag.EndsWith("Layout") || tag.EndsWith("View") && tag.Contains("Scroll") ? typeof(Android.Widget.FrameLayout) : typeof(View);
        }
    }

    /// <summary>The attributes of one layout element (android:text, android:id, ...), keyed by local name.</summary>
    public partial class AttributeSet : Java.Lang.Object, Android.Util.IAttributeSet
    {
        public readonly Dictionary<string, string> Values;
        public AttributeSet(Dictionary<string, string> values) { Values = values; }
        public string Get(string name) => Values.TryGetValue(name, out var v) ? v : null;
    }
}
