/*
 * Portrait activity that shows a web page for its view model, loaded either from PageUrl or from
 * the HTML in PageContent. The view model stays busy from setup until the WebView reports a
 * finished page.
 */
using Android.App;
using Android.Webkit;
using ColoradoRoads.ViewModels;
using MvvmCross.Platform.WeakSubscription;
using MvvmCross.Binding.BindingContext;

namespace ColoradoRoads.Droid.Views
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CommonWebView : BaseActivity<CommonWebViewModel>
    {
        WebView localWebView;

        protected override int LayoutId() { return Resource.Layout.view_common_webview; }

        protected override void InitObjects()
        {
            // Set before the WebView is configured so the busy state covers the whole first load.
            ViewModel.IsBusy = true;

            localWebView = FindViewById<WebView>(Resource.Id.webView1);

            localWebView.Settings.JavaScriptEnabled = true;
            localWebView.SetWebViewClient(new WebViewDelegate { PageLoaded = OnPageLoaded });
        }

        void OnPageLoaded(WebView view)
        {
            if (ViewModel != null)
                ViewModel.IsBusy = false;
        }

        protected override void InitBindings()
        {
            base.InitBindings();

            this.AddLinqBinding(ViewModel, vm => vm.PageUrl, url => { if (url != null) localWebView.LoadUrl(url); });
			// Raw HTML is loaded against a fixed base URL so its relative links resolve there; a
			// null value from either binding is skipped.
			this.AddLinqBinding(ViewModel, vm => vm.PageContent, content => { if (content != null) localWebView.LoadDataWithBaseURL("https://m.roadportal.example", content, "text/html", "UTF-8", "UTF-8"); });
		}

        class WebViewDelegate : WebViewClient
        {
            public System.Action<WebView> PageLoaded;

            public override void OnPageFinished(WebView view, string url)
            {
                PageLoaded?.Invoke(view);
            }

            public override void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error)
            {
                // Cancelling on any certificate error stops that page from loading.
                handler.Cancel();
            }
        }
    }
}
