/*
 * Turns a data value into display text. The base handler finds and calls a public ToString
 * overload whose parameter types exactly match the runtime types of the supplied parameters. The
 * subclasses instead build or pick a string and pass it through the GetPropertyValue extension.
 */
using System;
using System.Linq;
using System.Reflection;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Helpers;

namespace Zalvenia.ElreRio.Core.Implementations.DetailProperty
{
    public class DetailPropertyHandler : IDetailPropertyHandler
    {
        public virtual string GetValue(object data, params object[] parameters)
        {
            // Returns null when no overload matches or the result is not a string. With no
            // parameters, the plain ToString() is chosen.
            return GetToStringMethod(data, parameters)?.Invoke(data, parameters) as string;
        }
        private MethodInfo GetToStringMethod(object value, object[] parameters)
        {
            //Method ToString has one parameter that has the same type as parameter's type
            //This can handle overloaded ToString cases
            var parameterTypes = parameters.Select(arg => arg.GetType()).ToArray();
            // Matching is by exact runtime types. For example, a DateTime with one string
            // parameter finds ToString(string), but a DateTime with an int parameter finds nothing
            // and yields null.
            var toStringMethod = value.GetType().GetRuntimeMethod("ToString", parameterTypes);
            return toStringMethod;
        }
    }

    public class KeyValueDetailPropertyHandler : DetailPropertyHandler
    {
        public override string GetValue(object data, params object[] parameters)
        {
            // A null value, or one whose text is empty, gives null before the parameters are
            // checked.
            if (data == null || string.IsNullOrEmpty(data.ToString()))
            {
                return null;
            }
            if (parameters.Length < 1 || !(parameters[0] is string))
            {
                throw new Exception("Parameters which pass to KeyValueDetailPropertyHandler must have a string value");
            }
            // The first parameter is used as a format string, with {0} replaced by the data text.
            // For example, "Status_{0}" with data 2 gives "Status_2", which GetPropertyValue then
            // resolves.
            var resourceKey = (string)parameters[0];
            string customPrefix = null;
            if (parameters.Length > 1 && parameters[1] is string)
            {
                // An optional second string parameter is itself resolved through GetPropertyValue
                // and then used as the prefix; otherwise the prefix stays null.
                customPrefix = parameters[1].ToString().GetPropertyValue();
            }
            return string.Format(resourceKey, data.ToString()).GetPropertyValue(customPrefix);
        }
    }

    public class BooleanDetailPropertyHandler : DetailPropertyHandler
    {
        public override string GetValue(object data, params object[] parameters)
        {
            if (!(data is bool))
            {
                throw new Exception("Data of BooleanDetailPropertyHandler must be a boolean value");
            }
            // Requires exactly two parameters. True selects the first and false the second, and
            // the selected text is then resolved through GetPropertyValue.
            if (parameters == null || parameters.Length != 2)
            {
                throw new Exception("Parameters of BooleanDetailPropertyHandler must have 2 items");
            }
            return (((bool)data) ? parameters[0].ToString() : parameters[1].ToString()).GetPropertyValue();
        }
    }
}
