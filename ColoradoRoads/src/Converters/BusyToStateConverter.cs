/*
 * Binding converter that yields true only for BusyState.Reload and false for every other busy
 * state.
 */
using System;
using ColoradoRoads.ViewModels;
using MvvmCross.Platform.Converters;

namespace ColoradoRoads.Converters
{
  public class BusyToStateConverter : MvxValueConverter<BusyState, bool>
  {
    protected override bool Convert(BusyState value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return value == BusyState.Reload;
    }

  }
}
