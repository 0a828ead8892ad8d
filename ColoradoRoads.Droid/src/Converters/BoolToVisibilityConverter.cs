/*
 * Binding converter from bool to visibility. True gives Visible. False gives Gone when the
 * parameter is the boolean true, and Invisible otherwise, which keeps the view's space.
 */
using Android.Views;
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace ColoradoRoads.Droid.Converters
{
    public class BoolToVisibilityConverter : MvxValueConverter<bool, ViewStates>
	{
        protected override ViewStates Convert(bool value, Type targetType,  object parameter, CultureInfo culture)
        {
            return (value ? ViewStates.Visible : (parameter is bool && (bool) parameter) ? ViewStates.Gone : ViewStates.Invisible);
        }
	}
}
