/*
 * Reads and writes DateTime JSON values as strings in a single fixed pattern with the invariant
 * culture.
 */
using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Evmeto.AutomationPortal.Api.Converter
{
    public class JsonDateTimeConverter : JsonConverter<DateTime>
    {
        /// <summary>
        /// K emits Z for UTC values, an offset such as +02:00 for local ones and nothing for
        /// unspecified ones. The three fractional digits keep milliseconds and drop finer ticks.
        /// </summary>
        private const string Format = "yyyy-MM-ddTHH:mm:ss.fffK";

        public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // ParseExact throws FormatException for any other shape, for example a value without
            // milliseconds. A JSON null gives a null string, which ParseExact rejects with an
            // exception.
            return DateTime.ParseExact(reader.GetString(), Format, CultureInfo.InvariantCulture);
        }

        public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.ToString(Format, CultureInfo.InvariantCulture));
        }
    }
}
