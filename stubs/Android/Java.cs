// Stand-in for the Java bridge types (Java.Lang, Java.IO) that the app names.
using System;

namespace Java.Lang
{
    /// <summary>Java.Lang.Object: the base of every bound Android class; here a plain object with a handle-less identity.</summary>
    public partial class Object : IDisposable
    {
        public Object() { }
        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }
        public IntPtr Handle => IntPtr.Zero;
        public virtual void Dispose() { }
    }

    public partial class Exception : System.Exception
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }
}

namespace Java.Lang
{
    public partial interface ICharSequence { }

    public partial class String : Object, ICharSequence
    {
        readonly string value;
        public String(string value) { this.value = value; }
        public override string ToString() => value;
    }
}
