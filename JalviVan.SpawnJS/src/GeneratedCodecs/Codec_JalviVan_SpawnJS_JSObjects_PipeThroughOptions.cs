/*
 * Converts a PipeThroughOptions object to and from the tape format. It covers three nullable
 * flags, PreventClose, PreventAbort and PreventCancel, and an AbortSignal. WriteMembers writes
 * them in that order and marks null ones absent. ReadMembers reads them back in the same order
 * into a new object, and ReadMemberSchemas lists the read schemas in that order.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_PipeThroughOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.PipeThroughOptions>
    {
        private readonly JSPocoMember<Nullable<bool>> _w0 = new();
        private readonly JSPocoMember<Nullable<bool>> _w1 = new();
        private readonly JSPocoMember<Nullable<bool>> _w2 = new();
        /// <summary>
        /// Slot 3 holds an AbortSignal object, whose conversion is left to JSPocoMember of that
        /// type. This class only checks it for null.
        /// </summary>
        private readonly JSPocoMember<AbortSignal> _w3 = new();
        private readonly JSPocoMember<Nullable<bool>> _r0 = new();
        private readonly JSPocoMember<Nullable<bool>> _r1 = new();
        private readonly JSPocoMember<Nullable<bool>> _r2 = new();
        private readonly JSPocoMember<AbortSignal> _r3 = new();
        /// <summary>
        /// The names are "preventClose", "preventAbort", "preventCancel" and "signal". Moving one
        /// of them without moving its write, read and schema entry would pair a value with the
        /// wrong name.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_PipeThroughOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("PreventClose"), JsonNamingPolicy.CamelCase.ConvertName("PreventAbort"), JsonNamingPolicy.CamelCase.ConvertName("PreventCancel"), JsonNamingPolicy.CamelCase.ConvertName("Signal") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("PreventClose"), JsonNamingPolicy.CamelCase.ConvertName("PreventAbort"), JsonNamingPolicy.CamelCase.ConvertName("PreventCancel"), JsonNamingPolicy.CamelCase.ConvertName("Signal") }) { }
        /// <summary>
        /// For example, PreventAbort = false is written through _w1 as a value. Signal = null
        /// instead produces tape.WriteAbsent() in slot 3.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.PipeThroughOptions value)
        {
            { var __v = value.PreventClose; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.PreventAbort; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.PreventCancel; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.Signal; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.PipeThroughOptions ReadMembers(ref JSTapeReader reader)
        {
            // Any property whose read member returns null keeps its constructor value.
            var value = new global::JalviVan.SpawnJS.JSObjects.PipeThroughOptions();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.PreventClose = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.PreventAbort = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.PreventCancel = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.Signal = __raw; } }
            return value;
        }
    }
}
