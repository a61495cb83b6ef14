/*
 * Writes a CallbackGroup to a JSTape as one member, its Callbacks list, named "callbacks" by the
 * camel-case policy. The write name list has that one entry, while the read name list and
 * ReadMemberSchemas are both empty.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime.InteropServices.JavaScript;
#nullable enable
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_CallbackGroup : JSPocoCodec<global::JalviVan.SpawnJS.CallbackGroup>
    {
        /// <summary>
        /// The only member writer; it takes the whole List&lt;Callback&gt; as one value.
        /// </summary>
        private readonly JSPocoMember<global::System.Collections.Generic.List<global::JalviVan.SpawnJS.Callback>> _w0 = new();
        /// <summary>
        /// The first array names the written members and the second the read ones; ConvertName
        /// turns "Callbacks" into "callbacks".
        /// </summary>
        public Codec_JalviVan_SpawnJS_CallbackGroup() : base(
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Callbacks") },
            new string[] {  }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.CallbackGroup value)
        {
            var callbacks = value.Callbacks;
            // A null list reaches the tape through WriteNull rather than through _w0, unlike the
            // options codecs, which use WriteAbsent.
            if (callbacks == null) { tape.WriteNull(); return; }
            _w0.Write(tape, callbacks);
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] {  };
        }
        public override global::JalviVan.SpawnJS.CallbackGroup ReadMembers(ref JSTapeReader reader)
        {
            var result = new global::JalviVan.SpawnJS.CallbackGroup();
            return result;
        }
    }
}
#nullable disable
