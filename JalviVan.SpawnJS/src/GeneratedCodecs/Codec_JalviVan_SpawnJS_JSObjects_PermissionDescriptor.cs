/*
 * Converts a PermissionDescriptor object to and from the tape format. It covers Name as a string
 * plus the nullable flags UserVisibleOnly and Sysex. WriteMembers marks each null member absent,
 * and ReadMembers refills a new object in the same order. ReadMemberSchemas lists the read schemas
 * in that order.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_PermissionDescriptor : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.PermissionDescriptor>
    {
        private readonly JSPocoMember<string> _w0 = new();
        /// <summary>
        /// The flags are bool?, so a false value is still written and only a missing value becomes
        /// absent.
        /// </summary>
        private readonly JSPocoMember<Nullable<bool>> _w1 = new();
        private readonly JSPocoMember<Nullable<bool>> _w2 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<Nullable<bool>> _r1 = new();
        private readonly JSPocoMember<Nullable<bool>> _r2 = new();
        /// <summary>
        /// The camel-cased names are "name", "userVisibleOnly" and "sysex", and each index lines up
        /// with the slot of the same number.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_PermissionDescriptor() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Name"), JsonNamingPolicy.CamelCase.ConvertName("UserVisibleOnly"), JsonNamingPolicy.CamelCase.ConvertName("Sysex") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Name"), JsonNamingPolicy.CamelCase.ConvertName("UserVisibleOnly"), JsonNamingPolicy.CamelCase.ConvertName("Sysex") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.PermissionDescriptor value)
        {
            { var __v = value.Name; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.UserVisibleOnly; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.Sysex; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.PermissionDescriptor ReadMembers(ref JSTapeReader reader)
        {
            // A null from a read member skips that property's assignment.
            var value = new global::JalviVan.SpawnJS.JSObjects.PermissionDescriptor();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Name = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.UserVisibleOnly = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.Sysex = __raw; } }
            return value;
        }
    }
}
