/*
 * Turns a boolean into a color from a "true|false" parameter such as "#00FF00|#FF0000"; any other
 * parameter yields gray #777777.
 */
using Android.Graphics;
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace ColoradoRoads.Droid.Converters
{
	public class BoolToColorConverter : MvxValueConverter<bool, Color>
	{
		protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
		{
			var colors = (parameter as string)?.Split('|');

			if (colors?.Length == 2)
				return Color.ParseColor(value ? colors[0] : colors[1]);

			return Color.ParseColor("#777777");
		}
	}
}
