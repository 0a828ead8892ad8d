/*
 * Turns a platform-neutral MvxColor into the platform's native colour object through the
 * IMvxNativeColor service.
 */
using System;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.UI;

namespace ColoradoRoads.Converters
{
	public class MvxColorToNativeConverter : MvxValueConverter<MvxColor, object>
	{
		protected override object Convert( MvxColor value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			// The service is resolved from the Mvx container on every conversion, so it must be
			// registered before any binding runs.
			return Mvx.Resolve<IMvxNativeColor>().ToNative( value );
		}
	}
}
