/*
 * Keeps a paged list of publications for a view. A refresh first shows what the local store holds,
 * then asks the server through HomeManager and saves the server's answer locally; load-more asks
 * for the next page. The fields skip and time are shared state that the single service command
 * reads whenever it runs, so each caller sets them before executing it. Results go into the
 * collection under the base class's lock, and failures raise IsServiceFail.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using System;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class PublicationsViewModel : BaseViewModel
    {
        /// <summary>
        /// Page size passed to the server on every request.
        /// </summary>
        public readonly int PublicationsNumber = 5;
        SmartCollection<NewPromotion> newPromotions = new SmartCollection<NewPromotion>();
        public new string AgentId { get; set; }
        public SmartCollection<NewPromotion> Publications
        {
            get { return newPromotions; }
            set { Set(() => Publications, ref newPromotions, value); }
        }

        HomeManager homeManager;
        /// <summary>
        /// Resolved from the service locator on first use and cached afterwards.
        /// </summary>
        public HomeManager HomeManager => homeManager ?? (homeManager = ServiceLocator.Current.GetInstance<HomeManager>());

        /// <summary>
        /// Set without change notification; true after a load-more and false after a full refresh.
        /// </summary>
        public bool IsLoadMore { get; private set; }

        bool isServiceFail;
        public bool IsServiceFail
        {
            get { return isServiceFail; }
            set { Set(() => IsServiceFail, ref isServiceFail, value); }
        }

        bool isLoadNewsFinish;
        public bool IsLoadNewsFinish
        {
            get { return isLoadNewsFinish; }
            set { Set(() => IsLoadNewsFinish, ref isLoadNewsFinish, value); }
        }

        public NewsType? NewsType { get; set; }
        public NewsCategory? NewsCategory { get; set; }

        RelayCommand loadMorePublicationsCommand;
        RelayCommandEx<List<NewPromotion>> getPublicationsServiceCommand;
        RelayCommand<string> updateViewOfNews;


        /// <summary>
        /// Offset and reference time for the next server request; the service lambda reads both
        /// when it runs, not when it is built.
        /// </summary>
        int skip;
        DateTime time;
        protected override void InitCommands()
        {
            base.InitCommands();

            loadMorePublicationsCommand = new RelayCommand(() =>
            {
                IsLoadMore = true;
                // Advances the offset by the items now shown, so the server skips what is already
                // listed; with 5 items shown, skip goes from 0 to 5.
                skip += Publications == null ? 0 : Publications.Count;
                getPublicationsServiceCommand.ExecuteAsync(obj =>
                {
                    SetPublications(obj);
                }, (exception) =>
                {
                    // Undoes the advance on failure; if the count is still 5, skip returns from 5
                    // to 0.
                    skip -= Publications == null ? 0 : Publications.Count;
                    IsServiceFail = true;
                    RaisePropertyChanged("IsServiceFail");
                }, true);
            });

            // Created after the load-more command that uses it, which works because that lambda
            // reads this field only when it executes.
            getPublicationsServiceCommand = new RelayCommandEx<List<NewPromotion>>(() =>
            {
                return HomeManager.GetPublicationsFromServer(time, PublicationsNumber, skip, AgentId);
            });

            updateViewOfNews = new RelayCommand<string>(newsId =>
            {
                HomeManager.UpdateViewOfNews(newsId);
            });
        }

        public void LoadMorePublications()
        {
            loadMorePublicationsCommand.Execute(null);
        }

        /// <summary>
        /// Service'den publication verilerini getirir.
        /// </summary>
        public void GetPublicationsFromServer(bool willShowLoading, Action onCompleted = null)
        {
            IsLoadMore = false;
            // A refresh starts from offset zero and, unless cached items exist, from the current
            // UTC time.
            skip = 0;
            time = DateTime.UtcNow;

            // db'den çekiliyor.
            var result = HomeManager.GetPublicationsFromLocal();
            if (result != null && result.Count > 0)
            {
                SetPublications(result);
                // The first cached item's modification date becomes the reference time for the
                // server query.
                time = result[0].ModifiedDate;
            }


            // servisden news listeleri çekiliyor.
            if (willShowLoading)
            {
                // This branch differs from the other only in passing this view model to the
                // command.
                getPublicationsServiceCommand.ExecuteAsync(this, obj =>
                {
                    OnPublicationsReturned(obj);
                    onCompleted?.Invoke();
                }, OnGetServerPublicationsError, true);
            }
            else
            {
                getPublicationsServiceCommand.ExecuteAsync(obj =>
                {
                    OnPublicationsReturned(obj);
                    onCompleted?.Invoke();
                }, OnGetServerPublicationsError, true);
            }
        }

        /// <summary>
        /// webservice'de ki News tablosundaki ViewNumber sayısını artırır.
        /// </summary>
        public void UpdateViewOfNews(string newsId)
        {
            // The null-conditional call does nothing if InitCommands has not yet created the
            // command.
            updateViewOfNews?.ExecuteAsync(newsId);
        }

        void OnGetServerPublicationsError(Exception exception)
        {
            IsLoadNewsFinish = false;
            IsServiceFail = true;
            RaisePropertyChanged("IsServiceFail");
        }

        void OnPublicationsReturned(List<NewPromotion> obj)
        {
            SetPublications(obj);
            // Saves the server list locally, and its first item's date becomes the new reference
            // time; a null or empty list keeps the previous time but still marks loading as
            // finished.
            HomeManager.SaveNewPromotionsToLocal(obj);
            if (obj != null && obj.Count > 0)
                time = obj[0].ModifiedDate;
            IsLoadNewsFinish = true;
        }

        void SetPublications(List<NewPromotion> publications)
        {
            // Holding the base class's _locker keeps two result callbacks from updating the
            // collection at the same time.
            lock (_locker)
            {
                Publications.Reset(publications);
                RaisePropertyChanged("Publications");
            }
        }
    }
}
