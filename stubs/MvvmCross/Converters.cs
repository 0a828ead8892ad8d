// Stand-in for MvvmCross 5 and its Color plugin (not served by any registry here): value
// converter bases, the colour type and the native colour service they convert through.
using System;
using System.Globalization;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.UI;

namespace MvvmCross.Platform.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter : IMvxValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => Convert((TFrom)value, targetType, parameter, culture);

        protected abstract TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture);
    }
}

namespace MvvmCross.Platform.UI
{
    public struct MvxColor
    {
        public MvxColor(int red, int green, int blue, int alpha = 255)
        {
            R = red;
            G = green;
            B = blue;
            A = alpha;
        }

        public int R { get; }

        public int G { get; }

        public int B { get; }

        public int A { get; }
    }

    public interface IMvxNativeColor
    {
        object ToNative(MvxColor mvxColor);
    }
}

namespace MvvmCross.Plugins.Color
{
    /// <summary>
    /// Converts the value to an MvxColor, then to the platform's colour.
    /// </summary>
    public abstract class MvxColorValueConverter<T> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => Mvx.Resolve<IMvxNativeColor>().ToNative(Convert((T)value, parameter, culture));

        protected abstract MvxColor Convert(T value, object parameter, CultureInfo culture);
    }
}
