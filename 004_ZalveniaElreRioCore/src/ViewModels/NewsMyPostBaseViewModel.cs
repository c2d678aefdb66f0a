/*
 * Shared base for the add and edit post view models. Subclasses supply PublishPost and
 * OnPublishNewsPostCompleted, and SyncPublishPostCommand wraps PublishPost, so both screens
 * publish through the same command path. NewsManager is resolved from the service locator on first
 * use and then cached.
 */
using System.Collections.Generic;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public abstract class NewsMyPostBaseViewModel : BaseViewModel
    {
        RelayCommand<NewsPost, NewPromotion> _syncPublishPostCommand;
        private NewsManager _newsManager;

        public abstract NewPromotion PublishPost(NewsPost post);

        public NewsManager NewsManager => _newsManager ?? (_newsManager = ServiceLocator.Current.GetInstance<NewsManager>());

        public List<byte[]> Attachments { get; set; } = new List<byte[]>();

        protected RelayCommand<NewsPost, NewPromotion> SyncPublishPostCommand => _syncPublishPostCommand ?? (_syncPublishPostCommand = new RelayCommand<NewsPost, NewPromotion>(PublishPost));

        public abstract void OnPublishNewsPostCompleted(NewPromotion news);
    }
}
