/*
 * View helpers for detaching from a parent, measuring offsets relative to an ancestor, toggling
 * visibility, reading sizes before layout, opening URLs and tearing down a WebView.
 */
using System;

using Android.Content;
using Android.Net;
using Android.Views;
using Android.Webkit;

namespace Dorveza.Droid.Helpers
{
    public static class ViewExtension
    {
        public static void RemoveFromSupperView(this View view)
        {
            // A null view or one without a parent is left alone.
            if (view == null) return;
            ViewGroup parentView = (ViewGroup)view.Parent;
            if (parentView == null) return;
            parentView.RemoveView(view);
        }

        /// <summary>
        /// Adds the Left of the view and of each ancestor below parentView, giving the x offset
        /// inside parentView; e.g. Left 10 inside a child at Left 20 gives 30. Returns 0 when
        /// parentView is not an ancestor.
        /// </summary>
        public static int GetRelativeLeftOfParent(this View view, ViewGroup parentView)
        {
            int left = view.Left;
            var isParent = false;
            while (view.Parent != null && !isParent)
            {
                view = view.Parent as View;
                // The walk stops at the first parent that is not a View, which the final check
                // turns into 0.
                if (view == null) break;
                isParent |= view == parentView;
                if (!isParent)
                {
                    left += view.Left;
                }
            }
            if (isParent)
                return left;

            return 0;
        }

        /// <summary>
        /// Same walk as the left offset but summing Top, e.g. Top 5 inside a child at Top 40 gives
        /// 45.
        /// </summary>
        public static int GetRelativeTopOfParent(this View view, ViewGroup parentView)
        {
            int top = view.Top;
            var isParent = false;
            while (view.Parent != null && !isParent)
            {
                view = view.Parent as View;
                if (view == null) break;
                isParent |= view == parentView;
                if (!isParent)
                {
                    top += view.Top;
                }
            }
            if (isParent)
                return top;

            return 0;
        }

        /// <summary>
        /// Hiding uses Gone, so the view frees its layout space; showing also turns Invisible into
        /// Visible. The setter is skipped when the state already matches.
        /// </summary>
        public static void Hidden(this View view, bool hidden)
        {
            if (view == null)
                return;
            if (hidden)
            {
                if (view.Visibility != ViewStates.Gone)
                    view.Visibility = ViewStates.Gone;
            }
            else
            {
                if (view.Visibility != ViewStates.Visible)
                    view.Visibility = ViewStates.Visible;
            }
        }

        public static int GetHeight(this View view)
        {
            if (view.Height > 0)
            {
                return view.Height;
            }

            // Before layout Height is 0, so the last measured height is used, which stays 0 if the
            // view was never measured.
            return view.MeasuredHeight;
        }

        public static int GetWidth(this View view)
        {
            if (view.Width > 0)
            {
                return view.Width;
            }

            return view.MeasuredWidth;
        }

        public static int GetWidthSpecific(this View view)
        {
            if (view.Width > 0)
            {
                return view.Width;
            }
            // Unlike GetWidth, this measures with spec 0, meaning unspecified, so the view reports
            // its own desired width regardless of parent limits.
            view.Measure(0, 0);
            return view.MeasuredWidth;
        }

        /// <summary>
        /// Open a browser with a url
        /// </summary>
        /// <param name="view"></param>
        /// <param name="url"></param>
        public static void OpenUrl(this View view, string url)
        {
            // Parse or launch failures, e.g. no app able to open the URL, are swallowed; a null
            // view or context does nothing.
            try
            {
                var uri = Android.Net.Uri.Parse(url);
                var intent = new Intent(Intent.ActionView, uri);

                view?.Context?.StartActivity(intent);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Clears the client, history and children, destroys the WebView, then detaches it from its
        /// parent.
        /// </summary>
        public static void Release(this Android.Webkit.WebView webview)
        {
            if (webview != null) webview.SetWebViewClient(null);
            if (webview != null) webview.ClearHistory();
            if (webview != null) webview.RemoveAllViews();
            if (webview != null) webview.Destroy();
            if (webview != null) webview.RemoveFromSupperView();
        }
    }
}
