/*
 * Value converter that picks one of two MvxColor values from the binding parameter, based on a
 * bool.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.UI;
using MvvmCross.Plugins.Color;

namespace ColoradoRoads.Converters
{
	public class BoolToColorConverter : MvxColorValueConverter<bool>
	{
		protected override MvxColor Convert( bool value, object parameter, CultureInfo culture )
		{
			// The parameter must be an MvxColor array: index 0 is used for true and index 1 for
			// false.
			var colors = parameter as MvxColor[];
			return value ? colors[0] : colors[1];
		}
	}
}
