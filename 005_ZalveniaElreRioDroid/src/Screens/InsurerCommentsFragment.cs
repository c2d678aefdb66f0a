/*
 * Runs a chat-style comment thread for a view model, keeping a local list of comments that is
 * regrouped by day for InsurerCommentAdapter. Pages loaded through the view model's Comments
 * property are appended to the local list, and the adapter is told how many rows were added. Text
 * or images sent from ChatView are shown at once at the top. The comment's id is filled in later
 * by the service callback. A long press toggles edit mode, and the delete button passes the ids of
 * the checked comments to the view model.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.ViewModels;
using Dorveza.Core.Helpers;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Command;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ChatViewMode = Zalvenia.ElreRio.Droid.Views.ChatViewMode;
using Dorveza.Core.Services;
using Android.Support.V7.App;
using Dorveza.Droid.Views;
using Android.Widget;
using Android.Provider;
using Android.Text;
using Android.Support.Design.Widget;

namespace Zalvenia.ElreRio.Droid.Screens
{
	public abstract class InsurerCommentsFragment<TViewModel> : BaseFragment<TViewModel>, ISubTabPage where TViewModel : InsurerCommentsViewModel
	{
		/// <summary>
		/// Section titles and grouping both use the comment's UTC creation time in this format, so
		/// each section holds one UTC day.
		/// </summary>
		private const string DateFormat = "dd-MM-yyyy";
		private InsurerCommentAdapter _adapter;
		private ChatView _commentChatView;
		/// <summary>
		/// Local mirror of the shown comments. New comments are inserted at the front and loaded
		/// pages are appended, which is why the newest comments sit at the top.
		/// </summary>
		private readonly List<Comment> _comments = new List<Comment>();

		protected override int LayoutResource => Resource.Layout.fragment_comments;
		private ChatView CommentChatView => _commentChatView ?? (_commentChatView = FindViewById<ChatView>(Resource.Id.fragment_comments_chatView));

        public override void OnResume()
        {
            base.OnResume();
            // Load more is enabled again on every resume, including after a service failure turned
            // it off.
            CommentChatView.LoadMoreEnabled = true;
        }

        protected override void OnCreatedView(Android.Views.LayoutInflater inflater)
		{
			InitEvents();
		}

		private void InitEvents()
		{
			CommentChatView.OnTextSent += OnCommentSent;
			CommentChatView.OnImageSent += OnImageSent;
			CommentChatView.OnLoadMore += OnLoadMore;
			CommentChatView.OnDeleteButtonPress += OnMessageChatViewDeleteButtonPress;
			CommentChatView.OnCancelButtonPress += OnMessageChatViewCancelButtonPress;
			(ViewModel as BaseViewModel).PropertyChanged += OnViewModelPropertyChanged;
		}

		private void OnMessageChatViewCancelButtonPress(object sender, EventArgs e)
		{
			UpdateUIMode(ChatViewMode.Normal);
		}

		private void OnMessageChatViewDeleteButtonPress(object sender, EventArgs e)
		{
			var selectedMessages = _comments
				.Where(message => message.IsSelected);

			var ids = selectedMessages.Select(message => message.CommentId).ToArray();
			ViewModel.DeleteComments(ids);
		}

		private void OnImageSent(object sender, byte[] e)
		{
			// Image comments have empty text and a fixed ".png" attachment type, which the adapter
			// checks to decide whether the comment is an image.
			var comment = ViewModel.CreateNewComment();
            comment.IsFile = true;
            comment.ImageData = e;
			comment.Content = string.Empty;
			comment.AttachmentType = ".png";
			ViewModel.Comments.Add(comment);

			UpdateChatMessage(comment);

			// The comment is already shown with no server id, and the callback sets CommentId once
			// the upload returns.
			ViewModel.AddCommentFilesServiceCommand.ExecuteAsync(
				e,
				result => comment.CommentId = result);
		}

		private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(InsurerCommentsViewModel.Comments):
					UpdateComments(ViewModel.Comments);
					break;

				case nameof(InsurerCommentsViewModel.IsServiceFail):
					CommentChatView.LoadMoreEnabled = false;
					break;

				case nameof(InsurerCommentsViewModel.DeletedComments):
					// Deletions arrive from the view model as a list of removed comments.
					DeleteChatMessages(ViewModel.DeletedComments);
					break;

				default:
					break;
			}
		}

		private void DeleteChatMessages(List<Comment> deletedComments)
		{
			if (_adapter == null)
				_adapter = new InsurerCommentAdapter(Application.Context)
				{
					OnItemLongClick = OnItemLongClick
				};

			if (deletedComments != null)
			{
				// Except relies on Comment equality to match the deleted comments against the
				// local list. Every group is then rebuilt and the whole list refreshed.
				var remainMessages = _comments.Except(deletedComments).ToList();
				_comments.Clear();
				_comments.AddRange(remainMessages);
			}

			var groups = GroupComment(_comments);
			_adapter.Data = groups;
			_adapter.NotifyDataSetChanged();
		}

		private void OnItemLongClick(Comment comment)
		{
			switch (CommentChatView.Mode)
			{
				case ChatViewMode.Normal:
					UpdateUIMode(ChatViewMode.Edit);
					break;
				case ChatViewMode.Edit:
					UpdateUIMode(ChatViewMode.Normal);
					break;
			}
		}

		private void UpdateUIMode(ChatViewMode mode)
		{
			switch (mode)
			{
				case ChatViewMode.Normal:
					// The adapter flag reaches each row only when that row is next bound.
					_adapter.IsEditMode = false;
					CommentChatView.Mode = ChatViewMode.Normal;
					break;
				case ChatViewMode.Edit:
					_adapter.IsEditMode = true;
					CommentChatView.Mode = ChatViewMode.Edit;
					break;
			}
		}

		private void UpdateComments(List<Comment> comments)
		{
			if (_adapter == null)
				_adapter = new InsurerCommentAdapter(Application.Context)
				{
					OnItemLongClick = OnItemLongClick
				};

            CommentChatView.LoadMoreEnabled = true;

            var oldCount = _adapter.ItemCount;

			if (comments != null)
			{
				foreach (var comment in comments)
				{
					// Any comment not created by the current user is treated as the agent's. That
					// choice decides both the avatar and the row layout.
					comment.IsCreatedByAgent = !comment.CreatedBy.Equals(ViewModel.CurrentUser.UserId);
					comment.AvatarUrl = comment.IsCreatedByAgent
						? ViewModel.AgentAvatarUrl
						: ViewModel.CurrentUser.Avatar;
				}

				_comments.AddRange(comments);
			}

			var groups = GroupComment(_comments);
			_adapter.Data = groups;
			var newCount = _adapter.ItemCount;

			// A zero old count means the adapter has not been attached yet. An unchanged count
			// means the page added no rows, so paging is switched off.
			if (oldCount == 0)
			{
				CommentChatView.Adapter = _adapter;
			}
			else if (oldCount != 0 && newCount > oldCount)
			{
				// Appended pages land after the existing rows, and the start index is the old
				// count. For example, old 10 and new 14 reports 4 rows inserted from
				// position 10.
				_adapter.NotifyItemRangeInserted(oldCount, newCount - oldCount);
			}
			else if (newCount == oldCount)
			{
				CommentChatView.LoadMoreEnabled = false;
			}
		}

		private IEnumerable<GroupSections<Comment>> GroupComment(List<Comment> comments)
		{
			// Sections follow the first-seen order of each day string. For example, comments on
			// days A, A and B give section A with two items, then section B with one. The query is
			// lazy and is evaluated again each time the adapter enumerates it.
			var result = comments
				.Select(arg => arg.CreatedAtUTC.ToString(DateFormat))
				.Distinct()
				.Select(arg =>
				{
					var groupSection = new GroupSections<Comment>
					{
						Group = new Group
						{
							Title = arg
						},

						Items = comments
									.Where(arg1 => arg1.CreatedAtUTC.ToString(DateFormat).Equals(arg))
									.ToSmartCollection()
					};

					return groupSection;
				});

			return result;
		}

		private void OnLoadMore(object sender, EventArgs e)
		{
			ViewModel.LoadMoreChatMessagesCommand.Execute(null);
		}

		private void OnCommentSent(object sender, string e)
		{
			var comment = ViewModel.CreateNewComment();
			comment.Content = e;
			ViewModel.Comments.Add(comment);

			UpdateChatMessage(comment);

			ViewModel.AddCommentServiceCommand.ExecuteAsync(e, commentId => comment.CommentId = commentId);
		}

		private void UpdateChatMessage(Comment comment)
		{
			// Adapter data and notifications are changed on the UI thread.
			Activity.RunOnUiThread(() =>
			{
				if (_adapter == null)
				{
					_adapter = new InsurerCommentAdapter(Application.Context);
					CommentChatView.Adapter = _adapter;
				}

				var groups = _adapter.Data?.ToList();
				groups = InsertNewComment(groups, comment);
                _adapter.Data = groups;

                // The first comment in an empty thread also creates the first section, so the
                // whole list is refreshed. Otherwise the row at the top, and the header of a new day
                // below it, are reported and the view scrolls to it.
                if (groups.Count() == 1 && groups.ElementAt(0).Items.Count == 1)
                {
                    _adapter.NotifyDataSetChanged();
                }
                else
                {
                    _adapter.NotifyItemRangeInserted(0, groups.ElementAt(0).Items.Count == 1 ? 2 : 1);

                    CommentChatView.ScrollToItem(0, true);
                }
                
                // The comment joins the local list only after it is shown, so later regrouping and
                // deletion include it.
                _comments.Insert(0, comment);
			});
		}

		private List<GroupSections<Comment>> InsertNewComment(List<GroupSections<Comment>> groups, Comment comment)
		{
			if (groups == null)
				groups = new List<GroupSections<Comment>>();

			var dateString = comment.CreatedAtUTC.ToString(DateFormat);
			// GroupComment makes titles distinct, so at most one existing section can match the
			// day.
			var oldGroup = groups.SingleOrDefault(arg => arg.Group.Title.Equals(dateString));

			if (oldGroup != null)
			{
				var items = oldGroup.Items;
				// A comment from an existing day goes to the front of that section. A new day gets
				// a new section at the front of the list.
				items.Insert(0, comment);
				oldGroup.Items = items;
			}
			else
			{
				var newGroup = new GroupSections<Comment>
				{
					Group = new Group
					{
						Title = dateString
					},
					Items = new SmartCollection<Comment> { comment }
				};
				groups.Insert(0, newGroup);
			}

			return groups;
		}

		protected override void SetBindings()
		{
		}

		protected override void Dispose(bool disposing)
		{
			CommentChatView.OnTextSent -= OnCommentSent;
			CommentChatView.OnLoadMore -= OnLoadMore;
			(ViewModel as BaseViewModel).PropertyChanged -= OnViewModelPropertyChanged;

			base.Dispose(disposing);
		}

		public void OnVisible()
		{
		}

		public void OnLoadData()
		{
			// Starts loading the first page of comments. The results come back through the
			// Comments property change.
			ViewModel.GetCommentsCommand.Execute(null);
		}
	}
}
