/*
 * Intercepts WebView navigations to Singpass QR-login addresses and hands them to an installed app
 * or to a web login page. A URL is taken over only when its scheme is intent or https, its host is
 * one of three Singpass hosts and its path contains "qrlogin". Other URLs return false and load in
 * the WebView as normal.
 */
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.Webkit;
using Dorveza.Core.Helpers;
using Dorveza.Droid.Helpers;
using Java.Interop;
using Java.Lang;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Droid.Screens;
using Java.Net;
using System;
using Zalvenia.ElreRio.Core.Services;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class SingPassWebviewClient : BaseWebviewClient
    {

        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            // Every navigation is passed to OpenWithSingpassMobile, whose result decides whether
            // the WebView loads the URL.
            var uri = request.Url;
            var isHandled = OpenWithSingpassMobile(uri, view);

            if (isHandled)
                return true;
            
            return false;
        }
        private bool OpenWithSingpassMobile(Android.Net.Uri uri, WebView view)
        {
            System.Console.WriteLine(uri.ToString());
            // The scheme and host checks ignore case, but the "qrlogin" path check below does not.
            if (string.Equals(uri.Scheme, "intent", StringComparison.OrdinalIgnoreCase) || string.Equals(uri.Scheme, "https", StringComparison.OrdinalIgnoreCase))
            {
                if (string.Equals(uri.Host, "singpassmobile.sg", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(uri.Host, "www.singpassmobile.sg", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(uri.Host, "app.singpass.gov.sg", StringComparison.OrdinalIgnoreCase))
                {
                    if (uri.Path.Contains("qrlogin"))
                    {
                        var context = view.Context;
                        var packageManager = context.PackageManager;
                        // This comparison is case-sensitive. A scheme other than lowercase
                        // "intent" that passed the earlier check takes the https branch.
                        if (uri.Scheme.Equals("intent"))
                        {
                            try
                            {
                                // Builds an Intent from the intent: URI text. Malformed text
                                // throws URISyntaxException, which is caught below.
                                var intent = Intent.ParseUri(uri.ToString(), IntentUriType.Scheme);
                                // The browsable category limits matches to activities that accept
                                // browser launches. Clearing the component and selector keeps the
                                // page from naming a specific target.
                                intent.AddCategory(Intent.CategoryBrowsable);
                                intent.SetComponent(null);
                                intent.SetSelector(null);
                                // If no installed activity can handle the intent, the page's
                                // browser_fallback_url extra is loaded in place when it is an
                                // http(s) address; otherwise the web login page is loaded.
                                var resolvedActivity = packageManager.ResolveActivity(intent, 0);
                                if (resolvedActivity != null)
                                {
                                    context.StartActivity(intent);
                                }
                                else
                                {
                                    string fallbackUrl = intent.GetStringExtra("browser_fallback_url");
                                    if (URLUtil.IsNetworkUrl(fallbackUrl))
                                        view.LoadUrl(fallbackUrl);
                                    else
                                        view.LoadUrl("https://app.singpass.gov.sg/qrlogin");
                                }
                            }
                            catch (URISyntaxException)
                            {
                                view.LoadUrl("https://app.singpass.gov.sg/qrlogin");
                            }
                        }
                        else
                        {
                            // An https link is opened as a view intent only if some activity can
                            // take it.
                            var intent = new Intent(Intent.ActionView, uri);
                            if (packageManager.ResolveActivity(intent, 0) != null)
                            {
                                var list = packageManager.QueryIntentActivities(intent, 0);
                                bool hasSingPass = false;
                                // Scans the handlers for the package "sg.ndi.sp" and stops at the
                                // first match.
                                foreach (var item in list)
                                {
                                    if (item.ActivityInfo.PackageName.Equals("sg.ndi.sp"))
                                    {
                                        hasSingPass = true;
                                        break;
                                    }
                                }
                                if (hasSingPass)
                                {
                                    // Pinning the package makes that app open the link instead of
                                    // another handler.
                                    intent.SetPackage("sg.ndi.sp");
                                    context.StartActivity(intent);
                                }
                                else
                                {
                                    // When that package is not among the handlers, the web login
                                    // page loads in place.
                                    view.LoadUrl("https://app.singpass.gov.sg/qrlogin");
                                }
                            }
                            else
                            {
                                view.LoadUrl("https://app.singpass.gov.sg/qrlogin");
                            }
                        }
                        // Every QR-login URL on these hosts returns true, so the WebView never
                        // loads the original address itself.
                        return true;
                    }
                }
            }
            // Any other URL returns false and loads normally.
            return false;
        }
    }
}
