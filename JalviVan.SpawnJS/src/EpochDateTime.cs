using System.Text.Json;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS
{
    /// <summary>
    /// A JavaScript time value: milliseconds since 1970-01-01 UTC, as Date.now() and the
    /// DOMTimeStamp/EpochTimeStamp members give it, readable as a .NET DateTime.
    /// </summary>
    [JsonConverter(typeof(EpochDateTimeJsonConverter))]
    public class EpochDateTime
    {
        /// <summary>
        /// Milliseconds since the Unix epoch.
        /// </summary>
        public double Milliseconds { get; }

        /// <summary>
        /// The same instant as a UTC DateTime.
        /// </summary>
        public DateTime DateTime => DateTime.UnixEpoch.AddMilliseconds(Milliseconds);

        public EpochDateTime(double milliseconds) => Milliseconds = milliseconds;

        public EpochDateTime(DateTime dateTime) => Milliseconds = (dateTime.ToUniversalTime() - DateTime.UnixEpoch).TotalMilliseconds;

        public static implicit operator EpochDateTime(DateTime dateTime) => new(dateTime);
        public static implicit operator DateTime(EpochDateTime value) => value.DateTime;
        public static implicit operator EpochDateTime(double milliseconds) => new(milliseconds);
        public static implicit operator double(EpochDateTime value) => value.Milliseconds;

        public override string ToString() => DateTime.ToString("O");
        public override bool Equals(object? obj) => obj is EpochDateTime other && other.Milliseconds == Milliseconds;
        public override int GetHashCode() => Milliseconds.GetHashCode();
    }

    /// <summary>
    /// Writes an EpochDateTime as its millisecond number and reads it back.
    /// </summary>
    public class EpochDateTimeJsonConverter : JsonConverter<EpochDateTime>
    {
        public override EpochDateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => new(reader.GetDouble());
        public override void Write(Utf8JsonWriter writer, EpochDateTime value, JsonSerializerOptions options) => writer.WriteNumberValue(value.Milliseconds);
    }
}
