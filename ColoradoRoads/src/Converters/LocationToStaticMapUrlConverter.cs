/*
 * Turns a Location into the address of a 200 by 200 road map image, centered on that point at zoom
 * level 10 with a red marker on the same point, for use in MvvmCross bindings.
 */
using System;
using System.Globalization;
using ColoradoRoads.Api;
using MvvmCross.Platform.Converters;

namespace ColoradoRoads.Converters
{
    public class LocationToStaticMapUrlConverter : MvxValueConverter<Location, string>
    {
        public LocationToStaticMapUrlConverter()
        {
        }

        protected override string Convert(Location value, Type targetType, object parameter, CultureInfo culture)
        {
            // Latitude and longitude are inserted as-is twice, once for the center and once for
            // the marker.
            return string.Format(
                "http://maps.google.com/maps/api/staticmap?center={0},{1}&zoom=10&size=200x200&maptype=roadmap&sensor=true&markers=color:red|label:none|{2},{3}",
                value.Latitude,
                value.Longitude,
                value.Latitude,
                value.Longitude);
        }
    }
}
