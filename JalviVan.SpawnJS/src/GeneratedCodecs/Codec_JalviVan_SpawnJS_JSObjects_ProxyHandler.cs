/*
 * Converts a ProxyHandler object, made up of seven optional callbacks, to and from the tape
 * format. WriteMembers sends the callbacks in the order apply, get, construct, set, has, ownKeys,
 * deleteProperty and marks each null one as absent. ReadMembers restores them in that same order
 * onto a new object. ReadMemberSchemas reports the read schemas in that order. Unlike the other
 * codecs, the names are literal strings rather than camel-cased property names.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ProxyHandler : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.ProxyHandler>
    {
        /// <summary>
        /// Each slot's FuncCallback type is spelled out in full and repeated for the matching _r
        /// field. Changing a signature means changing both fields and leaving the slot order alone.
        /// </summary>
        private readonly JSPocoMember<FuncCallback<SpawnJSObject, SpawnJSObject, global::JalviVan.SpawnJS.JSObjects.Array<SpawnJSObject>, object>> _w0 = new();
        private readonly JSPocoMember<FuncCallback<SpawnJSObject, SpawnJSObject, SpawnJSObject, object>> _w1 = new();
        private readonly JSPocoMember<FuncCallback<SpawnJSObject, global::JalviVan.SpawnJS.JSObjects.Array<SpawnJSObject>, SpawnJSObject, object>> _w2 = new();
        private readonly JSPocoMember<FuncCallback<SpawnJSObject, SpawnJSObject, SpawnJSObject, bool>> _w3 = new();
        /// <summary>
        /// Slots 4 (has) and 6 (deleteProperty) share exactly the same callback type. Swapping
        /// their order would still compile but would pair each callback with the other's name.
        /// </summary>
        private readonly JSPocoMember<FuncCallback<SpawnJSObject, SpawnJSObject, bool>> _w4 = new();
        /// <summary>
        /// The ownKeys slot uses a different signature from the others: one SpawnJSObject argument
        /// and a sequence of Symbol-or-string unions as its result.
        /// </summary>
        private readonly JSPocoMember<FuncCallback<SpawnJSObject, global::System.Collections.Generic.IEnumerable<Union<global::JalviVan.SpawnJS.JSObjects.Symbol, string>>>> _w5 = new();
        private readonly JSPocoMember<FuncCallback<SpawnJSObject, SpawnJSObject, bool>> _w6 = new();
        private readonly JSPocoMember<FuncCallback<SpawnJSObject, SpawnJSObject, global::JalviVan.SpawnJS.JSObjects.Array<SpawnJSObject>, object>> _r0 = new();
        private readonly JSPocoMember<FuncCallback<SpawnJSObject, SpawnJSObject, SpawnJSObject, object>> _r1 = new();
        private readonly JSPocoMember<FuncCallback<SpawnJSObject, global::JalviVan.SpawnJS.JSObjects.Array<SpawnJSObject>, SpawnJSObject, object>> _r2 = new();
        private readonly JSPocoMember<FuncCallback<SpawnJSObject, SpawnJSObject, SpawnJSObject, bool>> _r3 = new();
        private readonly JSPocoMember<FuncCallback<SpawnJSObject, SpawnJSObject, bool>> _r4 = new();
        private readonly JSPocoMember<FuncCallback<SpawnJSObject, global::System.Collections.Generic.IEnumerable<Union<global::JalviVan.SpawnJS.JSObjects.Symbol, string>>>> _r5 = new();
        private readonly JSPocoMember<FuncCallback<SpawnJSObject, SpawnJSObject, bool>> _r6 = new();
        /// <summary>
        /// The names are written out by hand because camel-casing the property names would give
        /// "applyCallback" or "getCallback" rather than "apply" or "get". The i-th name here
        /// belongs to the i-th property written and read below.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_ProxyHandler() : base(new[] { "apply", "get", "construct", "set", "has", "ownKeys", "deleteProperty" }, new[] { "apply", "get", "construct", "set", "has", "ownKeys", "deleteProperty" }) { }
        /// <summary>
        /// For example, a handler with only GetCallback set writes an absent marker in slot 0, the
        /// get callback in slot 1, and absent markers in slots 2 to 6.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.ProxyHandler value)
        {
            { var __v = value.ApplyCallback; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.GetCallback; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.ConstructCallback; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.SetCallback; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
            { var __v = value.HasCallback; if (__v is null) { tape.WriteAbsent(); } else { _w4.Write(tape, __v); } }
            { var __v = value.OwnKeysCallback; if (__v is null) { tape.WriteAbsent(); } else { _w5.Write(tape, __v); } }
            { var __v = value.DeletePropertyCallback; if (__v is null) { tape.WriteAbsent(); } else { _w6.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.ProxyHandler ReadMembers(ref JSTapeReader reader)
        {
            // Callbacks whose read member returns null are not assigned, so those properties keep
            // the constructor's value.
            var value = new global::JalviVan.SpawnJS.JSObjects.ProxyHandler();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.ApplyCallback = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.GetCallback = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.ConstructCallback = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.SetCallback = __raw; } }
            { var __raw = _r4.Read(ref reader); if (__raw is not null) { value.HasCallback = __raw; } }
            { var __raw = _r5.Read(ref reader); if (__raw is not null) { value.OwnKeysCallback = __raw; } }
            { var __raw = _r6.Read(ref reader); if (__raw is not null) { value.DeletePropertyCallback = __raw; } }
            return value;
        }
    }
}
