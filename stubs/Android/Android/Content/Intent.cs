// Stand-in for Android's android.content.Intent: keeps the action, data, type, component and extras.
using System;
using System.Text;
using Android.OS;

namespace Android.Content
{
    public partial class Intent : IParcelable
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraCc = "android.intent.extra.CC";
        public const string ExtraBcc = "android.intent.extra.BCC";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        public Intent() { }

        public Intent(string action) { Action = action; }

        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        /// <summary>
        /// Here the component is the .NET type itself, whereas Android's Intent builds a
        /// ComponentName from the context's package and the class.
        /// </summary>
        public Intent(Context packageContext, Type type) { Component = type; }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; private set; }
        /// <summary>The activity class the intent names (a .NET type, or "package/class").</summary>
        public object Component { get; private set; }
        public Bundle Extras { get; private set; }

        /// <summary>
        /// Android's setType also clears any Data set before, but this stub keeps Data as it is.
        /// </summary>
        public Intent SetType(string type) { Type = type; return this; }

        public Intent SetClassName(string packageName, string className)
        {
            Component = packageName + "/" + className;
            return this;
        }

        private Intent Put(string name, object value)
        {
            if (Extras == null) Extras = new Bundle();
            Extras.Put(name, value);
            return this;
        }

        public Intent PutExtra(string name, string value) { return Put(name, value); }
        public Intent PutExtra(string name, string[] value) { return Put(name, value); }
        public Intent PutExtra(string name, int value) { return Put(name, value); }
        public Intent PutExtra(string name, bool value) { return Put(name, value); }
        public Intent PutExtra(string name, IParcelable value) { return Put(name, value); }

        public static Intent CreateChooser(Intent target, string title)
        {
            return new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);
        }

        public override string ToString()
        {
            var sb = new StringBuilder("Intent {");
            if (Action != null) sb.Append(" act=").Append(Action);
            if (Data != null) sb.Append(" dat=").Append(Data);
            if (Type != null) sb.Append(" typ=").Append(Type);
            if (Component != null) sb.Append(" cmp=").Append(Component);
            if (Extras != null) sb.Append(" extras=").Append(Extras);
            return sb.Append(" }").ToString();
        }
    }
}
