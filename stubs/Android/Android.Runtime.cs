// Stand-in for Android.Runtime (Xamarin.Android's binding support) and Android.Util.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public partial class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; }
        public string Name { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Field | AttributeTargets.Property)]
    public partial class GeneratedEnumAttribute : Attribute { }

    public partial class PreserveAttribute : Attribute { public bool AllMembers { get; set; } }

    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    /// <summary>The generated Resource class calls this from its static constructors; the numbers are already final here.</summary>
    public static partial class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.Util
{
    public partial interface IAttributeSet { }

    public static partial class Log
    {
        /// <summary>
        /// Every level prints the same "tag: msg" line to standard error and returns 0; Android's
        /// Log writes to logcat with its level and returns the bytes written.
        /// </summary>
        public static int Debug(string tag, string msg) { Console.Error.WriteLine(tag + ": " + msg); return 0; }
        public static int Info(string tag, string msg) => Debug(tag, msg);
        public static int Warn(string tag, string msg) => Debug(tag, msg);
        public static int Error(string tag, string msg) => Debug(tag, msg);
    }
}
