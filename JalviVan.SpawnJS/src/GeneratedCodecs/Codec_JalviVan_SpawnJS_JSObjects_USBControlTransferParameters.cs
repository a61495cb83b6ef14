/*
 * Converts USBControlTransferParameters, which has five nullable members: requestType and
 * recipient as strings, then request, value and index as ints. WriteMembers emits them in that
 * order and replaces nulls with absent markers. ReadMembers reads them back in the same order into
 * a new object and assigns only the non-null ones. Names are camel-cased from the property names
 * at construction.
 */
using System;
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_USBControlTransferParameters : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.USBControlTransferParameters>
    {
        /// <summary>
        /// The first two writers and readers carry strings and the last three carry int?, matching
        /// the property types on both sides.
        /// </summary>
        private readonly JSPocoMember<string?> _w0 = new JSPocoMember<string?>();
        private readonly JSPocoMember<string?> _w1 = new JSPocoMember<string?>();
        private readonly JSPocoMember<int?> _w2 = new JSPocoMember<int?>();
        private readonly JSPocoMember<int?> _w3 = new JSPocoMember<int?>();
        private readonly JSPocoMember<int?> _w4 = new JSPocoMember<int?>();
        private readonly JSPocoMember<string?> _r0 = new JSPocoMember<string?>();
        private readonly JSPocoMember<string?> _r1 = new JSPocoMember<string?>();
        private readonly JSPocoMember<int?> _r2 = new JSPocoMember<int?>();
        private readonly JSPocoMember<int?> _r3 = new JSPocoMember<int?>();
        private readonly JSPocoMember<int?> _r4 = new JSPocoMember<int?>();

        /// <summary>
        /// ConvertName lower-cases the leading letter, so "RequestType" becomes "requestType" and
        /// "Index" becomes "index". Both lists are identical.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_USBControlTransferParameters()
            : base(
                new[] { JsonNamingPolicy.CamelCase.ConvertName("RequestType"), JsonNamingPolicy.CamelCase.ConvertName("Recipient"), JsonNamingPolicy.CamelCase.ConvertName("Request"), JsonNamingPolicy.CamelCase.ConvertName("Value"), JsonNamingPolicy.CamelCase.ConvertName("Index") },
                new[] { JsonNamingPolicy.CamelCase.ConvertName("RequestType"), JsonNamingPolicy.CamelCase.ConvertName("Recipient"), JsonNamingPolicy.CamelCase.ConvertName("Request"), JsonNamingPolicy.CamelCase.ConvertName("Value"), JsonNamingPolicy.CamelCase.ConvertName("Index") })
        { }

        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.USBControlTransferParameters value)
        {
            var _v_RequestType = value.RequestType;
            if (_v_RequestType is null) { tape.WriteAbsent(); } else { _w0.Write(tape, _v_RequestType); }
            var _v_Recipient = value.Recipient;
            if (_v_Recipient is null) { tape.WriteAbsent(); } else { _w1.Write(tape, _v_Recipient); }
            var _v_Request = value.Request;
            if (_v_Request is null) { tape.WriteAbsent(); } else { _w2.Write(tape, _v_Request); }
            // A Value of 0 is not null and is written as a number; only null becomes absent.
            var _v_Value = value.Value;
            if (_v_Value is null) { tape.WriteAbsent(); } else { _w3.Write(tape, _v_Value); }
            var _v_Index = value.Index;
            if (_v_Index is null) { tape.WriteAbsent(); } else { _w4.Write(tape, _v_Index); }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema };

        /// <summary>
        /// Reads mirror the writes: the two strings go first into RequestType and Recipient, then
        /// the three ints.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.USBControlTransferParameters ReadMembers(ref JSTapeReader reader)
        {
            var target = new global::JalviVan.SpawnJS.JSObjects.USBControlTransferParameters();
            var _f0 = _r0.Read(ref reader);
            if (_f0 is not null) { target.RequestType = _f0; }
            var _f1 = _r1.Read(ref reader);
            if (_f1 is not null) { target.Recipient = _f1; }
            var _f2 = _r2.Read(ref reader);
            if (_f2 is not null) { target.Request = _f2; }
            var _f3 = _r3.Read(ref reader);
            // The reader for value is _r3, the fourth entry in ReadMemberSchemas, matching "value"
            // at index 3 of the name list.
            if (_f3 is not null) { target.Value = _f3; }
            var _f4 = _r4.Read(ref reader);
            // After the index read the object is returned; members whose reads were null keep
            // their constructor values.
            if (_f4 is not null) { target.Index = _f4; }
            return target;
        }
    }
}
