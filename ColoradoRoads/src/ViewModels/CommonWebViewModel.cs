/*
 * Shows either a web address or a page built from bundled assets, chosen from the Request init
 * data. ObtainAndPrepareDataAsync sets Title, then fills PageUrl or PageContent, and each setter
 * notifies so a bound view loads whichever changes.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.ViewModels
{
	public class Request
	{
		public string Title { get; set; }
		public string Uri { get; set; }
	}

	[Preserve(AllMembers = true)]
	public class CommonWebViewModel : ViewModelBase<Request>
	{
		/// <summary>
		/// Addresses starting with this marker name an asset file instead of a web address.
		/// </summary>
		public const string LocalDataPrefix = "local://";

		public CommonWebViewModel()
		{
			// The menu command only runs Close on this view model.
			ShowMenuCommand = new MvxAsyncCommand(Close);
		}

		private string _pageUrl;

		public string PageUrl
		{
			set
			{
				if (String.Equals(_pageUrl, value, StringComparison.Ordinal))
					return;

				_pageUrl = value;
				RaisePropertyChanged(() => PageUrl);
			}
			get { return _pageUrl; }
		}

		private string _pageContent;

		public string PageContent
		{
			set
			{
				if (String.Equals(_pageContent, value, StringComparison.Ordinal))
					return;

				_pageContent = value;
				RaisePropertyChanged(() => PageContent);
			}
			get { return _pageContent; }
		}

		protected override async Task ObtainAndPrepareDataAsync()
		{
			Title = String.IsNullOrEmpty(InitData?.Title) ? "The Official State Web Portal" : InitData.Title;
			var url = String.IsNullOrEmpty(InitData?.Uri) ? "https://www.codot.gov/" : InitData.Uri;
			if (url.StartsWith(LocalDataPrefix, StringComparison.CurrentCulture))
			{
				var assetFilename = url.Substring(LocalDataPrefix.Length, url.Length - LocalDataPrefix.Length);
				// The styles asset goes into head and the named asset into body of a UTF-8 HTML
				// wrapper.
				var headerContent = await _platformService.Value.ReadAssetFile("webstyles.html");
				var bodyContent = await _platformService.Value.ReadAssetFile(assetFilename);
				PageContent = $"<?xml version=\"1.0\" encoding=\"UTF-8\" ?><html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">{headerContent}</head><body>{bodyContent}</body></html>";
			}
			else
			{
				PageUrl = url;
			}
		}
	}
}
