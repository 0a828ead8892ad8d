/*
 * Maps any non-null value to Visible and null to Gone. An empty string or zero still counts as
 * Visible.
 */
using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace ColoradoRoads.Droid.Converters
{
	public class DataToVisibilityDroidConverter : MvxValueConverter
	{
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value == null ? ViewStates.Gone : ViewStates.Visible;
		}
	}
}
