/*
 * Converts a PushManagerSubscribeOptions object to and from the tape format. It covers
 * UserVisibleOnly as a plain bool and ApplicationServerKey as a string, under the names
 * "userVisibleOnly" and "applicationServerKey". Unlike the nullable members elsewhere, the bool
 * has no absent case.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_PushManagerSubscribeOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.PushManagerSubscribeOptions>
    {
        /// <summary>
        /// The bool is not nullable, so it is always written, false included, with no null check.
        /// </summary>
        private readonly JSPocoMember<bool> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<bool> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_PushManagerSubscribeOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("UserVisibleOnly"), JsonNamingPolicy.CamelCase.ConvertName("ApplicationServerKey") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("UserVisibleOnly"), JsonNamingPolicy.CamelCase.ConvertName("ApplicationServerKey") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.PushManagerSubscribeOptions value)
        {
            { _w0.Write(tape, value.UserVisibleOnly); }
            { var __v = value.ApplicationServerKey; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.PushManagerSubscribeOptions ReadMembers(ref JSTapeReader reader)
        {
            // UserVisibleOnly is assigned directly from _r0, with no null check. The key string is
            // assigned only when its read is not null.
            var value = new global::JalviVan.SpawnJS.JSObjects.PushManagerSubscribeOptions();
            { value.UserVisibleOnly = _r0.Read(ref reader); }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.ApplicationServerKey = __raw; } }
            return value;
        }
    }
}
