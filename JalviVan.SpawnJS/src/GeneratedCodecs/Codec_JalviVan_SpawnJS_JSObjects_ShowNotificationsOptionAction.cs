/*
 * Converts a ShowNotificationsOptionAction to and from a JSTape as three string members, Action,
 * Title and Icon, in that order. The same camelCase names, "action", "title" and "icon", make up
 * both lists given to the base codec. Null strings are written as absent markers, and null reads
 * leave the matching property untouched on the new object.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ShowNotificationsOptionAction : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.ShowNotificationsOptionAction>
    {
        /// <summary>
        /// All three members are plain strings. An empty string is not null, so it is written as a
        /// value.
        /// </summary>
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _w2 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<string> _r2 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_ShowNotificationsOptionAction() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Action"), JsonNamingPolicy.CamelCase.ConvertName("Title"), JsonNamingPolicy.CamelCase.ConvertName("Icon") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Action"), JsonNamingPolicy.CamelCase.ConvertName("Title"), JsonNamingPolicy.CamelCase.ConvertName("Icon") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.ShowNotificationsOptionAction value)
        {
            { var __v = value.Action; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Title; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.Icon; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
        }
        /// <summary>
        /// Schema N here belongs to the Nth name and to _rN, so the three must move together.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.ShowNotificationsOptionAction ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.ShowNotificationsOptionAction();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Action = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Title = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.Icon = __raw; } }
            return value;
        }
    }
}
