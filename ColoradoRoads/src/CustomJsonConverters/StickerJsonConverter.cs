/*
 * Lets Json.NET read a polymorphic list of Sticker objects. Each JSON object is loaded whole, and
 * its Id decides whether it becomes an AlertSticker or an ExitSticker. The object is then
 * deserialized again as that subclass, under settings whose contract resolver hides this
 * converter, so the inner call uses default handling instead of reentering ReadJson.
 */
using System;
using ColoradoRoads.Helpers;
using ColoradoRoads.ViewModels.I70;
using MvvmCross.Plugins.Json;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace ColoradoRoads.CustomJsonConverters
{
    [Preserve(AllMembers = true)]
    public class StickerJsonConverter : JsonConverter
    {
        private static JsonSerializerSettings SpecifiedSubclassConversion = new JsonSerializerSettings()
        {
            ContractResolver = new BaseSpecifiedConcreteClassConverter()
        };

        public override bool CanConvert(Type objectType)
        {
            return (objectType == typeof(Sticker));
        }

        /// <summary>
        /// Для разбора полиморфного массива
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            var jsonObject = JObject.Load(reader);

            JToken idToken = jsonObject["Id"];
            // A positive Id such as {"Id":3} gives an AlertSticker. A missing Id, 0 or a negative
            // number gives an ExitSticker.
            if (idToken?.Value<int>() > 0)
            {
                // Only the shared static settings apply to the inner call, so options set on the
                // outer serializer are not carried over.
                return JsonConvert.DeserializeObject<AlertSticker>(jsonObject.ToString(), SpecifiedSubclassConversion);
            }
            else
            {
                return JsonConvert.DeserializeObject<ExitSticker>(jsonObject.ToString(), SpecifiedSubclassConversion);
            }
        }

        /// <summary>
        /// Returning false makes Json.NET write Stickers with its default handling, so this
        /// converter only takes part in reading.
        /// </summary>
        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }

    public class BaseSpecifiedConcreteClassConverter : DefaultContractResolver
    {
        protected override JsonConverter ResolveContractConverter(Type objectType)
        {
            if (typeof(Sticker).IsAssignableFrom(objectType))
            {
                return null; // pretend the converter is not specified (thus avoiding a stack overflow)
            }
            return base.ResolveContractConverter(objectType);
        }
    }
}
