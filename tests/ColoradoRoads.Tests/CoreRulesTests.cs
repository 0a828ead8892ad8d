/*
 * Checks the core's small rules one at a time, without the app's start or the network: the
 * notification icon and colour table, six-digit hex colour parsing, the value converters, the
 * flipper converter, the merging of equal traffic segments, and how the favourites facade keeps
 * ids in a settings file. The assembly attribute turns off parallel test runs. The tests share the
 * static Mvx container, which one test here resets, and the console swaps in ConsoleHostTests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Cheesebaron.MvxPlugins.Settings;
using ColoradoRoads.Api;
using ColoradoRoads.Api.New;
using ColoradoRoads.Converters;
using ColoradoRoads.Helpers;
using ColoradoRoads.Implementations;
using ColoradoRoads.iOS.Converters;
using ColoradoRoads.Models;
using ColoradoRoads.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ColoradoRoads.Tests
{
    public class CoreRulesTests
    {
        [Fact]
        public void NotificationTableMatchesTypeAndImpactAndFallsBack()
        {
            var severeAlert = new RoadConditionNotification { Type = "Adhoc Alert", Impact = Impact.Severe };
            var minimalAlert = new RoadConditionNotification { Type = "Adhoc Alert", Impact = Impact.Minimal };
            var closure = new RoadConditionNotification { Type = "Seasonal Closure", Impact = Impact.Severe };
            // This type differs from the table's "Adhoc Alert" only in case and leaves Impact at
            // its default, so the lookup must miss and the fallback icon must come back.
            var unknown = new RoadConditionNotification { Type = "adhoc alert" };

            Assert.Equal("res:ic_adhoc_alert_severe", severeAlert.GetIcon());
            Assert.Equal("res:ic_adhoc_alert_minimal", minimalAlert.GetIcon());
            // The closure is Severe, like severeAlert, yet gets the travel alert icon. So the
            // impact changes the icon only for the alert type.
            Assert.Equal("res:ic_travelalert", closure.GetIcon());
            Assert.Equal(new[] { "#F1D9DA", "#654A4D", "#85858E" }, closure.GetListColors());
            Assert.Equal("res:ic_map_colorado_roads", unknown.GetIcon());

            // The first lookup is kept, so a later change of type leaves the icon as it was.
            severeAlert.Type = "Closure";
            Assert.Equal("res:ic_adhoc_alert_severe", severeAlert.GetIcon());

            // Normalize's result must carry the looked-up icon as a property and the fixed first
            // slider colour checked below.
            var normalized = (RoadConditionNotification)closure.Normalize();
            Assert.Equal("res:ic_travelalert", normalized.Icon);
            Assert.Equal(new MvxColor(0x6B, 0x06, 0x04), normalized.ColorsForSlider[0]);
        }

        [Fact]
        public void HexColorsParseSixDigitsOnlyAndFallBackToWhite()
        {
            // Each pair of digits becomes one component: FF is 255, 88 is 136, 00 is 0.
            Assert.Equal(new[] { 255, 136, 0 }, DecimalUtil.HexToComponentColor("#FF8800"));
            // Lowercase digits and '-' separators still give the same colour.
            Assert.Equal(new[] { 255, 136, 0 }, DecimalUtil.HexToComponentColor("ff-88-00"));
            // Eight digits (with alpha) and three-digit shorthand are both rejected and give
            // white.
            Assert.Equal(new[] { 255, 255, 255 }, DecimalUtil.HexToComponentColor("#FFFFFF88"));
            Assert.Equal(new[] { 255, 255, 255 }, DecimalUtil.HexToComponentColor("#F80"));
        }

        [Fact]
        public void ValueConvertersMapTheirValues()
        {
            // Initialize resets the global container, so the IMvxNativeColor registered next is
            // the only one this test sees. The colour converters return whatever NativeColor
            // gives, which is why their results below are "#RRGGBB" strings.
            MvxSimpleIoCContainer.Initialize();
            Mvx.RegisterSingleton<IMvxNativeColor>(new NativeColor());
            var culture = CultureInfo.InvariantCulture;
            Func<IMvxValueConverter, object, object, object> convert = (converter, value, parameter) => converter.Convert(value, typeof(object), parameter, culture);
            var colors = new[] { ColorsUtil.Red, ColorsUtil.Gray };

            // The parameter holds the colour for true first and for false second, so true gives
            // red's hex and false gives gray's.
            Assert.Equal("#C1022B", convert(new BoolToColorConverter(), true, colors));
            Assert.Equal("#E0E3E8", convert(new BoolToColorConverter(), false, colors));
            // The "Yes|No" parameter is split on '|'; false picks the part after the bar.
            Assert.Equal("No", convert(new BoolToStringConverter(), false, "Yes|No"));
            // Only Reload maps to true; a first Load gives false.
            Assert.Equal(true, convert(new BusyToStateConverter(), BusyState.Reload, null));
            Assert.Equal(false, convert(new BusyToStateConverter(), BusyState.Load, null));
            Assert.Equal("n/a", convert(new EmptyTextConverter(), "", "n/a"));
            Assert.Equal("res:pin_active", convert(new IconConverter(), true, "pin"));
            // The icon path is appended to some http base address, whatever host the app is set
            // to.
            Assert.Matches("^http://[^/]+/a.png$", (string)convert(new IconPathToUrlConverter(), "a.png", null));
            // The location goes into the static map URL's center as "latitude,longitude", with the
            // numbers kept as written.
            Assert.Contains("center=39.6,-106.3&", (string)convert(new LocationToStaticMapUrlConverter(), new Location { Latitude = "39.6", Longitude = "-106.3" }, null));
            Assert.Equal("#FFFFFF", convert(new MvxColorToNativeConverter(), ColorsUtil.White, null));
            Assert.Equal("Road: I-25", convert(new PrefixStringConverter(), "I-25", "Road: "));
            Assert.Equal("I-70", convert(new StringToUpperCaseConverter(), "i-70", null));
            // Zero with "Inverted" gives false, not a platform visibility value.
            Assert.Equal(false, convert(new ZeroValueToVisibilityConverter(), 0, "Inverted"));
        }

        [Fact]
        public void FlipperShowsContentOnlyForNonEmptyValues()
        {
            var converter = new DataToFlipperSourceConverter();
            Func<object, object> convert = value => converter.Convert(value, typeof(int), null, CultureInfo.InvariantCulture);

            // The converter returns 0 for a non-empty list or string and 1 for an empty one or
            // null. By the test's name, 0 is the side that shows content.
            Assert.Equal(0, convert(new List<object> { 1 }));
            Assert.Equal(1, convert(new List<object>()));
            Assert.Equal(0, convert("text"));
            Assert.Equal(1, convert(""));
            Assert.Equal(1, convert(null));
        }

        [Fact]
        public async Task TrafficSegmentsMergeEqualNeighbours()
        {
            // Normalize is private and static on InfoViewModel, so it is reached through
            // reflection, and its Task result is awaited after the cast.
            var normalize = typeof(InfoViewModel).GetMethod("Normalize", BindingFlags.NonPublic | BindingFlags.Static);
            Func<List<TrafficSegment>, Task<List<TrafficSegment>>> merge = list => (Task<List<TrafficSegment>>)normalize.Invoke(null, new object[] { list });
            // One 20-percent segment per letter: 'G' is Good and any other letter is Stopped. So
            // "SGGGS" gives Stopped 0-20, Good 20-40, 40-60 and 60-80, then Stopped 80-100.
            Func<string, List<TrafficSegment>> segments = levels => levels.Select((level, i) => new TrafficSegment
            {
                StartPercent = i * 20,
                EndPercent = i * 20 + 20,
                TrafficLevel = level == 'G' ? RoadConditions.Good : RoadConditions.Stopped
            }).ToList();
            Func<List<TrafficSegment>, string> text = list => string.Join(" ", list.Select(s => $"{s.TrafficLevel}:{s.StartPercent}-{s.EndPercent}"));

            // The three Good neighbours collapse into one segment that keeps the first start (20)
            // and the last end (80); unequal neighbours stay apart.
            Assert.Equal("Stopped:0-20 Good:20-80 Stopped:80-100", text(await merge(segments("SGGGS"))));
            var single = segments("G");
            // A one-segment list comes back as the very same instance, not a new list.
            Assert.Same(single, await merge(single));
        }

        [Fact]
        public async Task FavoritesFacadeKeepsIdsInSettings()
        {
            var path = Path.GetTempFileName();
            // GetTempFileName creates the file, so it is deleted to start from a missing file,
            // which FileSettings reads as holding no values.
            File.Delete(path);
            var facade = new FavoriteLocationsRepositoryFacade(new FileSettings(path), null);
            var vail = new ColoradoRoads.Api.Redesigned.LocationDetailsModel { Id = 7 };

            Assert.True(await facade.SetToFavorite("3"));
            // TriggerState adds id 7 because it is not yet a favourite.
            Assert.True(await facade.TriggerState(vail));
            Assert.True(await facade.IsFavorite(vail));
            // A fresh FileSettings on the same path reads "3|7", so the facade wrote the ids
            // through to the file, joined by '|' in the order they were added.
            Assert.Equal("3|7", new FileSettings(path).GetValue<string>("FavLocationIds"));

            Assert.True(await facade.UnsetFromFavorite("3"));
            // Removing an id that is already gone reports false.
            Assert.False(await facade.UnsetFromFavorite("3"));
            // The second TriggerState on the same location now removes id 7.
            Assert.True(await facade.TriggerState(vail));
            Assert.False(await facade.IsFavorite(vail));
            // With no ids left the key itself must be gone. A stored value would read back as a
            // string, not as GetValue's null default.
            Assert.Null(new FileSettings(path).GetValue<string>("FavLocationIds"));
        }

        private class NativeColor : IMvxNativeColor
        {
            /// <summary>
            /// Formats a colour as "#RRGGBB" with two uppercase hex digits per component, so
            /// converter results can be compared as plain strings.
            /// </summary>
            public object ToNative(MvxColor color) => $"#{color.R:X2}{color.G:X2}{color.B:X2}";
        }
    }
}
