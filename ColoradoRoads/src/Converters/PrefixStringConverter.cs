/*
 * Binding converter that puts the binding parameter text in front of the value; a null or
 * non-string parameter adds nothing.
 */
using System;
using MvvmCross.Platform.Converters;

namespace ColoradoRoads.Converters
{
  public class PrefixStringConverter : MvxValueConverter<string, string>
  {
    protected override string Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return string.Format("{0}{1}", parameter as string,value);
    }
  }
}
