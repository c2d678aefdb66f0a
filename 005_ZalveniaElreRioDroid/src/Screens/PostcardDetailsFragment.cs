using System;
using System.Collections.Generic;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using FFImageLoading;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
	/// <summary>
	/// Shows one postcard. Image files load into the single header image, and every other file
	/// becomes a tappable text row added to the content layout.
	/// </summary>
	public class PostcardDetailsFragment : BaseFragmentWithDynamicHeader<CommonHeader, PostcardDetailsViewModel>
	{
		readonly List<Android.Views.View> _fileViews = new List<Android.Views.View>();
        global::FFImageLoading.Views.ImageViewAsync _postCardImage;

        public global::FFImageLoading.Views.ImageViewAsync PostCardImage => _postCardImage ??
        (_postCardImage = FindViewById<global::FFImageLoading.Views.ImageViewAsync>(Resource.Id.PostcardDetailImageView));

        LinearLayout _contentView;

		public LinearLayout ContentView => _contentView ?? (_contentView = FindViewById<LinearLayout>(Resource.Id.PostcardContent));

		AppCompatTextView _titleTextView;

		public AppCompatTextView TitleTextView => _titleTextView ??
            (_titleTextView = FindViewById<AppCompatTextView>(Resource.Id.PostcardDetailTitleTextView));

		AppCompatTextView _contentTextView;

		public AppCompatTextView ContentTextView => _contentTextView ??
            (_contentTextView = FindViewById<AppCompatTextView>(Resource.Id.PostcardDetailContentTextView));

		AppCompatTextView _linkTextView;

		protected AppCompatTextView LinkTextView => _linkTextView ??
            (_linkTextView = FindViewById<AppCompatTextView>(Resource.Id.PostcardDetailURLTextView));

		protected override int LayoutResource => Resource.Layout.PostcardDetailScreenLayout;

		protected override void OnCreatedView(LayoutInflater inflater)
		{
			AddBackButton();
			AddBellButton();

			LinkTextView.Click += (sender, e) => ViewModel.NavigateToContentURLCommand.Execute(null);
		}

		protected override void LoadData(object arg)
		{
			base.LoadData(arg);
			ViewModel.GetPostcardCommand.Execute(arg);
		}

		private void AddBackButton()
		{
			var backButton = ZalveniaHeaderItem.CreateImageButton
				(Activity, Resource.Drawable.back_icon, () => { Navigator.GoBack(); });
			var items = new List<ZalveniaHeaderItem>
			{
				backButton
			};
			HeaderView.SetLeftItems(items);
		}

		private void AddBellButton()
		{
			HeaderView.IsAddNotificationBell = true;
			HeaderView.OnNotificationItemClicked = () =>
			{
				Navigator.GoBack();
			};
		}

		protected override void SetBindings()
		{
			// Refills the whole screen each time Postcard changes; a null value, set in OnDestroy,
			// is ignored.
			Bind(() => ViewModel.Postcard).WhenSourceChanges(() =>
			{
				if (ViewModel.Postcard != null)
				{
					ProcessData(ViewModel.Postcard);
				}
			}).AttachTo(_bindings);
		}

		/// <summary>
		/// The method is async void because it awaits image loads inside the loop. File rows that
		/// come after an image are only added once that image has finished loading or failed.
		/// </summary>
		private async void ProcessData(Core.Models.Postcard postcard)
		{
			TitleTextView.Text = postcard.Title;

			if (!string.IsNullOrEmpty(postcard.Content))
			{
				// Html.FromHtml with a mode flag exists from API 24; older versions use the
				// one-argument overload. Both give plain text, so markup formatting is dropped.
				if ((int)Build.VERSION.SdkInt < 24)
				{
					ContentTextView.Text = Html.FromHtml(postcard.Content).ToString();
				}
				else
				{
					ContentTextView.Text = Html.FromHtml(postcard.Content, FromHtmlOptions.ModeLegacy).ToString();
				}
			}
			LinkTextView.Text = postcard.UrlContent;
			// Removes the rows from the previous load so that a refresh does not duplicate
			// attachments.
			Clear();

			// A 10 dp top and bottom margin, converted to pixels. These params are not applied to
			// the rows added below.
			var vLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 
			                                                  ViewGroup.LayoutParams.WrapContent);
            vLayoutParams.SetMargins(0, (int)UnitConverter.ConvertDpToPx(Activity, 10f), 0,
                                     (int)UnitConverter.ConvertDpToPx(Activity, 10f));

			foreach (var postcardFile in postcard.PostCardFiles)
			{
				// Every image file targets the same view, so with several images the last one to
				// load successfully is shown.
				if (postcardFile.PostcardFileType == PostcardFileType.Image)
				{
                    try
                    {
                        PostCardImage.SetWillNotCacheDrawing(true);
                        await ImageService.Instance.LoadUrl(postcardFile.FileUrl).IntoAsync(PostCardImage);
                    }
                    catch (Exception) 
                    {
                        // A failed load clears the image instead of leaving the previous
                        // postcard's picture.
                        PostCardImage.SetImageBitmap(null);
					}
                }
				else
				{
                    var textView = new global::Android.Support.V7.Widget.AppCompatTextView(Activity)
					{
						Text = postcardFile.PostcardFileName
					};
					textView.SetTextColor(Dorveza.Droid.Helpers.ColorUtils.FromHex(App.Instance.Configs.MainColor1));
					textView.SetTypeface(TypefaceManager.Instance.GetFont(Activity, "Fonts/OpenSans-Regular.ttf"), Android.Graphics.TypefaceStyle.Normal);
					// The lambda captures this iteration's postcardFile, so each row opens its own
					// file.
					textView.Click += (sender, e) => ViewModel.NavigateToExternalCommand.Execute(postcardFile.FileUrl);

					_fileViews.Add(textView);
					ContentView.AddView(textView);
				}
			}
		}

		private void Clear()
		{
			foreach (var fileView in _fileViews)
			{
				ContentView.RemoveView(fileView);
				fileView.Dispose();
			}
			_fileViews.Clear();
		}

		public override void OnDestroy()
		{
			// Clearing Postcard lets the binding skip rendering when the view model is reused and
			// a new postcard is loaded.
			ViewModel.Postcard = null;
			base.OnDestroy();
		}

		public override void OnRefreshScreen(object parameter)
		{
			LoadData(parameter);
		}
	}
}
