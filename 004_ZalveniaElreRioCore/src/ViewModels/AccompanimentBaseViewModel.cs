/*
 * Shared base for the add and edit accompaniment view models. It holds the Accompaniment being
 * edited, resolves AccompanimentManager lazily from the service locator, and exposes two
 * validation patterns and a Relationships dictionary that LoadRelationships receives during
 * construction.
 */
using Dorveza.Core.ViewModels;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class AccompanimentBaseViewModel : BaseViewModel, IRelationshipObject
    {
        #region Managers

        private AccompanimentManager _accompanimentManager;
        public AccompanimentManager AccompanimentManager
        {
            // Resolved on first access and cached, so every later call reuses the same instance.
            get { return _accompanimentManager ?? (_accompanimentManager = ServiceLocator.Current.GetInstance<AccompanimentManager>()); }
        }
        #endregion

        #region Properties

        public Accompaniment Accompaniment { get; set; }

        /// <summary>
        /// Validating email address.
        /// </summary>
        public readonly string EmailValidationPattern = @"[\w\d.+]+@[\w\d]+(?:\.[a-z]{2,4}){1,2}";

        /// <summary>
        /// Validating NRIC/FIN
        /// </summary>
        public readonly string NRICValidationPattern = @"[a-zA-Z]\d{7}[a-zA-Z]";
        /// <summary>
        /// Matches a letter, seven digits and a letter, nine characters in all, per the pattern
        /// above.
        /// </summary>
        public Dictionary<Relationship, RelationshipInfo> Relationships { get; } = new Dictionary<Relationship, RelationshipInfo>();

        #endregion

        #region Methods

        public AccompanimentBaseViewModel()
        {
            // Field initializers run before this body, so the Relationships dictionary already
            // exists, empty, when LoadRelationships gets this instance.
            this.LoadRelationships();
        }
        #endregion
    }
}
