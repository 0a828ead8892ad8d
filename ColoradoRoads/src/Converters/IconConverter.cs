/*
 * Builds a "res:" resource name by adding an _active or _default suffix to the parameter.
 */
using System;
using MvvmCross.Platform.Converters;

namespace ColoradoRoads.Converters
{
	public class IconConverter : MvxValueConverter<bool, string>
	{
		protected override string Convert( bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			// For example, parameter "map" with true gives "res:map_active", and with false gives
			// "res:map_default".
			return $"res:{parameter}{(value ? "_active" : "_default")}";
		}
	}
}
