/*
 * Builds one fragment per SubTabItem by reflection and tracks which pages have had their data
 * loaded. Setting Items sizes the page and loaded-flag arrays to the item count, and GetItem
 * records each created fragment in its slot. ItemSelected then calls OnVisible on that page and
 * calls LoadItemData only on its first selection since Items was last set.
 */
using Android.Support.V4.App;
using Dorveza.Core.Models;
using Dorveza.Droid.Views.Navigator;
using Dorveza.Core.Interfaces.Views;
using Java.Lang;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zalvenia.ElreRio.Droid.Views
{
    public class SubTabViewAdapter : FragmentPagerAdapter
    {
        private ISubTabPage[] _pages;
        private bool[] _isLoadedData;
        private IEnumerable<SubTabItem> _items;

        private Navigator Navigator =>
            ServiceLocator.Current.GetInstance<Dorveza.Core.Interfaces.Views.INavigator>() as Navigator;

        public override int Count => Items == null ? 0 : Items.Count();

        public SubTabViewAdapter(FragmentManager fm) : base(fm)
        {
        }

        public IEnumerable<SubTabItem> Items
        {
            set
            {
                _items = value;
                var count = value != null ? value.Count() : 0;
                // Assigning a new list discards every recorded page and loaded flag; a null list
                // gives empty arrays.
                _pages = new ISubTabPage[count];
                _isLoadedData = new bool[count];
            }

            get => _items;
        }

        public bool IsItemCreated(int position)
        {
            // False until GetItem has run for this position; a position outside the current item
            // count throws.
            return _pages[position] != null;
        }

        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            var content = CreateContentView(position) as Android.Support.V4.App.Fragment;
            // A fragment that does not implement ISubTabPage leaves its slot null, so ItemSelected
            // ignores it.
            _pages[position] = content as ISubTabPage;
            return content;
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            var item = Items.ElementAt(position);
            var charSequence = new Java.Lang.String(item.Title);
            return charSequence;
        }

        public virtual void ItemSelected(SubTabView tabView, int position)
        {
            // A page not created yet is skipped without setting its flag, so its data loads on a
            // later selection.
            if (_pages[position] != null)
            {
                _pages[position].OnVisible();

                if (!_isLoadedData[position])
                {
                    _isLoadedData[position] = true;
                    LoadItemData(position);
                }
            }
        }

        public virtual void LoadItemData(int position)
        {
            var page = _pages[position];
            page?.OnLoadData();
        }

        protected virtual object CreateContentView(int position)
        {
            ConstructorInfo constructor = null;
            var item = Items.ElementAt(position);
            var param = item.Parameters;

            // find constructor with parameter type
            var contentType = Navigator.ScreenTypeOf(item.ContentType);
            if (contentType == null)
            {
                throw new System.Exception("SubTabView: Cannot find constructor with parameter");
            }
            if (param != null)
            {
                // Types come from the argument values at run time, e.g. {5, "a"} looks for a
                // (Int32, String) constructor; a null argument has no type, so the exact lookup is
                // skipped.
                var types = param.ToList()
                                .Select(arg => arg?.GetType()).ToArray();

                if (types.All(t => t != null))
                {
                    constructor = contentType.GetTypeInfo().GetConstructor(types);
                }
            }

            // Cannot find any constructor with parameter, find constructor without parameter
            if (constructor == null)
            {
                constructor = contentType.GetTypeInfo().DeclaredConstructors
                            .FirstOrDefault(c => !c.GetParameters().Any());
                // The empty array matches the parameterless constructor when it is invoked.
                param = new object[0];
            }

            if (constructor == null)
            {
                throw new System.Exception("SubTabView: Cannot find constructor with parameter");
            }

            // GetItem casts this result to Fragment, so a type that is not a support Fragment
            // yields null there.
            var content = constructor.Invoke(param);
            return content;
        }
    }
}
