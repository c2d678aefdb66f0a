/*
 * Shows the comments for the ConciergeAndAssistance set on the view model as a chat list grouped
 * by day, newest first. Comments loaded by the view model arrive through property-change events,
 * are appended to the local _comments list, and are regrouped by date before being handed to the
 * adapter. Comments the user sends, as text or an image, are put at the top of the adapter at
 * once, before the service command finishes. Both paths keep _comments and the adapter's groups in
 * step. The load-more flag is switched on at resume, and switched off on service failure or when a
 * reload adds no rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content.Res;
using Android.Support.V7.Widget;
using Android.Views;
using Android.App;
using FFImageLoading;

using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Dorveza.Core.Helpers;
using Dorveza.Droid.Views;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Droid.Views;
using GalaSoft.MvvmLight.Messaging;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyServicesCommentFragment : BaseFragment<MyServicesCommentViewModel>, ISubTabPage
    {
        /// <summary>
        /// Each comment's CreatedAtUTC is formatted with this pattern, giving a day key that titles
        /// a group header and matches a comment to its group. Comments from the same calendar day
        /// share one group.
        /// </summary>
        const string DateFormat = "dd-MM-yyyy";
        InsurerCommentAdapter _adapter;

        ChatView _commentChatView;

        ChatView CommentChatView
        {
            get => _commentChatView ?? (_commentChatView = FindViewById<ChatView>(Resource.Id.commentList));
        }

        /// <summary>
        /// Sent comments are inserted at the front of this list, and loaded pages are appended at
        /// the end. The order therefore follows the order of calls.
        /// </summary>
        readonly List<Comment> _comments = new List<Comment>();

        public MyServicesCommentFragment(ConciergeAndAssistance conciergeAndAssistance)
        {
            // The item is set on the view model before any load, so GetCommentsCommand in
            // OnLoadData works with it.
            ViewModel.ConciergeAndAssistance = conciergeAndAssistance;
        }

        protected override int LayoutResource => Resource.Layout.fragment_my_services_comment;

        public override void OnResume()
        {
            base.OnResume();
            // Load-more is re-enabled on every resume, even after a failure or an empty reload
            // switched it off.
            CommentChatView.LoadMoreEnabled = true;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitEvents();
        }

        protected override void SetBindings()
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            CommentChatView.OnTextSent -= OnCommentSent;
            CommentChatView.OnLoadMore -= OnLoadMore;

            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            Messenger.Default.Unregister("sub_tab_change");
        }
        #region Private methods
        void InitEvents()
        {
            CommentChatView.OnTextSent += OnCommentSent;
            CommentChatView.OnLoadMore += OnLoadMore;
            CommentChatView.OnImageSent += OnImageSend;
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        void OnImageSend(object sender, byte[] imageData)
        {
            // The image appears immediately as a local file comment with empty text and a ".png"
            // type. The upload runs afterwards.
            var comment = ViewModel.CreateNewComment();
            comment.IsFile = true;
            comment.ImageData = imageData;
            comment.Content = string.Empty;
            comment.AttachmentType = ".png";

            this.UpdateChatMessage(comment);
            ViewModel.AddCommentFilesServiceCommand.ExecuteAsync(imageData, (result) =>
            {
            });
        }
        void OnCommentSent(object sender, string e)
        {
            var comment = ViewModel.CreateNewComment();
            comment.Content = e;
            // The text appears in the list before the service call completes.
            this.UpdateChatMessage(comment);
            ViewModel.AddCommentServiceCommand.ExecuteAsync(e, (result) =>
            {
            });
        }

        private void UpdateChatMessage(Comment comment)
        {
            // Adapter data changes and notify calls are made on the UI thread, as Android list
            // views require.
            Activity.RunOnUiThread(() =>
            {
                // If no comments have loaded yet, the adapter is created here and attached to the
                // chat view.
                if (_adapter == null)
                {
                    _adapter = new InsurerCommentAdapter(Application.Context);
                    CommentChatView.Adapter = _adapter;
                }
                if (_adapter.Data == null)
                {
                    _adapter.Data = new List<GroupSections<Comment>>();
                }
                // ToList copies the list but not the groups themselves. A comment added to an
                // existing day therefore changes the same group object the adapter already holds.
                var groups = _adapter.Data.ToList();
                groups = InsertNewComment(groups, comment);
                _adapter.Data = groups;
                // The first comment ever gets a full refresh; after that the new row, and the header
                // of a new day below it, are inserted at position 0 and scrolled into view, since the
                // list shows newest first.
                if(groups.Count == 1 && groups[0].Items.Count == 1)
                {
                    _adapter.NotifyDataSetChanged();
                }
                else
                {
                    // Example: if the comment starts a new day, groups[0] holds 1 item, so 2 rows
                    // (the comment and its header) are inserted. Otherwise only 1 row is inserted.
                    _adapter.NotifyItemRangeInserted(0, groups[0].Items.Count == 1 ? 2 : 1);
                    CommentChatView.ScrollToItem(0, true);
                }
                // The local list is updated so that a later UpdateComments regroup still includes
                // the sent comment.
                _comments.Insert(0, comment);
            });
        }

        private List<GroupSections<Comment>> InsertNewComment(List<GroupSections<Comment>> groups, Comment comment)
        {
            if(groups == null)
            {
                groups = new List<GroupSections<Comment>>();
            }
            string dateString = comment.CreatedAtUTC.ToString(DateFormat);

            // Each date title appears in at most one group, because a new group is added only when
            // this lookup finds none. SingleOrDefault would throw on two matches.
            GroupSections<Comment> date = groups.SingleOrDefault(arg => arg.Group.Title.Equals(dateString));
            if (date != null)
            {
                var items = date.Items;
                // The new comment goes to the top of its day's group.
                items.Insert(0, comment);
                date.Items = items;
            }
            else
            {
                var section = new GroupSections<Comment>()
                {
                    Group = new Group()
                    {
                        Title = dateString,
                    }
                };
                var items = new SmartCollection<Comment>();
                items.Add(comment);

                section.Items = items;
                // A new day becomes the first group, matching the newest-first order.
                groups.Insert(0, section);
            }
            return groups;
        }

        void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.Comments):
                     // New comments from the view model are appended and the whole list is
                     // regrouped.
                     UpdateComments(ViewModel.Comments);
                    break;
                case nameof(ViewModel.IsServiceFail):
                    // After a failed service call, scrolling no longer asks for more comments.
                    CommentChatView.LoadMoreEnabled = false;
                    break;
            }
        }

        void OnLoadMore(object sender, EventArgs e)
        {
            ViewModel.LoadMoreChatMessagesCommand.Execute(null);
        }

        private void UpdateComments(List<Comment> comments)
        {
            if(_adapter == null)
            {
                _adapter = new InsurerCommentAdapter(Application.Context);
            }
            CommentChatView.LoadMoreEnabled = true;
            // The row count before regrouping is compared with the count afterwards to decide how
            // to notify the list.
            int originSize = _adapter.ItemCount;
            if (comments != null)
            {
                foreach(var comment in comments)
                {
                    // A comment with any RepliedBy value counts as written by an agent and gets no
                    // avatar. Every other comment shows the current user's avatar.
                    comment.IsCreatedByAgent = string.IsNullOrEmpty(comment.RepliedBy) ? false : true;
                    comment.AvatarUrl = comment.IsCreatedByAgent ? string.Empty : ViewModel.CurrentUser.Avatar;
                }
                _comments.AddRange(comments);
            }

            // The full local list is regrouped on every update, so earlier comments are grouped
            // again along with the new ones.
            var groups = GroupComment(_comments);
            _adapter.Data = groups ?? new List<GroupSections<Comment>>();
            int updatedSize = _adapter.ItemCount;
           
            if (originSize == 0)
            {
                    // On the first load, the adapter is attached to the chat view so the whole
                    // list is drawn at once, with no range notify.
                    CommentChatView.Adapter = _adapter;
            }
            else
            {
                if (originSize != 0 && updatedSize > originSize)
                {
                    // Example: from 10 items to 15, the notify covers 5 rows starting at index 10.
                    _adapter.NotifyItemRangeInserted(originSize, updatedSize - originSize);
                }
                else if (updatedSize == originSize)
                {
                    // If the reload added no rows, there is nothing left to load, so load-more is
                    // switched off until the next resume or update.
                    CommentChatView.LoadMoreEnabled = false;
                }
            }
        }

        private IEnumerable<GroupSections<Comment>> GroupComment(List<Comment> comments)
        {
            // This builds one group per distinct date string. Each group holds that date's
            // comments in their _comments order, so every date requires a scan of the whole list.
            var result = comments.Select(arg =>
            {
                return arg.CreatedAtUTC.ToString(DateFormat);
            })
            .Distinct()
            .Select(arg =>
            {
                var section = new GroupSections<Comment>()
                {
                    Group = new Group()
                    {
                        Title = arg,
                    },
                    Items = comments.Where(arg1 => arg1.CreatedAtUTC.ToString(DateFormat).Equals(arg)).ToSmartCollection()
                };
                return section;
            });
            return result;
        } 
        #endregion

        public void OnVisible()
        {
        }

        public void OnLoadData()
        {
            // This starts the comment load. Results are handled when the view model raises a
            // change on Comments.
            ViewModel.GetCommentsCommand.Execute(null);
        }
    }
}
