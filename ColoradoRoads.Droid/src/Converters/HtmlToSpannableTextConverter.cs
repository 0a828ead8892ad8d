/*
 * Turns a bound HTML string into styled text through TextUtil.FromHtml, which maps null or empty
 * input to empty spanned text.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using ColoradoRoads.Droid.Utils;
using Android.Text;

namespace ColoradoRoads.Droid.Converters
{
	public class HtmlToSpannableTextConverter : MvxValueConverter<string, ISpanned>
	{
		protected override ISpanned Convert(string value, Type targetType, object parameter, CultureInfo culture)
		{
			return TextUtil.FromHtml(value);
		}
	}
}
