// Stand-in for Se.Url's UrlBuilder, which NuGet does not serve here: the members the project
// calls, handed on to System.UriBuilder.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Se.Url
{
    /// <summary>
    /// Builds an address from a base, a path and query parameters; values are escaped.
    /// </summary>
    public class UrlBuilder
    {
        readonly UriBuilder _builder;
        readonly List<KeyValuePair<string, string>> _query = new List<KeyValuePair<string, string>>();

        public UrlBuilder(string url)
        {
            _builder = new UriBuilder(url);
        }

        public UrlBuilder SetPath(string path)
        {
            _builder.Path = path;
            return this;
        }

        public UrlBuilder SetQueryParam(string name, string value)
        {
            _query.RemoveAll(p => p.Key == name);
            _query.Add(new KeyValuePair<string, string>(name, value));
            return this;
        }

        public static explicit operator string(UrlBuilder builder)
        {
            builder._builder.Query = string.Join("&", builder._query.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
            return builder._builder.Uri.AbsoluteUri;
        }
    }
}
