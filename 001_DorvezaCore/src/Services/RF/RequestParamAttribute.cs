using System;

namespace Dorveza.Core.Services.RF
{
    /// <summary>
    /// Places a request property: in the body (default), the query string, the path or as a file
    /// part, under PropertyName (the property's name when empty). ContentType is the type of file
    /// parts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RequestParamAttribute : Attribute
    {
        public RequestParamType Type { get; set; }

        public string PropertyName { get; set; }

        public string ContentType { get; set; }
    }
}
