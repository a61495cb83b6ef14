using System;

namespace JalviVan.SpawnJS
{
    /// <summary>
    /// Names the codec that writes a type for JavaScript and reads it back, and the type's JS name.
    /// Without arguments it marks a type whose codec is generated.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
    public sealed class JSCodecAttribute : Attribute
    {
        /// <summary>
        /// The codec type, or null when it is generated.
        /// </summary>
        public Type? CodecType { get; }
        /// <summary>
        /// The type's name on the JS side, or null.
        /// </summary>
        public string? JSName { get; }

        public JSCodecAttribute() { }

        public JSCodecAttribute(Type codecType, string jsName)
        {
            CodecType = codecType;
            JSName = jsName;
        }
    }

    /// <summary>
    /// Marks a type or member that the JS object reflection skips.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method, Inherited = false)]
    public sealed class JSIgnoreAttribute : Attribute { }

    /// <summary>
    /// Marks a type whose members inherited from global (JS object) bases are not exposed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
    public sealed class JSIgnoreGlobalMembersAttribute : Attribute { }
}
