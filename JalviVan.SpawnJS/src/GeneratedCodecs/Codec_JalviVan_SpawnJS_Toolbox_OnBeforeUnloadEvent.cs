/*
 * Converts an OnBeforeUnloadEvent to and from a JSTape as a single member, confirmationText,
 * camel-cased from ConfirmationText for both name lists.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_Toolbox_OnBeforeUnloadEvent : JSPocoCodec<global::JalviVan.SpawnJS.Toolbox.OnBeforeUnloadEvent>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _r0 = new();
        public Codec_JalviVan_SpawnJS_Toolbox_OnBeforeUnloadEvent() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("ConfirmationText") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("ConfirmationText") }) { }
        /// <summary>
        /// A null ConfirmationText writes the absent marker instead, and any other string goes
        /// through _w0.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.Toolbox.OnBeforeUnloadEvent value)
        {
            { var __v = value.ConfirmationText; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema };
        public override global::JalviVan.SpawnJS.Toolbox.OnBeforeUnloadEvent ReadMembers(ref JSTapeReader reader)
        {
            // If the read returns null, ConfirmationText keeps the value the constructor gave it.
            var value = new global::JalviVan.SpawnJS.Toolbox.OnBeforeUnloadEvent();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.ConfirmationText = __raw; } }
            return value;
        }
    }
}
