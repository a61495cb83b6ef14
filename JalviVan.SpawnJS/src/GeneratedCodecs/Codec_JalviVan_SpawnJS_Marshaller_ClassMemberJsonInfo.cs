/*
 * Converts a ClassMemberJsonInfo to and from a JSTape as eight members. These are a default value,
 * a name, the two System.Text.Json attributes, the reflection PropertyInfo and FieldInfo, the
 * member Type and a RuntimeTypeIsKnown flag. Names, writes, schemas and reads all follow that
 * order. The first seven are reference types and become the absent marker when null. The flag is a
 * plain bool and always goes on the tape.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_Marshaller_ClassMemberJsonInfo : JSPocoCodec<global::JalviVan.SpawnJS.Marshaller.ClassMemberJsonInfo>
    {
        /// <summary>
        /// DefaultValue is typed object, so _w0 and _r0 take it whatever its runtime type. The bool
        /// pair, _w7 and _r7, is the only non-nullable member.
        /// </summary>
        private readonly JSPocoMember<object> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<JsonIgnoreAttribute> _w2 = new();
        private readonly JSPocoMember<JsonPropertyNameAttribute> _w3 = new();
        private readonly JSPocoMember<PropertyInfo> _w4 = new();
        private readonly JSPocoMember<FieldInfo> _w5 = new();
        private readonly JSPocoMember<Type> _w6 = new();
        private readonly JSPocoMember<bool> _w7 = new();
        private readonly JSPocoMember<object> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<JsonIgnoreAttribute> _r2 = new();
        private readonly JSPocoMember<JsonPropertyNameAttribute> _r3 = new();
        private readonly JSPocoMember<PropertyInfo> _r4 = new();
        private readonly JSPocoMember<FieldInfo> _r5 = new();
        private readonly JSPocoMember<Type> _r6 = new();
        private readonly JSPocoMember<bool> _r7 = new();
        /// <summary>
        /// The arrays hold the same eight camel-cased names. "JsonIgnoreAttribute" becomes
        /// "jsonIgnoreAttribute" and "MemberType" becomes "memberType", while "runtimeTypeIsKnown"
        /// takes slot 7.
        /// </summary>
        public Codec_JalviVan_SpawnJS_Marshaller_ClassMemberJsonInfo() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("DefaultValue"), JsonNamingPolicy.CamelCase.ConvertName("Name"), JsonNamingPolicy.CamelCase.ConvertName("JsonIgnoreAttribute"), JsonNamingPolicy.CamelCase.ConvertName("JsonPropertyNameAttribute"), JsonNamingPolicy.CamelCase.ConvertName("PropertyInfo"), JsonNamingPolicy.CamelCase.ConvertName("FieldInfo"), JsonNamingPolicy.CamelCase.ConvertName("MemberType"), JsonNamingPolicy.CamelCase.ConvertName("RuntimeTypeIsKnown") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("DefaultValue"), JsonNamingPolicy.CamelCase.ConvertName("Name"), JsonNamingPolicy.CamelCase.ConvertName("JsonIgnoreAttribute"), JsonNamingPolicy.CamelCase.ConvertName("JsonPropertyNameAttribute"), JsonNamingPolicy.CamelCase.ConvertName("PropertyInfo"), JsonNamingPolicy.CamelCase.ConvertName("FieldInfo"), JsonNamingPolicy.CamelCase.ConvertName("MemberType"), JsonNamingPolicy.CamelCase.ConvertName("RuntimeTypeIsKnown") }) { }
        /// <summary>
        /// A null reference member calls WriteAbsent. For example, an info with a PropertyInfo but
        /// no FieldInfo writes through _w4, then an absent marker for FieldInfo rather than leaving
        /// that slot out. RuntimeTypeIsKnown is written even when false.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.Marshaller.ClassMemberJsonInfo value)
        {
            { var __v = value.DefaultValue; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Name; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.JsonIgnoreAttribute; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.JsonPropertyNameAttribute; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
            { var __v = value.PropertyInfo; if (__v is null) { tape.WriteAbsent(); } else { _w4.Write(tape, __v); } }
            { var __v = value.FieldInfo; if (__v is null) { tape.WriteAbsent(); } else { _w5.Write(tape, __v); } }
            { var __v = value.MemberType; if (__v is null) { tape.WriteAbsent(); } else { _w6.Write(tape, __v); } }
            { _w7.Write(tape, value.RuntimeTypeIsKnown); }
        }
        /// <summary>
        /// Eight schemas, one per _r field, in read order.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema };
        /// <summary>
        /// Reads the eight members in slot order through the same ref reader.
        /// </summary>
        public override global::JalviVan.SpawnJS.Marshaller.ClassMemberJsonInfo ReadMembers(ref JSTapeReader reader)
        {
            // Reference members keep the constructor's value when their read returns null.
            // RuntimeTypeIsKnown is assigned whatever the read yields, false included.
            var value = new global::JalviVan.SpawnJS.Marshaller.ClassMemberJsonInfo();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.DefaultValue = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Name = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.JsonIgnoreAttribute = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.JsonPropertyNameAttribute = __raw; } }
            { var __raw = _r4.Read(ref reader); if (__raw is not null) { value.PropertyInfo = __raw; } }
            { var __raw = _r5.Read(ref reader); if (__raw is not null) { value.FieldInfo = __raw; } }
            { var __raw = _r6.Read(ref reader); if (__raw is not null) { value.MemberType = __raw; } }
            { value.RuntimeTypeIsKnown = _r7.Read(ref reader); }
            return value;
        }
    }
}
