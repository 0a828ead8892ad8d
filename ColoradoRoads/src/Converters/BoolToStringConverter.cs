/*
 * Binding converter that picks one of two texts from a "|"-separated parameter according to a
 * bool.
 */
using System;
using MvvmCross.Platform.Converters;

namespace ColoradoRoads.Converters
{
  public class BoolToStringConverter : MvxValueConverter<bool, string>
  {
    protected override string Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // For example, "Open|Closed" gives "Open" for true and "Closed" for false; a null parameter
      // throws here, and one without "|" throws for false.
      var parts = (parameter as string).Split('|');
      return value ? parts[0] : parts[1];
    }
  }
}
