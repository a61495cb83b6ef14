/*
 * Converts a GPUBufferBinding to and from a JS tape through three slots: buffer, offset and size,
 * in that order. WriteMembers, ReadMembers and ReadMemberSchemas all follow the order of the name
 * lists handed to the base constructor. A missing buffer is written as an explicit null. A missing
 * offset or size is written as absent.
 */
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUBufferBinding : JSPocoCodec<GPUBufferBinding>
    {
        /// <summary>
        /// These write-side members are used only by WriteMembers; _r0 to _r2 below are separate
        /// instances that ReadMembers and ReadMemberSchemas use.
        /// </summary>
        private readonly JSPocoMember<GPUBuffer> _w0 = new JSPocoMember<GPUBuffer>();
        private readonly JSPocoMember<ulong?> _w1 = new JSPocoMember<ulong?>();
        private readonly JSPocoMember<ulong?> _w2 = new JSPocoMember<ulong?>();
        private readonly JSPocoMember<GPUBuffer> _r0 = new JSPocoMember<GPUBuffer>();
        private readonly JSPocoMember<ulong?> _r1 = new JSPocoMember<ulong?>();
        private readonly JSPocoMember<ulong?> _r2 = new JSPocoMember<ulong?>();

        /// <summary>
        /// Both name arrays are camel-cased from the property names, so "Buffer" becomes "buffer"
        /// and "Offset" becomes "offset".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUBufferBinding() : base(new string[] { JsonNamingPolicy.CamelCase.ConvertName("Buffer"), JsonNamingPolicy.CamelCase.ConvertName("Offset"), JsonNamingPolicy.CamelCase.ConvertName("Size") }, new string[] { JsonNamingPolicy.CamelCase.ConvertName("Buffer"), JsonNamingPolicy.CamelCase.ConvertName("Offset"), JsonNamingPolicy.CamelCase.ConvertName("Size") })
        {
        }

        public override void WriteMembers(JSTape tape, GPUBufferBinding value)
        {
            var tmp0 = value.Buffer;
            // A null buffer goes out through WriteNull, whereas the optional offset and size below
            // use WriteAbsent.
            if (tmp0 == null)
            {
                tape.WriteNull();
            }
            else
            {
                _w0.Write(tape, tmp0);
            }
            var tmp1 = value.Offset;
            if (!tmp1.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w1.Write(tape, tmp1);
            }
            var tmp2 = value.Size;
            if (!tmp2.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w2.Write(tape, tmp2);
            }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
        }

        public override GPUBufferBinding ReadMembers(ref JSTapeReader reader)
        {
            GPUBufferBinding value = new GPUBufferBinding();
            // The same reader is passed by ref to every Read in slot order. A null or empty result
            // leaves the property at whatever new GPUBufferBinding() gave it.
            var tmp0 = _r0.Read(ref reader);
            if (tmp0 != null)
            {
                value.Buffer = tmp0;
            }
            var tmp1 = _r1.Read(ref reader);
            if (tmp1.HasValue)
            {
                value.Offset = tmp1;
            }
            var tmp2 = _r2.Read(ref reader);
            if (tmp2.HasValue)
            {
                value.Size = tmp2;
            }
            return value;
        }
    }
}
