/*
 * Binding converter that replaces a null or empty string with the binding parameter, which yields
 * null if the parameter is not a string.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace ColoradoRoads.Converters
{
    public class EmptyTextConverter : MvxValueConverter<string,string>
    {
		protected override string Convert (string value, Type targetType, object parameter, CultureInfo culture)
		{
			return string.IsNullOrEmpty (value) ? parameter as string : value;
		}
	}
}
