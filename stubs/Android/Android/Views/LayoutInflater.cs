// Stands in for android.view.LayoutInflater: builds a view tree from a layout of the app's
// Resources. Each element makes its view by name (a framework short name such as LinearLayout,
// or a full class name, matched without case so Java package names find the C# types) through
// the (Context, IAttributeSet) constructor; <include> and <merge> work as on Android. In an
// AppCompat activity the framework widgets become their AppCompat forms, as AppCompat's own
// inflater does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly string[] FrameworkNamespaces = { "Android.Widget.", "Android.Views.", "Android.Webkit." };
        private static readonly string[] AppCompatWidgets = { "TextView", "Button", "EditText", "ImageView", "ImageButton", "CheckBox", "RadioButton", "Spinner", "AutoCompleteTextView", "SeekBar" };
        private static Dictionary<string, Type> _viewTypes;
        private static int _scannedAssemblies;

        public LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var layout = ResourceStore.Xml(resource) ?? throw new Resources.NotFoundException("Resource ID #0x" + resource.ToString("x") + " is not a layout");
            if (layout.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                {
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }

                InflateChildren(layout, root);
                return root;
            }

            var view = CreateView(layout);
            if (view is ViewGroup group)
            {
                InflateChildren(layout, group);
            }

            view.FinishInflate();
            if (root != null && attachToRoot)
            {
                root.AddView(view, view.LayoutParameters);
                return root;
            }

            return view;
        }

        private void InflateChildren(XElement parentElement, ViewGroup parent)
        {
            foreach (var element in parentElement.Elements())
            {
                switch (element.Name.LocalName)
                {
                    case "requestFocus":
                    case "tag":
                        break;
                    case "include":
                        Include(element, parent);
                        break;
                    default:
                        var view = CreateView(element);
                        if (view is ViewGroup group)
                        {
                            InflateChildren(element, group);
                        }

                        view.FinishInflate();
                        parent.AddView(view, view.LayoutParameters);
                        break;
                }
            }
        }

        /// <summary>
        /// Adds the included layout's views to the parent; the include's id and visibility, when
        /// given, replace those of the included root.
        /// </summary>
        private void Include(XElement element, ViewGroup parent)
        {
            var layout = (string)element.Attribute("layout") ?? throw new InflateException("You must specify a layout in the include tag");
            var before = parent.ChildCount;
            Inflate(ResourceStore.ReferenceId(layout), parent, true);
            var included = parent.ChildCount == before + 1 ? parent.GetChildAt(before) : null;
            var set = new XmlAttributeSet(element);
            if (included != null && set.Get("android:id") != null)
            {
                included.Id = ResourceStore.ReferenceId(set.Get("android:id"));
            }

            if (included != null && set.Get("android:visibility") != null)
            {
                included.Visibility = set.Get("android:visibility") == "gone" ? ViewStates.Gone : set.Get("android:visibility") == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            }
        }

        private View CreateView(XElement element)
        {
            var name = element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName;
            var type = FindViewType(name);
            var constructor = type?.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            if (constructor == null)
            {
                throw new InflateException("Binary XML file line #" + ((IXmlLineInfo)element).LineNumber + ": Error inflating class " + name);
            }

            try
            {
                return (View)constructor.Invoke(new object[] { Context, new XmlAttributeSet(element) });
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                throw new InflateException("Binary XML file line #" + ((IXmlLineInfo)element).LineNumber + ": Error inflating class " + name + ": " + e.InnerException.Message, e.InnerException);
            }
        }

        private Type FindViewType(string name)
        {
            var candidates = name.Contains('.') ? new[] { name } : FrameworkNamespaces.Select(ns => ns + name).ToArray();
            if (!name.Contains('.') && AppCompatWidgets.Contains(name) && IsAppCompat(Context))
            {
                candidates = new[] { "Android.Support.V7.Widget.AppCompat" + name }.Concat(candidates).ToArray();
            }

            for (var pass = 0; pass < 2; pass++)
            {
                var types = ViewTypes(pass == 1);
                foreach (var candidate in candidates)
                {
                    if (types.TryGetValue(candidate.ToLowerInvariant(), out var type))
                    {
                        return type;
                    }
                }
            }

            return null;
        }

        private static bool IsAppCompat(Context context)
        {
            for (var c = context; c != null; c = (c as ContextWrapper)?.BaseContext)
            {
                if (c is Support.V7.App.AppCompatActivity)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Every view class of the loaded assemblies by its full name in lower case, nested
        /// classes with '.' (rescanned when asked after more assemblies have loaded).
        /// </summary>
        private static Dictionary<string, Type> ViewTypes(bool rescan)
        {
            lock (FrameworkNamespaces)
            {
                var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                if (_viewTypes == null || (rescan && assemblies.Length != _scannedAssemblies))
                {
                    var types = new Dictionary<string, Type>();
                    foreach (var assembly in assemblies.Where(a => !a.IsDynamic))
                    {
                        Type[] all;
                        try
                        {
                            all = assembly.GetTypes();
                        }
                        catch (System.Reflection.ReflectionTypeLoadException e)
                        {
                            all = e.Types.Where(t => t != null).ToArray();
                        }

                        foreach (var type in all.Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract))
                        {
                            types[type.FullName.Replace('+', '.').ToLowerInvariant()] = type;
                        }
                    }

                    _viewTypes = types;
                    _scannedAssemblies = assemblies.Length;
                }

                return _viewTypes;
            }
        }
    }
}
