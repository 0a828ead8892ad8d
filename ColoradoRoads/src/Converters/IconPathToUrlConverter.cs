/*
 * Binding converter that builds an absolute web address by appending the bound relative icon path
 * to a fixed site root.
 */
using System;
using MvvmCross.Platform.Converters;

namespace ColoradoRoads.Converters
{
  public class IconPathToUrlConverter : MvxValueConverter<string,string>
  {
    protected override string Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return string.Format("http://www.cotrip.org/{0}", value);
    }
  }
}
