using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.Marshaller
{
    /// <summary>
    /// Describes a class member and how it is serialized to JSON
    /// </summary>
    public partial class ClassMemberJsonInfo
    {
        /// <summary>
        /// The default value of the member's type
        /// </summary>
        public object? DefaultValue { get; set; }
        /// <summary>
        /// The member name
        /// </summary>
        public string? Name { get; set; }
        /// <summary>
        /// The JsonIgnore attribute on the member, if any
        /// </summary>
        public JsonIgnoreAttribute? JsonIgnoreAttribute { get; set; }
        /// <summary>
        /// The JsonPropertyName attribute on the member, if any
        /// </summary>
        public JsonPropertyNameAttribute? JsonPropertyNameAttribute { get; set; }
        /// <summary>
        /// The property info, if the member is a property
        /// </summary>
        public PropertyInfo? PropertyInfo { get; set; }
        /// <summary>
        /// The field info, if the member is a field
        /// </summary>
        public FieldInfo? FieldInfo { get; set; }
        /// <summary>
        /// The member's type
        /// </summary>
        public Type? MemberType { get; set; }
        /// <summary>
        /// True if the runtime type of the member is known
        /// </summary>
        public bool RuntimeTypeIsKnown { get; set; }
    }
}
