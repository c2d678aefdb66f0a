/*
 * Base repository over a sqlite-net SQLiteConnection that the ISQLite service opens for
 * DatabaseName; the constructor then calls CreateSchema so a subclass can create its tables. Every
 * data method except GetTableQuery runs under one static lock shared by all repository instances,
 * so work on any repository is serialized. Rows are found by IEntity.Id, and Save chooses update
 * or insert by whether Id is zero. The virtual reads, single Save and list Update are where
 * SecureSQLiteRepository adds decryption and encryption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Dorveza.Core.Models;
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.Definition.Interfaces.Repository;

namespace Dorveza.Core.Repository
{
    public abstract class SQLiteRepository : IRepository, IDisposable
    {
        /// <summary>
        /// Monitor locks are reentrant, so Save(list) calling Save(item) and Update(items, filter)
        /// calling Update(items) do not deadlock.
        /// </summary>
        protected static object _locker = new object();
        protected SQLiteConnection _db;

        #region Public methods

        /// <summary>
        /// DatabaseName and CreateSchema are called from here, before any subclass constructor body
        /// runs, so overrides must not rely on subclass fields.
        /// </summary>
        public SQLiteRepository()
        {
            _db = ServiceLocator.Current.GetInstance<ISQLite>().GetConnection(DatabaseName);
            CreateSchema(_db);
        }

        public virtual string DatabaseName
        {
            get
            {
                return "appdata.db";
            }
        }

        public TableQuery<T> GetTableQuery<T>() where T : class, IEntity, new()
        {
            return _db.Table<T>();
        }

        /// <summary>
        /// An id of 0 returns the table's first row; otherwise it returns the row with that Id, or
        /// null when none matches.
        /// </summary>
        public virtual T Get<T>(int id = 0) where T : class, IEntity, new()
        {
            lock (_locker)
            {
                return id == 0 ?
                _db.Table<T>().FirstOrDefault() :
                _db.Table<T>().FirstOrDefault(x => x.Id == id);
            }
        }

        /// <summary>
        /// The filter is a Func, not an expression, so rows are read from the table and tested in
        /// memory rather than in SQL.
        /// </summary>
        public virtual T Get<T>(Func<T, bool> filter) where T : class, IEntity, new()
        {
            lock (_locker)
            {
                return _db.Table<T>().FirstOrDefault(filter);
            }
        }

        public virtual T GetLast<T>() where T : class, IEntity, new()
        {
            lock (_locker)
            {
                return _db.Table<T>().LastOrDefault();
            }
        }

        public virtual List<T> GetAll<T>() where T : class, IEntity, new()
        {
            lock (_locker)
            {
                return new List<T>(_db.Table<T>().Select(i => i).ToList());
            }
        }

        public virtual List<T> GetList<T>(Func<T, bool> filter) where T : class, IEntity, new()
        {
            lock (_locker)
            {
                return new List<T>(_db.Table<T>().Where(filter).ToList());
            }
        }

        //Save a single item
        public virtual int Save<T>(T item) where T : class, IEntity, new()
        {
            // Null returns -1. A non-zero Id is updated and that Id is returned. A zero Id is
            // inserted, and the method returns Insert's result, which in sqlite-net is the number
            // of rows added rather than the new key.
            lock (_locker)
            {
                if (item != null)
                {
                    if (item.Id != 0)
                    {
                        _db.Update(item);
                        return item.Id;
                    }
                    else
                    {
                        return _db.Insert(item);
                    }
                }
                return -1;
            }
        }

        /// <summary>
        /// All items are saved in one transaction; an item whose save throws is skipped and the
        /// rest are still committed. It calls the virtual single Save, so subclass handling applies
        /// to each item.
        /// </summary>
        public void Save<T>(IList<T> items) where T : class, IEntity, new()
        {
            lock (_locker)
            {
                _db.BeginTransaction();
                foreach (var item in items)
                {
                    try
                    {
                        Save<T>(item);
                    }
                    catch { }
                }

                _db.Commit();
            }
        }
 
        public int Delete<T>(object id) where T : class, IEntity, new()
        {
            lock (_locker)
            {
                return _db.Delete<T>(id);
            }
        }

        public void DeleteByCount<T>(int count) where T : class, IEntity, new()
        {
            lock (_locker)
            {
                // Each pass deletes the current first row. For example, count 3 on a two-row table
                // removes both rows and the third pass finds nothing. A count of zero or less
                // deletes nothing.
                for (int i = 0; i < count; i++)
                {
                    var item = _db.Table<T>().FirstOrDefault();
                    if (item != null)
                    {
                        _db.Delete<T>(item.Id);
                    }
                }
            }
        }

        public void Execute(string query)
        {
            lock (_locker)
            {
                _db.Execute(query);
            }
        }

        /// <summary>
        /// The filter picks from the given in-memory list, not the table. This overload is not
        /// virtual; it passes the matches to the virtual Update, so subclass handling applies.
        /// </summary>
        public void Update<T>(IList<T> items, Func<T, bool> filter) where T : IEntity, new()
        {
            lock (_locker)
            {
                var list = items.Where(filter).ToList();
                if (list != null && list.Count > 0)
                {
                    Update<T>(list);
                }
            }
        }

        public virtual void Update<T> (IList<T> items) where T : IEntity
        {
            lock (_locker)
            {
                if (items != null && items.Count > 0)
                {
                    _db.UpdateAll(items);
                }
            }
        }

        /// <summary>
        /// Deletes by each item's Id, one statement per item, without a transaction.
        /// </summary>
        public void DeleteList<T>(IList<T> items) where T : IEntity, new()
        {
            lock (_locker)
            {
                if (items != null && items.Count > 0)
                {
                    foreach (var item in items)
                    {
                        _db.Delete<T>(item.Id);
                    }
                }
            }
        }

        public int DeleteAll<T> () where T : class, IEntity, new()
        {
            lock (_locker)
            {
                return _db.DeleteAll<T>();
            }
        }

        public int Delete(object objectToDelete)
        {
            lock (_locker)
            {
                return _db.Delete(objectToDelete);
            }
        }
        #endregion

        protected abstract void CreateSchema(SQLiteConnection conn);

        public void Dispose()
        {
        }
    }
}
