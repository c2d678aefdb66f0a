/*
 * Pages through the comment thread of one concierge-and-assistance item and posts new text or
 * image comments to it. GetCommentsCommand starts a fresh fetch and LoadMoreChatMessagesCommand
 * fetches the next page. Both run the single _getCommentFromService command built in InitCommands,
 * which reads the shared _skip and _time fields when it runs, so InitCommands must have run before
 * either command executes. Both add commands build the comment with CreateNewComment and return
 * the string result of CommentManager.AddMyServicesCommentFile.
 */
using System;
using System.Collections.Generic;

using Dorveza.Core.Helpers;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;

using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyServicesCommentViewModel : Dorveza.Core.ViewModels.BaseViewModel
    {
        private Comment _comment;
        private List<Comment> _comments;
        /// <summary>
        /// Offset passed to the server query. It grows by the number of comments on screen for each
        /// further page and is reset to zero on a fresh load.
        /// </summary>
        private int _skip;
        /// <summary>
        /// Time anchor passed with each query. A fresh load sets it to the current UTC time, and
        /// then to the ModifiedAtUTC of the first comment received.
        /// </summary>
        private DateTime _time;
        private bool _isServiceFail;
        private UserManager _userManager;
        private CommentManager _commentManager;

        private RelayCommandEx<List<Comment>> _getCommentFromService;
        private RelayCommand<string, string> _addCommentServiceCommand;
        private RelayCommand<byte[], string> _addCommentFilesServiceCommand;
        private RelayCommand _getCommentsComment;
        private RelayCommand _loadMoreCommentsCommand;

        public ConciergeAndAssistance ConciergeAndAssistance { get; set; }

        public bool IsLoadMore { get; set; }
        public bool IsServiceFail
        {
            get => _isServiceFail;
            set => Set(() => IsServiceFail, ref _isServiceFail, value);
        }


        public Comment Comment
        {
            get => _comment;
            set => Set(() => Comment, ref _comment, value);
        }

        public List<Comment> Comments
        {
            get => _comments;
            set => Set(() => Comments, ref _comments, value);
        }

        public User CurrentUser => UserManager.CurrentUser;

        public UserManager UserManager
        {
            // Resolved from the service locator on first access and cached in the field from then
            // on; CommentManager below works the same way.
            get => _userManager ?? (_userManager = ServiceLocator.Current.GetInstance<UserManager>());
        }

        public CommentManager CommentManager
        {
            get => _commentManager ?? (_commentManager = ServiceLocator.Current.GetInstance<CommentManager>());
        }

        public RelayCommand GetCommentsCommand
        {
            get
            {
                return _getCommentsComment ?? (_getCommentsComment = new RelayCommand(() =>
                {
                    // Reset paging before the fetch, because the query lambda reads _skip and
                    // _time only when it runs.
                    IsLoadMore = false;
                    _skip = 0;
                    _time = DateTime.UtcNow;
                    _getCommentFromService.ExecuteAsync(this, comments =>
                    {
                        Comments = comments;
                        if (Comments != null && Comments.Count > 0)
                        {
                            // Later queries use the first comment's modified time instead of the
                            // request time. For example, if the first comment was modified at
                            // 10:00 UTC, the next page is queried with 10:00.
                            _time = Comments[0].ModifiedAtUTC;
                        }
                    }, exception =>
                    {
                        // Flags the failure for the view; Comments keeps whatever it held before.
                        IsServiceFail = true;
                        RaisePropertyChanged(nameof(IsServiceFail));
                    }, true);
                }));
            }
        }

        public RelayCommand LoadMoreChatMessagesCommand
        {
            get
            {
                return _loadMoreCommentsCommand ?? (_loadMoreCommentsCommand = new RelayCommand(() =>
                {
                    IsLoadMore = true;
                    // Moves the offset past what is shown. With 15 comments loaded, _skip goes
                    // from 0 to 15; a null list adds nothing.
                    _skip += Comments == null ? 0 : Comments.Count;

                    _getCommentFromService.ExecuteAsync(obj =>
                    {
                        // The received page is assigned to Comments, so the next load-more adds
                        // this page's count to _skip.
                        Comments = obj;
                    }, exception =>
                    {
                        // Comments is unchanged on failure, so subtracting the same count undoes
                        // the increment above (15 back to 0), and a retry asks for the same page.
                        _skip -= Comments == null ? 0 : Comments.Count;
                        IsServiceFail = true;
                        RaisePropertyChanged(nameof(IsServiceFail));
                    }, true);
                }));
            }
        }

        public RelayCommand<string, string> AddCommentServiceCommand
        {
            get
            {
                return _addCommentServiceCommand ??
                       (_addCommentServiceCommand = new RelayCommand<string, string>(message =>
                       {
                           // Each call replaces Comment with a new instance, so Comment holds the
                           // last comment sent.
                           Comment = CreateNewComment();
                           Comment.Content = message;
                           return CommentManager.AddMyServicesCommentFile(Comment);
                       }));
            }
        }

        public RelayCommand<byte[], string> AddCommentFilesServiceCommand
        {
            get
            {
                return _addCommentFilesServiceCommand ??
                       (_addCommentFilesServiceCommand = new RelayCommand<byte[], string>(imageData =>
                       {
                           Comment = CreateNewComment();
                           // An image comment carries its bytes in ImageData, has an empty
                           // Content, and always gets the .png attachment type, whatever the bytes
                           // hold.
                           Comment.IsFile = true;
                           Comment.ImageData = imageData;
                           Comment.Content = string.Empty;
                           Comment.AttachmentType = ".png";
                           return CommentManager.AddMyServicesCommentFile(Comment);
                       }));
            }
        }
        protected override void InitCommands()
        {
            // Requests pages of 15 for the current item's id, which is null if
            // ConciergeAndAssistance is not set. _time and _skip are read each time the command
            // executes, not captured here.
            _getCommentFromService = new RelayCommandEx<List<Comment>>(() =>
                CommentManager.GetMyServiceCommentListFromServer(ConciergeAndAssistance?.ConciergeAndAssistanceId,
                    _time,
                    15,
                    _skip)
            );
        }

        /// <summary>
        /// Builds an unsent customer comment stamped with the current UTC time and the current
        /// user's avatar. CurrentUser must be non-null here.
        /// </summary>
        public Comment CreateNewComment()
        {
            return new Comment
            {
                MyServicesId = ConciergeAndAssistance?.ConciergeAndAssistanceId,
                CreatedBy = "Customer",
                CreatedAtUTC = DateTime.UtcNow,
                AvatarUrl = CurrentUser.Avatar,
                IsCreatedByAgent = false
            };
        }
    }
}
