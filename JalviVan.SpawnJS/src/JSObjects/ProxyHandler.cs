using System.Text.Json;
using System.Text.Json.Serialization;
using JalviVan.SpawnJS.GeneratedCodecs;

namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// https://developer.mozilla.org/en-US/docs/Web/JavaScript/Reference/Global_Objects/Proxy#handler
    /// <br/>
    /// An object that has one or more "trap" callbacks that are used to route Proxy operations to the TargetObject.<br/>
    /// When an operation is performed against a Proxy, then the function with the corresponding operation-name on the handler object<br/>
    /// is called, and then operation is forwarded to the target object.<br/>
    /// <br/>
    /// </summary>
    [JSCodec(typeof(Codec_JalviVan_SpawnJS_JSObjects_ProxyHandler), "" + nameof(ProxyHandler))]
    [JSIgnoreGlobalMembersAttribute]
    [JSIgnore]
    public partial class ProxyHandler 
    {
        // Enum types
        // No props of Enum type

        // Special types
        // No props of Special type

        // Nullable<SpawnJSObject> types
        [JsonPropertyName("apply")]
        public FuncCallback<SpawnJSObject, SpawnJSObject, global::JalviVan.SpawnJS.JSObjects.Array<SpawnJSObject>, object>? ApplyCallback { get; set; }
        /// <summary>
        /// JsonPropertyName replaces the camel-cased C# name with the trap name the Proxy looks up;
        /// "getCallback" would be ignored. A null callback leaves that trap out, so the operation
        /// goes straight to the target.
        /// </summary>
        [JsonPropertyName("get")]
        public FuncCallback<SpawnJSObject, SpawnJSObject, SpawnJSObject, object>? GetCallback { get; set; }
        [JsonPropertyName("construct")]
        public FuncCallback<SpawnJSObject, global::JalviVan.SpawnJS.JSObjects.Array<SpawnJSObject>, SpawnJSObject, object>? ConstructCallback { get; set; }
        /// <summary>
        /// The bool is the trap's success flag; false makes an assignment in strict-mode code throw
        /// a TypeError.
        /// </summary>
        [JsonPropertyName("set")]
        public FuncCallback<SpawnJSObject, SpawnJSObject, SpawnJSObject, bool>? SetCallback { get; set; }
        [JsonPropertyName("has")]
        public FuncCallback<SpawnJSObject, SpawnJSObject, bool>? HasCallback { get; set; }
        /// <summary>
        /// Keys may be symbols or strings, the only kinds an ownKeys trap may return.
        /// </summary>
        [JsonPropertyName("ownKeys")]
        public FuncCallback<SpawnJSObject, global::System.Collections.Generic.IEnumerable<Union<global::JalviVan.SpawnJS.JSObjects.Symbol, string>>>? OwnKeysCallback { get; set; }
        /// <summary>
        /// Returning false reports the delete as refused.
        /// </summary>
        [JsonPropertyName("deleteProperty")]
        public FuncCallback<SpawnJSObject, SpawnJSObject, bool>? DeletePropertyCallback { get; set; }

    }
}
