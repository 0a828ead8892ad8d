/*
 * Maps an int to a bool for bindings, so that zero gives true and any other value false. The
 * parameter string "Inverted" flips this.
 */
using System;
using System.Globalization;
using ColoradoRoads.Interfaces;
using MvvmCross.Platform.Converters;

namespace ColoradoRoads.iOS.Converters
{
    public class ZeroValueToVisibilityConverter : MvxValueConverter<int, bool>
    {
        public ZeroValueToVisibilityConverter()
        {

        }

        protected override bool Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = value == 0;

            // A non-string or null parameter gives null here, so the result stays uninverted. For
            // example, 0 with "Inverted" gives false.
            if (parameter as string == "Inverted") return !result;

            return result;
        }
    }
}
