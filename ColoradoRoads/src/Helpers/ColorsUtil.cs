/*
 * Shared static colours given as RGB triples, each created once and reused by every caller.
 */
using MvvmCross.Platform.UI;

namespace ColoradoRoads.Helpers
{
	public class ColorsUtil
	{
		public static MvxColor Red { get; } = new MvxColor(193, 2, 43);

		public static MvxColor Gray { get; } = new MvxColor(224, 227, 232);

		public static MvxColor White { get; } = new MvxColor(255, 255, 255);
	}
}
