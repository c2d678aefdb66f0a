// Stands in for the XmlPullParser-backed AttributeSet that LayoutInflater passes to views:
// the attributes of one layout element. Names are read without their prefix, plus "android:"
// for the framework's own.
using System.Linq;
using System.Xml.Linq;
using Android.Content.Res;

namespace Android.Util
{
    internal class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        private readonly XAttribute[] _attributes;

        public XmlAttributeSet(XElement element)
        {
            Element = element;
            _attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();
        }

        public XElement Element { get; }

        public int AttributeCount => _attributes.Length;

        public string GetAttributeName(int index) => _attributes[index].Name.LocalName;

        public string GetAttributeValue(int index) => _attributes[index].Value;

        public string GetAttributeValue(string namespaceUri, string name) => (string)Element.Attribute(XName.Get(name, namespaceUri ?? string.Empty));

        /// <summary>
        /// An attribute by name: "android:text" for the framework's, "percent" for the app's own
        /// (any other namespace, e.g. app: or res-auto), with @references left as they are.
        /// </summary>
        public string Get(string name)
        {
            if (name.StartsWith("android:"))
            {
                return (string)Element.Attribute(ResourceStore.AndroidNs + name.Substring(8));
            }

            return _attributes.FirstOrDefault(a => a.Name.LocalName == name && a.Name.Namespace != ResourceStore.AndroidNs)?.Value;
        }

        /// <summary>
        /// The attribute with references resolved to their values.
        /// </summary>
        public string Resolved(string name) => ResourceStore.Resolve(Get(name));
    }
}
