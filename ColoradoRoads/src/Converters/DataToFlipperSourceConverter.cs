/*
 * Maps a bound value to a flipper index: 0 when there is content to show, 1 when it is empty or
 * missing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ColoradoRoads.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;

namespace ColoradoRoads.Converters
{
	public class DataToFlipperSourceConverter : MvxValueConverter
	{
		public override object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			if (value is IEnumerable<object>)
			{
				var list = value as IEnumerable<object>;
				// ToList walks the whole sequence to count it. For example, a list of three items
				// gives 0 and an empty list gives 1.
				var cnt = list.ToList().Count;
				return cnt > 0 ? 0 : 1;
			}

			if (value is string)
			{
				// Only the exact empty string counts as empty here. A whitespace string still
				// gives 0.
				return (value as string) == string.Empty ? 1 : 0;
			}

			return value != null ? 0 : 1;
		}
	}
}
