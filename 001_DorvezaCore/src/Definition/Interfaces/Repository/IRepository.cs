using System;
using System.Collections.Generic;
using Dorveza.Core.Models;

namespace Dorveza.Core.Definition.Interfaces.Repository
{
    /// <summary>
    /// Every generic member requires an IEntity with a parameterless constructor.
    /// </summary>
    public interface IRepository : IDisposable
    {
        /// <summary>
        /// Gets the item with the specified id
        /// </summary>
        /// <returns>The single item.</returns>
        /// <param name="id">Identifier.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        T Get<T>(int id = 0) where T : class, IEntity, new();

        /// <summary>
        /// The filter is a delegate, not an expression.
        /// </summary>
        T Get<T>(Func<T, bool> filter) where T : class, IEntity, new();

        /// <summary>
        /// get list of items with the specified filter
        /// </summary>
        /// <returns>The list.</returns>
        /// <param name="filter">Filter.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        List<T> GetList<T>(Func<T, bool> filter) where T : class, IEntity, new();

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns>The all.</returns>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        List<T> GetAll<T>() where T : class, IEntity, new();

        /// <summary>
        /// Saves the item to database and return id for inserted item
        /// </summary>
        /// <returns>The save.</returns>
        /// <param name="item">Item.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        int Save<T>(T item) where T : class, IEntity, new();

        /// <summary>
        /// add new or update item into database 
        /// </summary>
        /// <param name="items">Items.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        void Save<T>(IList<T> items) where T : class, IEntity, new();

        /// <summary>
        /// Delete the item with specified id
        /// </summary>
        /// <returns>The delete.</returns>
        /// <param name="id">Identifier.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        int Delete<T>(object id) where T : class, IEntity, new();

        /// <summary>
        /// Returns an int count; DeleteList returns nothing.
        /// </summary>
        int DeleteAll<T>() where T : class, IEntity, new();

        /// <summary>
        /// Unlike the other members, this one does not require T to be a class.
        /// </summary>
        void DeleteList<T>(IList<T> items) where T : IEntity, new();

        /// <summary>
        /// delete record on table by item
        /// </summary>
        /// <returns>The delete.</returns>
        /// <param name="objectToDelete">Object to delete.</param>
        int Delete(object objectToDelete);
    }
}
