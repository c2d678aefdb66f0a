using System;
using System.Collections.Generic;
using Dorveza.Core.Definition.Interfaces.Repository;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.Models;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Services;

namespace Zalvenia.ElreRio.Core
{
    /// <summary>
    /// Base of every manager: server work goes through IServiceManager, and what the screens show
    /// offline is kept in the repository. Both are resolved on each use, so a manager always talks
    /// to the ones registered now.
    /// </summary>
    public abstract class BaseManager
    {
        #region Properties

        protected IServiceManager ServiceManager => ServiceLocator.Current.GetInstance<IServiceManager>();

        protected IRepository Repository => ServiceLocator.Current.GetInstance<IRepository>();

        /// <summary>
        /// Null when no dialog service is registered, as in a process without screens.
        /// </summary>
        protected IDialogServiceEx DialogService => SimpleIoc.Default.IsRegistered<IDialogServiceEx>() ? ServiceLocator.Current.GetInstance<IDialogServiceEx>() : null;

        #endregion

        #region Local store

        /// <summary>
        /// The stored items that pass the filter (all when it is null); never null.
        /// </summary>
        protected List<T> GetLocal<T>(Func<T, bool> filter = null) where T : class, IEntity, new()
        {
            var items = filter == null ? Repository.GetAll<T>() : Repository.GetList(filter);
            return items ?? new List<T>();
        }

        /// <summary>
        /// Replaces the stored items that pass the filter (all when it is null) with the given
        /// list, so the store matches the server. Returns the given list.
        /// </summary>
        protected List<T> ReplaceLocal<T>(List<T> items, Func<T, bool> filter = null) where T : class, IEntity, new()
        {
            if (filter == null)
            {
                Repository.DeleteAll<T>();
            }
            else
            {
                Repository.DeleteList(Repository.GetList(filter));
            }
            if (items != null && items.Count > 0)
            {
                // A row id left from an earlier save would make Save update a row deleted above,
                // so each item is inserted anew.
                items.ForEach(item => item.Id = 0);
                Repository.Save(items);
            }
            return items;
        }

        #endregion
    }
}
