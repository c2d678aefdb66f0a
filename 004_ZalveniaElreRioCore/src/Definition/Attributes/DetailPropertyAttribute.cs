/*
 * Marks a property with a display name, a sort order, required and warning flags, and a handler
 * that turns a data object into a string. The handler is built on first use of Handler and then
 * cached. It comes from the given handler type's parameterless constructor, or is a
 * DetailPropertyHandler when no type was given. GetValue passes the data together with the
 * attribute's Parameters to that handler. LocalizedDetailProperty uses the name argument as a
 * resource key and replaces Name with the value looked up for that key.
 */
using System;
using System.Reflection;
using System.Linq;

using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Implementations.DetailProperty;

namespace Zalvenia.ElreRio.Core.Definition.Attributes
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class DetailPropertyAttribute : Attribute
	{
		#region Fields

		/// <summary>
		/// Stays null unless a constructor taking a handler type was given one; null selects the
		/// default DetailPropertyHandler.
		/// </summary>
		private Type _handlerType;

		private IDetailPropertyHandler _handler;

		#endregion

		#region Properties

		protected virtual IDetailPropertyHandler Handler
		{
			get
			{
				// Create the handler only once.
				if (_handler == null)
				{
					// If the given type has no parameterless constructor, _handler stays null, so
					// this lookup runs again on every access and GetValue returns null.
					if (_handlerType != null)
					{
						// Get the default constructor.
						var ctor = _handlerType.GetTypeInfo()
							.DeclaredConstructors
							.SingleOrDefault(c => c.GetParameters().Length == 0);
						if (ctor != null)
						{
							// The cast throws InvalidCastException if the given type does not
							// implement IDetailPropertyHandler.
							_handler = (IDetailPropertyHandler)ctor.Invoke(new object[0]);
						}
					}
					else
					{
						// Initialize default value converter.
						_handler = new DetailPropertyHandler();
					}
				}
				return _handler;
			}
		}

		public string Name { get; protected set; }

		public int Order { get; protected set; }

		public object[] Parameters { get; protected set; }

        public bool IsRequired { get; protected set; }

        public bool IsWarning { get; protected set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Leaves Name null, Order 0, both flags false and no handler type, so the default handler
		/// is used.
		/// </summary>
		public DetailPropertyAttribute()
		{
			// For Xaml
		}

        public DetailPropertyAttribute(string name, int order = 0, System.Type handlerType = null, params object[] parameters)
        {
            Name = name;
            Order = order;
            Parameters = parameters;
            _handlerType = handlerType;
            IsRequired = false;
            IsWarning = false;
        }

        /// <summary>
        /// Same as the shorter constructor but also sets IsRequired and IsWarning from the
        /// arguments instead of forcing them to false.
        /// </summary>
        public DetailPropertyAttribute(string name, int order = 0, bool isRequired = false, bool isWarning = false, System.Type handlerType = null, params object[] parameters)
        {
			Name = name;
			Order = order;
			Parameters = parameters;
			_handlerType = handlerType;
            IsRequired = isRequired;
            IsWarning = isWarning;
        }

		#endregion

		#region Public APIs

		public virtual string GetValue(object data)
		{
            // Builds or reuses the handler through Handler; the null-conditional yields null when
            // no handler could be created.
            return Handler?.GetValue(data, Parameters);
		}

		#endregion
	}

    public class LocalizedDetailProperty : DetailPropertyAttribute
	{
		public LocalizedDetailProperty() : base()
		{}

		public LocalizedDetailProperty(string appResourcesKey, int order = 0, System.Type handlerType = null, params object[] parameters):base(appResourcesKey, order, handlerType, parameters)
		{
            // The base constructor first stores the raw key as Name; it is then overwritten with
            // the looked-up value.
            Name = GetTitleValue(appResourcesKey);
		}

        public LocalizedDetailProperty(string appResourcesKey, bool isRequired, bool isWarning, int order = 0, System.Type handlerType = null, params object[] parameters) : 
        base(appResourcesKey, order, isRequired, isWarning,  handlerType, parameters)
        {
            Name = GetTitleValue(appResourcesKey);
        }

		private string GetTitleValue(string appResourcesKey)
		{
			return Helpers.AppResourcesUtils.GetPropertyValue(appResourcesKey, null);
		}
	}
}
