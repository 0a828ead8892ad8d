/*
 * Binding converter that upper-cases a string using the current culture's rules and passes null
 * through as null.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace ColoradoRoads.Converters
{
	public class StringToUpperCaseConverter : MvxValueConverter<string,string>
    {
		protected override string Convert (string value, Type targetType, object parameter, CultureInfo culture)
		{
			return value?.ToUpper ();
		}
	}
}
