// Stands in for the packaged resources of an APK (resources.arsc and res/): reads the Droid parts'
// Resources folders, which their build embeds as "res/<folder>/<file>", from every loaded
// assembly. As aapt merges them, the app's own entries win over those of the libraries it uses,
// and a folder with no qualifier (values, layout) wins over a qualified one (values-v21).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Text;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Content.Res
{
    internal static class ResourceStore
    {
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        private static readonly Dictionary<string, string> ValueTags = new Dictionary<string, string>
        {
            ["string"] = "string", ["color"] = "color", ["dimen"] = "dimen", ["bool"] = "bool",
            ["integer"] = "integer", ["style"] = "style", ["drawable"] = "drawable",
            ["fraction"] = "fraction", ["plurals"] = "plurals", ["array"] = "array",
            ["string-array"] = "array", ["integer-array"] = "array"
        };

        private static readonly object _lock = new object();
        private static Dictionary<string, (Assembly Assembly, string Resource, bool Qualified)> _files;
        private static Dictionary<string, (XElement Element, bool Qualified)> _values;
        private static int _scannedAssemblies = -1;
        private static bool _folderLoaded;

        /// <summary>
        /// The parsed XML file of a resource (layout, animator, menu, drawable...), or null.
        /// </summary>
        public static XElement Xml(int id)
        {
            var (type, name) = Entry(id);
            using (var stream = Open(type, name))
            {
                return stream == null ? null : XDocument.Load(stream, LoadOptions.SetLineInfo).Root;
            }
        }

        public static Stream Open(string type, string name)
        {
            Load();
            return _files.TryGetValue(type + "/" + name, out var file) ? file.Assembly.GetManifestResourceStream(file.Resource) : null;
        }

        /// <summary>
        /// The values element of a resource given by id, e.g. a &lt;string&gt; or &lt;color&gt;.
        /// </summary>
        public static XElement Value(int id)
        {
            var (type, name) = Entry(id);
            return Value(type, name);
        }

        public static XElement Value(string type, string name)
        {
            Load();
            return _values.TryGetValue(type + "/" + name, out var value) ? value.Element : null;
        }

        public static bool Exists(string type, string name)
        {
            Load();
            return _values.ContainsKey(type + "/" + name) || _files.ContainsKey(type + "/" + name);
        }

        public static (string Type, string Name) Entry(int id) => ResourceIdManager.Find(id) ?? throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));

        /// <summary>
        /// The text of an attribute or value, following @type/name references to value entries.
        /// </summary>
        public static string Resolve(string text)
        {
            for (var depth = 0; text != null && text.StartsWith("@") && !text.StartsWith("@+") && depth < 10; depth++)
            {
                var (type, name) = ParseReference(text);
                var element = Value(type, name);
                if (element == null)
                {
                    break;
                }

                text = type == "string" ? Unescape(element) : element.Value.Trim();
            }

            return text;
        }

        /// <summary>
        /// "@string/x", "@+id/x", "@android:id/x" or "?attr/x" as (type, name); framework names
        /// keep their "android:" prefix.
        /// </summary>
        public static (string Type, string Name) ParseReference(string text)
        {
            var body = text.TrimStart('@', '?', '+');
            var package = string.Empty;
            var colon = body.IndexOf(':');
            if (colon >= 0)
            {
                package = body.Substring(0, colon) == "android" ? "android:" : string.Empty;
                body = body.Substring(colon + 1);
            }

            var slash = body.IndexOf('/');
            return slash < 0 ? ("attr", package + body) : (body.Substring(0, slash), package + body.Substring(slash + 1));
        }

        public static int ReferenceId(string text)
        {
            var (type, name) = ParseReference(text);
            return ResourceIdManager.GetId(type, name);
        }

        /// <summary>
        /// A string value as Android reads it: outer quotes dropped, \n, \t, \' and \" unescaped,
        /// runs of white space folded outside quotes.
        /// </summary>
        public static string Unescape(XElement element)
        {
            var raw = string.Concat(element.Nodes().Select(n => n is XElement e ? e.Value : (n as XText)?.Value));
            var builder = new StringBuilder();
            var quoted = false;
            for (var i = 0; i < raw.Length; i++)
            {
                var c = raw[i];
                if (c == '\\' && i + 1 < raw.Length)
                {
                    var next = raw[++i];
                    builder.Append(next == 'n' ? '\n' : next == 't' ? '\t' : next);
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (builder.Length == 0 || builder[builder.Length - 1] != ' ')
                    {
                        builder.Append(' ');
                    }
                }
                else
                {
                    builder.Append(c);
                }
            }

            return builder.ToString().Trim(' ');
        }

        private static void Load()
        {
            lock (_lock)
            {
                var loaded = WithResourceAssemblies();
                if (loaded.Length == _scannedAssemblies)
                {
                    return;
                }

                var files = new Dictionary<string, (Assembly, string, bool)>();
                var values = new Dictionary<string, (XElement, bool)>();
                foreach (var assembly in InDependencyOrder(loaded))
                {
                    foreach (var resource in assembly.GetManifestResourceNames().Where(n => n.StartsWith("res/")).OrderBy(n => n, StringComparer.Ordinal))
                    {
                        var parts = resource.Split('/');
                        if (parts.Length != 3)
                        {
                            continue;
                        }

                        var kind = parts[1].Split('-')[0];
                        var qualified = parts[1].Contains('-');
                        if (kind == "values")
                        {
                            using (var stream = assembly.GetManifestResourceStream(resource))
                            {
                                foreach (var element in XDocument.Load(stream).Root.Elements())
                                {
                                    var name = (string)element.Attribute("name");
                                    var type = element.Name.LocalName == "item" ? (string)element.Attribute("type") : ValueTags.TryGetValue(element.Name.LocalName, out var t) ? t : null;
                                    if (name != null && type != null)
                                    {
                                        Put(values, type + "/" + name, (element, qualified), qualified, v => v.Item2);
                                    }
                                }
                            }
                        }
                        else
                        {
                            var name = parts[2].Split('.')[0];
                            Put(files, kind + "/" + name, (assembly, resource, qualified), qualified, v => v.Item3);
                        }
                    }
                }

                _files = files;
                _values = values;
                _scannedAssemblies = loaded.Length;
            }
        }

        /// <summary>
        /// The loaded assemblies, after loading those of the app's folder that embed resources, so a
        /// library's resources are there before any of its classes is used.
        /// </summary>
        private static Assembly[] WithResourceAssemblies()
        {
            if (!_folderLoaded)
            {
                _folderLoaded = true;
                foreach (var path in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                {
                    try
                    {
                        using (var pe = new PEReader(File.OpenRead(path)))
                        {
                            var metadata = pe.HasMetadata ? pe.GetMetadataReader() : null;
                            if (metadata != null && metadata.ManifestResources.Any(r => metadata.GetString(metadata.GetManifestResource(r).Name).StartsWith("res/")))
                            {
                                Assembly.Load(AssemblyName.GetAssemblyName(path));
                            }
                        }
                    }
                    catch (BadImageFormatException)
                    {
                    }
                }
            }

            return AppDomain.CurrentDomain.GetAssemblies();
        }

        private static void Put<T>(Dictionary<string, T> map, string key, T value, bool qualified, Func<T, bool> isQualified)
        {
            if (!map.TryGetValue(key, out var old) || qualified == isQualified(old) || isQualified(old))
            {
                map[key] = value;
            }
        }

        /// <summary>
        /// Loaded assemblies with embedded resources, each after the ones it references, so the app
        /// comes last and its entries override its libraries'.
        /// </summary>
        private static IEnumerable<Assembly> InDependencyOrder(Assembly[] loaded)
        {
            var withResources = loaded.Where(a => !a.IsDynamic && a.GetManifestResourceNames().Any(n => n.StartsWith("res/"))).ToList();
            var names = withResources.ToDictionary(a => a.GetName().Name);
            var done = new HashSet<string>();
            var order = new List<Assembly>();
            void Visit(Assembly assembly)
            {
                if (!done.Add(assembly.GetName().Name))
                {
                    return;
                }

                foreach (var reference in assembly.GetReferencedAssemblies())
                {
                    if (names.TryGetValue(reference.Name, out var referenced))
                    {
                        Visit(referenced);
                    }
                }

                order.Add(assembly);
            }

            foreach (var assembly in withResources.OrderBy(a => a.GetName().Name, StringComparer.Ordinal))
            {
                Visit(assembly);
            }

            return order;
        }
    }
}
