/*
 * Converts a ResponseOptions to and from a JSTape as three members, Status, StatusText and
 * Headers, in that order. The base codec gets the camelCase names "status", "statusText" and
 * "headers" for both lists. Null properties are written as absent markers. On read, only non-null
 * results are copied onto a newly constructed object.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Text.Json;
using System;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ResponseOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.ResponseOptions>
    {
        /// <summary>
        /// Status is an int?, so a status of 0 is a value and is written. Only a missing value
        /// becomes absent.
        /// </summary>
        private readonly JSPocoMember<int?> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        /// <summary>
        /// Headers is a Union of a string-to-string Dictionary and a Headers object, so either
        /// shape goes through this single member.
        /// </summary>
        private readonly JSPocoMember<Union<Dictionary<string, string>, Headers>> _w2 = new();
        private readonly JSPocoMember<int?> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<Union<Dictionary<string, string>, Headers>> _r2 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_ResponseOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Status"), JsonNamingPolicy.CamelCase.ConvertName("StatusText"), JsonNamingPolicy.CamelCase.ConvertName("Headers") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Status"), JsonNamingPolicy.CamelCase.ConvertName("StatusText"), JsonNamingPolicy.CamelCase.ConvertName("Headers") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.ResponseOptions value)
        {
            { var __v = value.Status; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.StatusText; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.Headers; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.ResponseOptions ReadMembers(ref JSTapeReader reader)
        {
            // A property whose read returns null stays as the new ResponseOptions starts it.
            var value = new global::JalviVan.SpawnJS.JSObjects.ResponseOptions();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Status = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.StatusText = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.Headers = __raw; } }
            return value;
        }
    }
}
