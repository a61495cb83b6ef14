/*
 * Lets enum-like members be read from either a JSON string or a number and always written back as
 * strings. CanConvert accepts three shapes, and CreateConverter builds a nested converter for
 * each. All three converters share ReadText, which turns a string or number token into text. Only
 * the EnumString converter treats a number as an enum value instead of text.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS
{
    /// <summary>
    /// For JS enum-valued members held as string, string[] or EnumString&lt;TEnum&gt;: reads a JSON
    /// string or a number (a number names the enum member with that value, or for plain strings
    /// gives its text) and writes the string.
    /// </summary>
    public class AllowStringOrNumberToEnumJsonConverter : JsonConverterFactory
    {
        /// <summary>
        /// IsGenericType must be checked first because GetGenericTypeDefinition throws on a
        /// non-generic type. &amp;&amp; binds tighter than ||, so that check guards only the
        /// EnumString test.
        /// </summary>
        public override bool CanConvert(Type typeToConvert)
            => typeToConvert == typeof(string) || typeToConvert == typeof(string[])
            || typeToConvert.IsGenericType && typeToConvert.GetGenericTypeDefinition() == typeof(EnumString<>);

        public override JsonConverter? CreateConverter(Type typeToConvert, JsonSerializerOptions options)
        {
            if (typeToConvert == typeof(string)) return new StringConverter();
            if (typeToConvert == typeof(string[])) return new StringArrayConverter();
            // CanConvert has already filtered the type, so anything reaching this line is
            // EnumString<T>. For example, EnumString<Foo> gets EnumStringConverter<Foo>.
            return (JsonConverter?)Activator.CreateInstance(typeof(EnumStringConverter<>).MakeGenericType(typeToConvert.GetGenericArguments()));
        }

        /// <summary>
        /// Integers keep their digits, so 3 becomes "3". Other numbers go through double with
        /// invariant culture, so 1.5 becomes "1.5" whatever the current culture. Arrays, objects,
        /// booleans and similar tokens throw.
        /// </summary>
        static string ReadText(ref Utf8JsonReader reader) => reader.TokenType switch
        {
            JsonTokenType.String => reader.GetString()!,
            JsonTokenType.Number => reader.TryGetInt64(out var l) ? l.ToString(CultureInfo.InvariantCulture) : reader.GetDouble().ToString(CultureInfo.InvariantCulture),
            _ => throw new JsonException($"Expected a string or a number, got {reader.TokenType}."),
        };

        class StringConverter : JsonConverter<string>
        {
            public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => ReadText(ref reader);
            public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options) => writer.WriteStringValue(value);
        }

        class StringArrayConverter : JsonConverter<string[]>
        {
            public override string[] Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                // The reader starts on StartArray. Each Read moves to the next element until
                // EndArray. An empty array gives an empty result, and a nested array or object
                // throws inside ReadText.
                if (reader.TokenType != JsonTokenType.StartArray) throw new JsonException($"Expected an array, got {reader.TokenType}.");
                var list = new List<string>();
                while (reader.Read() && reader.TokenType != JsonTokenType.EndArray) list.Add(ReadText(ref reader));
                return list.ToArray();
            }

            public override void Write(Utf8JsonWriter writer, string[] value, JsonSerializerOptions options)
            {
                writer.WriteStartArray();
                foreach (var s in value) writer.WriteStringValue(s);
                writer.WriteEndArray();
            }
        }

        class EnumStringConverter<TEnum> : JsonConverter<EnumString<TEnum>> where TEnum : struct, Enum
        {
            /// <summary>
            /// A number becomes an enum value even when no member has that value. EnumString then
            /// falls back to ToString(), so 7 gives Value "7" and EnumValue null. GetInt64 throws
            /// on a fractional number.
            /// </summary>
            public override EnumString<TEnum> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
                => reader.TokenType == JsonTokenType.Number
                    ? new EnumString<TEnum>((TEnum)Enum.ToObject(typeof(TEnum), reader.GetInt64()))
                    : new EnumString<TEnum>(ReadText(ref reader));

            /// <summary>
            /// Value is written as is, whether or not it names a known enum member.
            /// </summary>
            public override void Write(Utf8JsonWriter writer, EnumString<TEnum> value, JsonSerializerOptions options) => writer.WriteStringValue(value.Value);
        }
    }
}
