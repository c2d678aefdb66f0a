/*
 * Holds a row of attachment tiles in a horizontally scrolling strip and keeps three collections in
 * step: the children of the inner horizontal LinearLayout, the _itemViews list and the _filesList
 * of models. AddItemView appends to all three and wires up each tile's remove and tap handlers,
 * and the remove handler takes the tile out of all three again. Setting Files discards every tile
 * and rebuilds the row from the given list. Downloads lets callers wait for every tile's
 * background fetch before reading FileData or opening files.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Implementations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;


namespace Zalvenia.ElreRio.Droid.Views
{
    public class AttachmentPDFView : HorizontalScrollView
    {
        /// <summary>
        /// The only child of this scroll view; tiles are added to this layout because a
        /// HorizontalScrollView holds a single direct child.
        /// </summary>
        private LinearLayout _itemContainerView;
        private ImageViewerMenuItemAdapter _imageViewerAdapter;
        private readonly List<AttachmentPDFItemView> _itemViews = new List<AttachmentPDFItemView>();
        /// <summary>
        /// Files returns this list itself, so a caller that changes the returned list changes the
        /// models without touching the tiles.
        /// </summary>
        private List<Core.Models.File> _filesList = new List<Core.Models.File>();


        public List<Core.Models.File> Files
        {
            get => _filesList;
            set
            {
                // Null leaves the current tiles in place; an empty list clears them all.
                if (value != null)
                {
                    ReloadAllViews(value);
                }
            }
        }

        public List<byte[]> FileData
        {
            get
            {
                var filesData = new List<byte[]>();
                // Walks the container's children in on-screen order and builds a new list on each
                // read.
                for (int i = 0; i < _itemContainerView.ChildCount; i++)
                {
                    var child = _itemContainerView.GetChildAt(i) as AttachmentPDFItemView;

                    filesData.Add(child.File.Data);
                }

                return filesData;
            }
        }

        /// <summary>
        /// Completes when every tile's download of its file has ended.
        /// </summary>
        public Task Downloads => Task.WhenAll(_itemViews.Select(itemView => itemView.Download));

        public AttachmentPDFView(Context context) : base(context)
        {
            Initialize(context);
        }

        public AttachmentPDFView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public AttachmentPDFView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            InitViews(context);

            _imageViewerAdapter = new ImageViewerMenuItemAdapter();
            _imageViewerAdapter.Context = context;
        }

        private void InitViews(Context context)
        {
            _itemContainerView = new LinearLayout(context)
            {
                Orientation = Orientation.Horizontal
            };

            var itemContainerLayoutParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            AddView(_itemContainerView, itemContainerLayoutParams);
        }

        private void ReloadAllViews(List<Core.Models.File> value)
        {
            // All three collections are emptied before rebuilding, so no tile carries over from
            // the previous list.
            _itemContainerView.RemoveAllViews();
            _itemViews.Clear();
            // value is copied first, since it may be the list that _filesList refers to.
            value = value == null ? null : new List<Core.Models.File>(value);
            _filesList?.Clear();

            if (value != null && value.Count > 0)
            {
                for (int i = 0; i < value.Count; i++)
                {
                    AddItemView(value[i]);
                }
            }
        }

        /// <summary>
        /// The position argument does not choose where the tile goes. The tile is always appended,
        /// and position only replaces the index when deciding whether to add leading padding.
        /// </summary>
        public AttachmentPDFItemView AddItemView(Core.Models.File file, int? position = null)
        {
            var itemView = new AttachmentPDFItemView(Context)
            {
                File = file
            };

            // Captures both this tile and its File, so tapping remove takes out exactly this tile.
            // List.Remove drops the first entry equal to file, which matters if the same File was
            // added twice.
            itemView.OnRemove = new Action(() =>
            {
                _itemContainerView.RemoveView(itemView);
                _itemViews.Remove(itemView);
                _filesList.Remove(file);
            });

            // Example: with two tiles present and no position, index is 2, so the new tile gets
            // left padding. The first tile, at index 0, gets none, which spaces the tiles apart
            // without a gap before the first one.
            int index = position ?? _itemViews.Count;

            itemView.Click += async (object sender, EventArgs e) =>
            {
                // Waits for the tile's background download so that FullPath is filled in when a
                // download was started. A tile that never downloaded holds a completed task and
                // continues at once.
                await itemView.Download;
                // A local copy is preferred and opened through a file request. Only without one is
                // the File's Url passed to the launcher, and with neither the tap does nothing.
                if (!string.IsNullOrEmpty(itemView.File.FullPath))
                {
                    await Launcher.OpenAsync(new OpenFileRequest()
                    {
                        File = new ReadOnlyFile(itemView.File.FullPath)
                    });
                }
                else if (!string.IsNullOrEmpty(itemView.File.Url))
                {
                    await Launcher.OpenAsync(new Uri(itemView.File.Url));
                }

            };

            if (index > 0)
            {
                var width = Context.Resources.GetDimensionPixelSize(Resource.Dimension.MediumDistance);

                itemView.SetPadding(width, 0, 0, 0);
            }

            // These three additions belong together: FileData reads the container, Downloads reads
            // _itemViews and Files returns _filesList.
            _itemContainerView.AddView(itemView);
            _itemViews.Add(itemView);
            _filesList.Add(file);
            return itemView;
        }
    }


}
