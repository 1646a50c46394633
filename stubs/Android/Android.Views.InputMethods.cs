// Stand-in for Android.Views.InputMethods (the soft keyboard), the keyboard's editor action on a text view,
// touch events and Context.GetSystemService: the phone has no soft keyboard to show or hide.
using System;
using Android.Views.InputMethods;

namespace Android.Views.InputMethods
{
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7 }

    public partial class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, int flags) => true;
    }
}

namespace Android.Views
{
    public partial class MotionEvent : Java.Lang.Object { }
}

namespace Android.Content
{
    public abstract partial class Context
    {
        public const string InputMethodService = "input_method";
        public virtual Java.Lang.Object GetSystemService(string name) => name == InputMethodService ? new InputMethodManager() : name == LayoutInflaterService ? new Android.Views.LayoutInflater(this) : null;
    }
}

namespace Android.App
{
    public partial class Activity
    {
        public virtual bool OnTouchEvent(Android.Views.MotionEvent e) => false;
    }
}

namespace Android.Widget
{
    public partial class TextView
    {
        /// <summary>The keyboard's action key (done, search, next...) pressed in this field.</summary>
        public event EventHandler<EditorActionEventArgs> EditorAction;
        public bool OnEditorAction(ImeAction action) { var e = new EditorActionEventArgs(action); EditorAction?.Invoke(this, e); return e.Handled; }

        public partial class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(ImeAction actionId) { ActionId = actionId; }
            public ImeAction ActionId { get; }
            public bool Handled { get; set; }
        }
    }
}
