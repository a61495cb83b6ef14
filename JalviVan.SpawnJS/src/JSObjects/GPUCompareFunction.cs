/*
 * Comparison function enum in which LessEqual, NotEqual and GreaterEqual carry hyphenated JSON
 * names while the other five keep their identifiers; Never is 0, the type's default.
 */
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    public enum GPUCompareFunction
    {
        Never,
        Less,
        Equal,
        [JsonStringEnumMemberName("less-equal")]
        LessEqual,
        Greater,
        [JsonStringEnumMemberName("not-equal")]
        NotEqual,
        [JsonStringEnumMemberName("greater-equal")]
        GreaterEqual,
        Always,
    }
}
