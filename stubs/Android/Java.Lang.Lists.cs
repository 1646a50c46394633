// Stand-in for the Java bridge's conversions between Java.Lang.Object and .NET values (the app keeps a string
// or an int in a view's or marker's Tag, and an adapter's GetItem/GetGroup/GetChild returns one), and for Java
// reflection on a bridged object (Class.GetMethod with Java getter names, GetDeclaredField), done by .NET
// reflection on the stand-in's own members.
using System.Reflection;

namespace Java.Lang
{
    public partial class Object
    {
        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(int value) => new Integer(value);
        public static explicit operator string(Object value) => value?.ToString();
        public static explicit operator int(Object value) => ((Integer)value).Value;
        public Class Class => new Class(GetType());
    }

    public partial class Integer : Object
    {
        public readonly int Value;
        public Integer(int value) { Value = value; }
        public override string ToString() => Value.ToString();
    }

    public partial class Class : Object
    {
        readonly System.Type type;
        public Class(System.Type type) { this.type = type; }
        /// <summary>A public method, or a getter ("getToken" finds the property Token).</summary>
        public Reflect.Method GetMethod(string name, params Class[] parameterTypes)
        {
            var prop = name.StartsWith("get") ? type.GetProperty(name.Substring(3)) : null;
            var method = prop?.GetMethod ?? type.GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            return method != null ? new Reflect.Method(method) : throw new NoSuchMethodException(name);
        }
        public Reflect.Field GetDeclaredField(string name) =>
            type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly) is FieldInfo f ? new Reflect.Field(f) : throw new NoSuchFieldException(name);
    }

    public partial class NoSuchFieldException : Exception { public NoSuchFieldException(string message) : base(message) { } }
    public partial class NoSuchMethodException : Exception { public NoSuchMethodException(string message) : base(message) { } }
    public partial class IllegalAccessException : Exception { public IllegalAccessException(string message) : base(message) { } }
}

namespace Java.Lang.Reflect
{
    public partial class Method : Java.Lang.Object
    {
        readonly MethodInfo method;
        public Method(MethodInfo method) { this.method = method; }
        public Java.Lang.Object Invoke(Java.Lang.Object receiver, params Java.Lang.Object[] args) => method.Invoke(receiver, args) switch
        {
            Java.Lang.Object o => o, string s => s, int i => i, null => null, var v => v.ToString()
        };
    }

    public partial class Field : Java.Lang.Object
    {
        readonly FieldInfo field;
        public Field(FieldInfo field) { this.field = field; }
        public bool Accessible { get; set; }
        public void SetBoolean(Java.Lang.Object receiver, bool value) => field.SetValue(receiver, value);
    }
}
