// Stands in for android.content.Intent: what to start (an activity type, or an action with data)
// and its extras.
using System;
using System.Collections.Generic;

namespace Android.Content
{
    public class Intent : Java.Lang.Object
    {
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        private readonly Dictionary<string, object> _extras = new Dictionary<string, object>();

        public Intent()
        {
        }

        public Intent(Context packageContext, Type type)
        {
            // Only the activity type is kept here and ComponentName stays null, whereas Android's
            // constructor sets the component to the app's package and this class.
            Component = type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string Type { get; private set; }

        public ActivityFlags Flags { get; private set; }

        public string Package { get; private set; }

        /// <summary>
        /// Empty when no category was added, where Android's getCategories gives null.
        /// </summary>
        public ICollection<string> Categories { get; } = new HashSet<string>();

        public ComponentName ComponentName { get; private set; }

        public Intent Selector { get; private set; }

        /// <summary>
        /// The activity class of an explicit intent; null for one resolved by action.
        /// </summary>
        public Type Component { get; }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser._extras[ExtraIntent] = target;
            chooser._extras[ExtraTitle] = title;
            return chooser;
        }

        public Intent SetType(string type)
        {
            // Data is kept here, whereas Android's setType clears any data set before it.
            Type = type;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            Type = null;
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent SetPackage(string packageName)
        {
            Package = packageName;
            return this;
        }

        public Intent AddCategory(string category)
        {
            Categories.Add(category);
            return this;
        }

        public Intent SetComponent(ComponentName component)
        {
            ComponentName = component;
            return this;
        }

        public void SetSelector(Intent selector) => Selector = selector;

        public Intent PutExtra(string name, string value)
        {
            _extras[name] = value;
            return this;
        }

        /// <summary>
        /// The extras, or null when there are none.
        /// </summary>
        public Android.OS.Bundle Extras => _extras.Count == 0 ? null : new Android.OS.Bundle(_extras);

        internal object GetExtra(string name) => _extras.TryGetValue(name, out var value) ? value : null;

        /// <summary>
        /// A value that is not a string gives its ToString text here, while Android gives null for
        /// an extra of another type.
        /// </summary>
        public string GetStringExtra(string name) => _extras.TryGetValue(name, out var value) ? value as string ?? value?.ToString() : null;

        /// <summary>
        /// An "intent:" URI (intent://host/path#Intent;scheme=...;package=...;S.key=value;end)
        /// gives its data, action, package, categories and string extras; any other URI becomes
        /// a view intent of that data.
        /// </summary>
        public static Intent ParseUri(string uri, IntentUriType flags)
        {
            // The flags argument is ignored, and only the scheme, action, package, category and S.
            // string-extra keys are read, while Android's parser also reads the component, launch
            // flags and extras of other types.
            var hash = uri.IndexOf("#Intent;", StringComparison.Ordinal);
            if (!uri.StartsWith("intent:", StringComparison.Ordinal) || hash < 0)
            {
                return new Intent(ActionView, Android.Net.Uri.Parse(uri));
            }

            if (!uri.EndsWith(";end", StringComparison.Ordinal))
            {
                throw new Java.Net.URISyntaxException(uri, "uri end not found");
            }

            var intent = new Intent(ActionView);
            var data = uri.Substring("intent:".Length, hash - "intent:".Length);
            string scheme = null;
            foreach (var part in uri.Substring(hash + "#Intent;".Length).Split(';'))
            {
                var eq = part.IndexOf('=');
                if (eq < 0)
                {
                    continue;
                }

                var key = part.Substring(0, eq);
                var value = System.Uri.UnescapeDataString(part.Substring(eq + 1));
                if (key == "scheme")
                {
                    scheme = value;
                }
                else if (key == "action")
                {
                    intent.Action = value;
                }
                else if (key == "package")
                {
                    intent.Package = value;
                }
                else if (key == "category")
                {
                    intent.Categories.Add(value);
                }
                else if (key.StartsWith("S.", StringComparison.Ordinal))
                {
                    intent._extras[key.Substring(2)] = value;
                }
            }

            intent.Data = data.Length == 0 ? null : Android.Net.Uri.Parse((scheme ?? "intent") + ":" + data);
            return intent;
        }

        public Intent PutExtra(string name, Java.Lang.Object value)
        {
            _extras[name] = value;
            return this;
        }

        public override string ToString() => "Intent { " + (Action != null ? "act=" + Action + " " : string.Empty) + (Data != null ? "dat=" + Data + " " : string.Empty) + (Component != null ? "cmp=" + Component.Name + " " : string.Empty) + "}";
    }
}
