/*
 * Converts HTML to Android spanned text. On API 24 (N) and later it uses the overload that takes
 * flags, and before that the one-argument overload. Null or empty input yields empty spanned text.
 */
using Android.Text;
using Android.Util;
using Java.Lang;
using Android.OS;

namespace ColoradoRoads.Droid.Utils
{
	public static class TextUtil
	{
		public static ISpanned FromHtml(string html)
		{
			ISpanned result;
			if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
			{
				if (string.IsNullOrEmpty(html))
				{
					return Html.FromHtml(string.Empty, Android.Text.FromHtmlOptions.ModeLegacy);
				}
				result = Android.Text.Html.FromHtml(html, Android.Text.FromHtmlOptions.ModeLegacy);
			}
			else
			{
				if (string.IsNullOrEmpty(html))
				{
					return Html.FromHtml(string.Empty);
				}
				result = Html.FromHtml(html);
			}
			return result;
		}
	}
}
