/*
 * Loads, pages, posts and deletes comments for a single post, using the PostType and PostId that
 * subclasses supply. InitCommands builds the private fetch and delete commands that the public
 * commands depend on, so it must run before any of them execute. A first load resets the paging
 * offset and time anchor. Load-more reuses that anchor and advances the offset by the size of the
 * current list. New comments are built by CreateNewComment and handed to CommentManager. Failures
 * set IsServiceFail.
 */
using System;
using System.Collections.Generic;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.Helpers;
using System.Linq;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class InsurerCommentsViewModel : BaseViewModel
    {

        #region Fileds
        private Comment _comment;
        private List<Comment> _comments;
        private List<Comment> _deleteComments;
        /// <summary>
        /// Offset into the server list for the next page, grown by each load-more.
        /// </summary>
        private int _skip;
        /// <summary>
        /// Time anchor sent with every page request so later pages stay relative to the first load.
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
        private RelayCommand<string[]> _deleteCommentsCommand;
        #endregion

        #region Propreties

        /// <summary>
        /// Defaults for the base class, which subclasses override so requests and new comments
        /// target a specific post.
        /// </summary>
        public virtual PostType PostType { get { return PostType.QuoteRequest; } }
        public virtual string PostId { get { return string.Empty; } }
        public virtual string AgentAvatarUrl { get { return String.Empty; } }

        public bool IsServiceFail
        {
            get { return _isServiceFail; }
            set { Set<bool>(() => IsServiceFail, ref _isServiceFail, value); }
        }

        public Comment Comment
        {
            get { return _comment; }
            set { Set<Comment>(() => Comment, ref _comment, value); }
        }

        public List<Comment> Comments
        {
            get { return _comments; }
            set { Set<List<Comment>>(() => Comments, ref _comments, value); }
        }

        public List<Comment> DeletedComments
        {
            get { return _deleteComments; }
            set { Set<List<Comment>>(() => DeletedComments, ref _deleteComments, value); }
        }

        public User CurrentUser
        {
            get { return this.UserManager.CurrentUser; }
        }

        public UserManager UserManager
        {
            // Resolved from the service locator on first access and cached for later calls.
            get { return _userManager ?? (_userManager = ServiceLocator.Current.GetInstance<UserManager>()); }
        }

        public CommentManager CommentManager
        {
            get { return _commentManager ?? (_commentManager = ServiceLocator.Current.GetInstance<CommentManager>()); }
        }

        public Agent Agent { get; set; }

        public bool IsLoadMore { get; set; }

        #endregion

        #region Commands

        public RelayCommand GetCommentsCommand
        {
            get
            {
                return _getCommentsComment ?? (_getCommentsComment = new RelayCommand(() =>
                {
                    // A fresh load starts from offset zero with the current time as the anchor.
                    IsLoadMore = false;
                    _skip = 0;
                    _time = DateTime.UtcNow;
                    _getCommentFromService.ExecuteAsync(
                        this, (comments) =>
                        {
                            Comments = comments;
                            if (Comments != null && Comments.Count > 0)
                            {
                                // After success the anchor becomes the first returned comment's
                                // ModifiedAtUTC, and load-more requests reuse it.
                                _time = Comments[0].ModifiedAtUTC;
                            }

                        }, (exception) =>
                        {
                            IsServiceFail = true;
                        });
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
                    // Example: with 15 comments shown and a skip of 0, the next request uses skip
                    // 15 with the same anchor and page size.
                    _skip += (Comments == null ? 0 : Comments.Count);
                    _getCommentFromService.ExecuteAsync(
                        (comments) =>
                        {
                            // The returned page replaces Comments rather than being merged into it
                            // here.
                            Comments = comments;
                        }, (exception) =>
                        {
                            // Comments is unchanged on failure, so subtracting its count undoes
                            // the increment made before the call.
                            _skip -= (Comments == null ? 0 : Comments.Count);
                            IsServiceFail = true;
                            // MvvmLight's Set raises only when the value changes, so this explicit
                            // raise still notifies when IsServiceFail was already true.
                            RaisePropertyChanged("IsServiceFail");
                        });
                }));
            }
        }

        public RelayCommand<string, string> AddCommentServiceCommand
        {
            get
            {
                return _addCommentServiceCommand ?? (_addCommentServiceCommand =
                    new RelayCommand<string, string>((string message) =>
                    {
                        // Assigning Comment first raises its change notification before the
                        // manager is called, and the manager's result is returned to the caller.
                        this.Comment = CreateNewComment();
                        this.Comment.Content = message;
                        return CommentManager.AddComment(this.Comment);
                    }));
            }
        }

        public RelayCommand<byte[], string> AddCommentFilesServiceCommand
        {
            get
            {
                return _addCommentFilesServiceCommand ?? (_addCommentFilesServiceCommand =
                    new RelayCommand<byte[], string>((byte[] imageData) =>
                    {
                        // Posts an image as a file comment with empty text and a fixed ".png"
                        // attachment type, whatever bytes are passed.
                        Comment = CreateNewComment();
                        Comment.IsFile = true;
                        Comment.ImageData = imageData;
                        Comment.Content = string.Empty;
                        Comment.AttachmentType = ".png";
                        return CommentManager.AddComment(this.Comment);

                    }));
            }
        }

        #endregion

        #region Methods

        protected override void InitCommands()
        {
            _getCommentFromService = new RelayCommandEx<List<Comment>>(() =>
            {
                // Requests a page of 15 comments for this post, using the current anchor and
                // offset at execution time.
                return CommentManager.GetCommentListFromServer(PostType, PostId, _time, 15, _skip);
            });

            _deleteCommentsCommand = new RelayCommand<string[]>((messageIds) =>
            {
                CommentManager.DeleteComments(messageIds);
            });
        }

        public void DeleteComments(string[] commentIds)
        {
            // Deletion only happens after the user confirms the dialog; cancelling does nothing.
            DialogService.ShowMessage(AppResources.DoYouWantToDeleteTheseComments, "", AppResources.ButtonOK, AppResources.ButtonCancel, isOkClick =>
            {
                if (isOkClick)
                {
                    _deleteCommentsCommand.ExecuteAsync(commentIds, this, () =>
                    {
                        // After a successful delete, the matching items are copied into
                        // DeletedComments, and Comments itself is left as it was.
                        var comments = Comments.Where(item => commentIds.Contains(item.CommentId));
                        DeletedComments = comments.ToList();
                    });
                }
            });
        }

        public Comment CreateNewComment()
        {
            // Stamps the comment as customer-authored, not by an agent, with the current UTC time,
            // the subclass's post identity and the signed-in user's avatar.
            var newComment = new Comment()
            {
                CreatedBy = "Customer",
                CreatedAtUTC = DateTime.UtcNow,
                PostType = PostType,
                AvatarUrl = CurrentUser.Avatar,
                PostId = PostId,
                IsCreatedByAgent = false
            };

            return newComment;
        }

        #endregion
    }
}
