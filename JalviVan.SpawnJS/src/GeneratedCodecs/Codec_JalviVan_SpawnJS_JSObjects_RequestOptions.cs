/*
 * Converts a RequestOptions to and from a JSTape as thirteen members in a fixed order, Method
 * through Priority. Each member has a write field _wN and a read field _rN, where N is its
 * position in both name arrays given to the base codec. WriteMembers puts an absent marker
 * wherever a property is null. ReadMembers builds a new object and copies over only the values
 * that read back non-null. Nine members are strings, KeepAlive is a bool?, Headers and Signal are
 * object types, and Body is a nine-way Union.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RequestOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.RequestOptions>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<Headers> _w1 = new();
        /// <summary>
        /// Body can carry any one of nine types, from Blob to a raw byte[]. This class does not
        /// pick among them; it hands the whole Union to _w2 on write and takes it whole from _r2 on
        /// read.
        /// </summary>
        private readonly JSPocoMember<Union<Blob, ArrayBuffer, TypedArray, DataView, FormData, URLSearchParams, string, ReadableStream, byte[]>> _w2 = new();
        private readonly JSPocoMember<string> _w3 = new();
        private readonly JSPocoMember<string> _w4 = new();
        private readonly JSPocoMember<string> _w5 = new();
        private readonly JSPocoMember<string> _w6 = new();
        private readonly JSPocoMember<string> _w7 = new();
        private readonly JSPocoMember<string> _w8 = new();
        private readonly JSPocoMember<string> _w9 = new();
        /// <summary>
        /// KeepAlive is the only nullable value type here, and a bool? with no value counts as null
        /// in the checks below.
        /// </summary>
        private readonly JSPocoMember<bool?> _w10 = new();
        private readonly JSPocoMember<AbortSignal> _w11 = new();
        private readonly JSPocoMember<string> _w12 = new();
        /// <summary>
        /// The read fields mirror the write fields one for one, so _r2 holds the same Union type as
        /// _w2 and _r10 the same bool? as _w10.
        /// </summary>
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<Headers> _r1 = new();
        private readonly JSPocoMember<Union<Blob, ArrayBuffer, TypedArray, DataView, FormData, URLSearchParams, string, ReadableStream, byte[]>> _r2 = new();
        private readonly JSPocoMember<string> _r3 = new();
        private readonly JSPocoMember<string> _r4 = new();
        private readonly JSPocoMember<string> _r5 = new();
        private readonly JSPocoMember<string> _r6 = new();
        private readonly JSPocoMember<string> _r7 = new();
        private readonly JSPocoMember<string> _r8 = new();
        private readonly JSPocoMember<string> _r9 = new();
        private readonly JSPocoMember<bool?> _r10 = new();
        private readonly JSPocoMember<AbortSignal> _r11 = new();
        private readonly JSPocoMember<string> _r12 = new();
        /// <summary>
        /// CamelCase.ConvertName lowers the leading capital, so "ReferrerPolicy" becomes
        /// "referrerPolicy" and "KeepAlive" becomes "keepAlive". Both arrays list the same thirteen
        /// names in the same order.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_RequestOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Method"), JsonNamingPolicy.CamelCase.ConvertName("Headers"), JsonNamingPolicy.CamelCase.ConvertName("Body"), JsonNamingPolicy.CamelCase.ConvertName("Mode"), JsonNamingPolicy.CamelCase.ConvertName("Credentials"), JsonNamingPolicy.CamelCase.ConvertName("Cache"), JsonNamingPolicy.CamelCase.ConvertName("Redirect"), JsonNamingPolicy.CamelCase.ConvertName("Referrer"), JsonNamingPolicy.CamelCase.ConvertName("ReferrerPolicy"), JsonNamingPolicy.CamelCase.ConvertName("Integrity"), JsonNamingPolicy.CamelCase.ConvertName("KeepAlive"), JsonNamingPolicy.CamelCase.ConvertName("Signal"), JsonNamingPolicy.CamelCase.ConvertName("Priority") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Method"), JsonNamingPolicy.CamelCase.ConvertName("Headers"), JsonNamingPolicy.CamelCase.ConvertName("Body"), JsonNamingPolicy.CamelCase.ConvertName("Mode"), JsonNamingPolicy.CamelCase.ConvertName("Credentials"), JsonNamingPolicy.CamelCase.ConvertName("Cache"), JsonNamingPolicy.CamelCase.ConvertName("Redirect"), JsonNamingPolicy.CamelCase.ConvertName("Referrer"), JsonNamingPolicy.CamelCase.ConvertName("ReferrerPolicy"), JsonNamingPolicy.CamelCase.ConvertName("Integrity"), JsonNamingPolicy.CamelCase.ConvertName("KeepAlive"), JsonNamingPolicy.CamelCase.ConvertName("Signal"), JsonNamingPolicy.CamelCase.ConvertName("Priority") }) { }
        /// <summary>
        /// Each of the thirteen members leads to exactly one call on the tape, either its value or
        /// an absent marker, made in name order. This holds even when every property is null.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.RequestOptions value)
        {
            { var __v = value.Method; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Headers; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.Body; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.Mode; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
            { var __v = value.Credentials; if (__v is null) { tape.WriteAbsent(); } else { _w4.Write(tape, __v); } }
            { var __v = value.Cache; if (__v is null) { tape.WriteAbsent(); } else { _w5.Write(tape, __v); } }
            { var __v = value.Redirect; if (__v is null) { tape.WriteAbsent(); } else { _w6.Write(tape, __v); } }
            { var __v = value.Referrer; if (__v is null) { tape.WriteAbsent(); } else { _w7.Write(tape, __v); } }
            { var __v = value.ReferrerPolicy; if (__v is null) { tape.WriteAbsent(); } else { _w8.Write(tape, __v); } }
            { var __v = value.Integrity; if (__v is null) { tape.WriteAbsent(); } else { _w9.Write(tape, __v); } }
            { var __v = value.KeepAlive; if (__v is null) { tape.WriteAbsent(); } else { _w10.Write(tape, __v); } }
            { var __v = value.Signal; if (__v is null) { tape.WriteAbsent(); } else { _w11.Write(tape, __v); } }
            { var __v = value.Priority; if (__v is null) { tape.WriteAbsent(); } else { _w12.Write(tape, __v); } }
        }
        /// <summary>
        /// The thirteen schemas follow the same order as the read names, so schema N describes the
        /// Nth name.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema, _r8.Schema, _r9.Schema, _r10.Schema, _r11.Schema, _r12.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.RequestOptions ReadMembers(ref JSTapeReader reader)
        {
            // The new object is filled member by member, and a property whose read comes back null
            // keeps the value the constructor gave it. For example, if _r2.Read returns null, Body
            // is left as a new RequestOptions has it.
            var value = new global::JalviVan.SpawnJS.JSObjects.RequestOptions();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Method = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Headers = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.Body = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.Mode = __raw; } }
            { var __raw = _r4.Read(ref reader); if (__raw is not null) { value.Credentials = __raw; } }
            { var __raw = _r5.Read(ref reader); if (__raw is not null) { value.Cache = __raw; } }
            { var __raw = _r6.Read(ref reader); if (__raw is not null) { value.Redirect = __raw; } }
            { var __raw = _r7.Read(ref reader); if (__raw is not null) { value.Referrer = __raw; } }
            { var __raw = _r8.Read(ref reader); if (__raw is not null) { value.ReferrerPolicy = __raw; } }
            { var __raw = _r9.Read(ref reader); if (__raw is not null) { value.Integrity = __raw; } }
            { var __raw = _r10.Read(ref reader); if (__raw is not null) { value.KeepAlive = __raw; } }
            { var __raw = _r11.Read(ref reader); if (__raw is not null) { value.Signal = __raw; } }
            { var __raw = _r12.Read(ref reader); if (__raw is not null) { value.Priority = __raw; } }
            // Reads happen in name order. Adding or moving a member therefore means moving its
            // name, its _r field, its schema and its read together.
            return value;
        }
    }
}
