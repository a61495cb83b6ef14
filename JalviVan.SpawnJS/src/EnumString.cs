using System.Reflection;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS
{
    /// <summary>
    /// A JavaScript string enum value held with its .NET enum. The JS string of an enum member is
    /// its [JsonStringEnumMemberName] if it has one, else its name with a lower-case first letter.
    /// A string the enum does not know is kept as is (EnumValue is then null).
    /// </summary>
    [JsonConverter(typeof(AllowStringOrNumberToEnumJsonConverter))]
    public class EnumString<TEnum> where TEnum : struct, Enum
    {
        static readonly Dictionary<TEnum, string> ToJS = new();
        static readonly Dictionary<string, TEnum> FromJS = new();

        static EnumString()
        {
            foreach (var field in typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var value = (TEnum)field.GetValue(null)!;
                var name = field.GetCustomAttribute<JsonStringEnumMemberNameAttribute>()?.Name
                    ?? char.ToLowerInvariant(field.Name[0]) + field.Name[1..];
                ToJS.TryAdd(value, name);
                FromJS.TryAdd(name, value);
            }
        }

        /// <summary>
        /// The string JavaScript sees.
        /// </summary>
        public string Value { get; }

        /// <summary>
        /// The enum member whose JS string is Value, or null if none is.
        /// </summary>
        public TEnum? EnumValue => FromJS.TryGetValue(Value, out var e) ? e : null;

        public EnumString(string value) => Value = value;

        public EnumString(TEnum value) => Value = ToJS.TryGetValue(value, out var s) ? s : value.ToString();

        public static implicit operator EnumString<TEnum>(TEnum value) => new(value);
        public static implicit operator EnumString<TEnum>?(string? value) => value == null ? null : new(value);
        public static implicit operator string?(EnumString<TEnum>? value) => value?.Value;

        public override string ToString() => Value;
        public override bool Equals(object? obj) => obj is EnumString<TEnum> other && other.Value == Value;
        public override int GetHashCode() => Value.GetHashCode();
    }
}
