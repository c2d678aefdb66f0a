/*
 * Adds field-level encryption to the repository for entities whose IsProtected is true. Encrypt
 * works on a CloneJson copy so the caller's object keeps its plain values. It replaces each
 * [Secure] property with text from the SimpleCrypto instance, keyed by the attribute's Password
 * or, if that is empty, SecKey. Decrypt changes the loaded object in place. Reads pass through
 * Decrypt, while Save and the list Update pass through Encrypt; Delete, Execute and GetTableQuery
 * bypass both steps.
 */
using Dorveza.Core.Helpers.Security;
using Dorveza.Core.Models;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Dorveza.Core.Repository
{
    public abstract class SecureSQLiteRepository : SQLiteRepository
    {
        /// <summary>
        /// Fallback password for [Secure] properties whose attribute names none; subclasses can
        /// override it.
        /// </summary>
        protected virtual string SecKey { get { return "YOUR_SECURE_KEY_PLACEHOLDER"; } }

        private T Encrypt<T>(T model) where T : IEntity
        {
            if (null == model || !model.IsProtected)
                return model;

            var secModel = model.CloneJson();
            // Id is set on the copy so the base Save chooses update or insert as it would for the
            // original.
            secModel.Id = model.Id;

            // Only properties declared on the entity's own class are examined, not inherited ones.
            var pros = secModel.GetType().GetTypeInfo().DeclaredProperties;
            if (null == pros) return model;

            foreach (var p in pros)
            {
                if (p.IsDefined(typeof(SecureAttribute)))
                {
                    // Values go through ToString, with null becoming an empty string, and the
                    // encrypted string is written back, so a [Secure] property must accept a
                    // string.
                    var text = p.GetValue(secModel)?.ToString() ?? string.Empty;
                    var password = p.GetCustomAttribute<SecureAttribute>().Password;

                    if (string.IsNullOrEmpty(password))
                        password = this.SecKey;

                    var secVal = _crypto.Encrypt(text, password);
                    p.SetValue(secModel, secVal);
                }
            }

            return (T)secModel;
        }

        private T Decrypt<T>(T model) where T : IEntity
        {
            if (null == model || !model.IsProtected)
                return model;

            var pros = model.GetType().GetTypeInfo().DeclaredProperties;
            if (null == pros) return model;

            foreach (var p in pros)
            {
                if (p.IsDefined(typeof(SecureAttribute)))
                {
                    var text = p.GetValue(model)?.ToString() ?? string.Empty;
                    var password = p.GetCustomAttribute<SecureAttribute>().Password;

                    if (string.IsNullOrEmpty(password))
                        password = this.SecKey;

                    // If decryption throws, for example with the wrong password, the stored value
                    // is left in the property.
                    try
                    {
                        var decVal = _crypto.Decrypt(text, password);
                        p.SetValue(model, decVal);
                    }
                    catch (Exception) { }
                }
            }

            return model;
        }

        #region implements SQLiteRepository

        public override T Get<T>(int id = 0)
        {
            var model = base.Get<T>(id);
            return this.Decrypt(model);
        }

        public override T Get<T>(Func<T, bool> filter)
        {
            var model = base.Get<T>(filter);
            return this.Decrypt(model);
        }

        public override List<T> GetAll<T>()
        {
            var list = base.GetAll<T>();
            if (null == list)
                return null;

            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                list[i] = this.Decrypt(item);
            }
            return list;
        }

        public override T GetLast<T>()
        {
            var model = base.GetLast<T>();
            return this.Decrypt(model);
        }

        public override List<T> GetList<T>(Func<T, bool> filter)
        {
            var list = base.GetList<T>(filter);
            if (null == list)
                return null;

            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                list[i] = this.Decrypt(item);
            }
            return list;
        }

        public override int Save<T>(T item)
        {
            var secItem = this.Encrypt(item);
            var result = base.Save(secItem);
            // Copies the Id from the saved copy back to the caller's item, so after an insert the
            // item carries any key written to the copy.
            if (item != null)
                item.Id = secItem.Id;
            return result;
        }

        public override void Update<T>(IList<T> items)
        {
            if (null == items)
                return;

            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                // Entries of the caller's list are replaced with the encrypted copies, so the list
                // holds ciphertext afterward.
                items[i] = this.Encrypt(item);
            }

            base.Update(items);
        }

        #endregion

        /// <summary>
        /// One SimpleCrypto per repository; its salt lives in shared settings.
        /// </summary>
        ICrypto _crypto = new SimpleCrypto();
    }
}
