/*
 * Builds a vertical list of SectionDetailsItem rows by reflecting over Model's public properties
 * that carry DetailPropertyAttribute, sorted by that attribute's Order. When ShowKeyProfile is
 * true, only properties that also carry KeyProfileAttribute are kept. Each row takes its title
 * from the attribute's Name and its text from the attribute's GetValue applied to the property
 * value. A DOB row holding a DateTime gets a warning when the computed age is 15 years or less.
 * Assigning Model reloads at once, so ShowKeyProfile must be set beforehand.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Definition.Attributes;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zalvenia.ElreRio.Droid.Helper;

namespace Zalvenia.ElreRio.Droid.Views.QuoteRequest
{
    public class SectionDetailsView : LinearLayout
    {
        private const float ItemSpacing = 16f;

        readonly List<SectionDetailsItem> _items = new List<SectionDetailsItem>();

        private Context _context;
        private object _model;

        public object Model
        {
            get => _model;
            set
            {
                _model = value;
                ReloadData();
            }
        }

        public bool ShowKeyProfile { get; set; }

        public SectionDetailsView(Context context, IAttributeSet attr) : base(context, attr)
        {
            _context = context;
            InitViews();
        }

        public SectionDetailsView(Context context) : base(context)
        {
            _context = context;
            InitViews();
        }

        /// <summary>
        /// Model is assigned, and so reloaded, before InitViews, and ShowKeyProfile is still false
        /// at that point.
        /// </summary>
        public SectionDetailsView(Context context, object model) : base(context)
        {
            _context = context;
            Model = model;
            InitViews();
        }

        /// <summary>
        /// Model must be non-null here, because GetModelProperties calls Model.GetType().
        /// </summary>
        public void ReloadData()
        {
            RemoveAllViews();
            var properties = GetModelProperties()
                .Select(pro =>
                {
                    var attr = pro.GetCustomAttribute(typeof(DetailPropertyAttribute)) as DetailPropertyAttribute;
                    return new Tuple<PropertyInfo, DetailPropertyAttribute>(pro, attr);
                }).OrderBy(arg => arg.Item2.Order);

            for (int i = 0; i < properties.Count(); i++)
            {
                AddItem(properties.ElementAt(i), i);
            }
        }

        private IEnumerable<PropertyInfo> GetModelProperties()
        {
            var properties = Model.GetType().GetProperties().ToList()
                                  .Where(pro =>
                                  {
                                      var detailAttr = pro.GetCustomAttribute(typeof(DetailPropertyAttribute));
                                      return detailAttr != null;
                                  });
            if (ShowKeyProfile)
            {
                properties = properties.Where(pro =>
                {
                    var keyProfileAttrs = pro.GetCustomAttribute(typeof(KeyProfileAttribute));
                    return keyProfileAttrs != null;
                });
            }
            return properties;
        }

        private void AddItem(Tuple<PropertyInfo, DetailPropertyAttribute> property, int position)
        {
            var title = property.Item2.Name;
            var val = property.Item1.GetValue(Model);
            var content = string.Empty;

            if (val != null)
            {
                content = property.Item2.GetValue(val);
            }

            var lp = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            // Every row except the first gets a 10 dp top margin.
            if (position > 0)
            {
                int topMargin = (int)Android.App.Application.Context.ConvertDpToPx(10);
                lp.TopMargin = topMargin;
            }

            var item = new SectionDetailsItem(_context)
            {
                HasRequired = property.Item2.IsRequired,
                HasWarning = property.Item2.IsWarning,
                Title = title,
                Value = content,
                LayoutParameters = lp
            };

            // The age span is added to 1 January of year 1, and one is subtracted from the
            // resulting year to get whole years. Example: a birth 15 years and 300 days ago lands
            // in year 16, which gives 15, so the warning is set. Assigning Value again reruns the
            // setter with the new HasWarning.
            if (title.Equals(AppResources.DOB) && val is DateTime registeredTime)
            {
                TimeSpan age = (DateTime.Now - registeredTime);
                DateTime newTime = new DateTime(1, 1, 1);
                var yearOfDate = (newTime + age).Year - 1;
                item.HasWarning = yearOfDate <= 15;
                item.Value = content;
            }

            AddView(item);
            _items.Add(item);
        }

        public void Clear()
        {
            foreach (SectionDetailsItem item in _items)
            {
                item.Dispose();
            }

            _items.Clear();
        }

        private void InitViews()
        {
            Orientation = Orientation.Vertical;
        }

        /// <summary>
        /// Finds the ToString overload whose parameter types match the runtime types of parameters.
        /// It returns null when no overload matches, and every element of parameters must be
        /// non-null.
        /// </summary>
        private System.Reflection.MethodInfo GetToStringMethod(object value, object[] parameters)
        {
            Type[] args = parameters.Select(arg => arg.GetType()).ToArray();
            return value.GetType().GetMethod("ToString", args);
        }

        /// <summary>
        /// Disposes the tracked rows before the base view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Clear();
            base.Dispose(disposing);
        }
    }
}
