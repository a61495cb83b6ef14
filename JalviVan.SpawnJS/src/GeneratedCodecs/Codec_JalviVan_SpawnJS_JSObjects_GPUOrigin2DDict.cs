/*
 * Converts a GPUOrigin2DDict to and from a JS tape as two uint slots, x then y. Both are value
 * types, so WriteMembers writes them unconditionally and ReadMembers assigns whatever each read
 * returns. ReadMemberSchemas lists the read schemas in the same x, y order.
 */
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUOrigin2DDict : JSPocoCodec<GPUOrigin2DDict>
    {
        private readonly JSPocoMember<uint> _w0 = new JSPocoMember<uint>();
        private readonly JSPocoMember<uint> _w1 = new JSPocoMember<uint>();
        private readonly JSPocoMember<uint> _r0 = new JSPocoMember<uint>();
        private readonly JSPocoMember<uint> _r1 = new JSPocoMember<uint>();

        /// <summary>
        /// "X" and "Y" camel-case to "x" and "y". Both arrays list them in the order the methods
        /// below use.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUOrigin2DDict() : base(new string[] { JsonNamingPolicy.CamelCase.ConvertName("X"), JsonNamingPolicy.CamelCase.ConvertName("Y") }, new string[] { JsonNamingPolicy.CamelCase.ConvertName("X"), JsonNamingPolicy.CamelCase.ConvertName("Y") })
        {
        }

        public override void WriteMembers(JSTape tape, GPUOrigin2DDict value)
        {
            var tmp0 = value.X;
            _w0.Write(tape, tmp0);
            var tmp1 = value.Y;
            _w1.Write(tape, tmp1);
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema };
        }

        public override GPUOrigin2DDict ReadMembers(ref JSTapeReader reader)
        {
            GPUOrigin2DDict value = new GPUOrigin2DDict();
            // The first Read takes the x slot and the second takes the y slot, both from the same
            // ref reader.
            var tmp0 = _r0.Read(ref reader);
            value.X = tmp0;
            var tmp1 = _r1.Read(ref reader);
            value.Y = tmp1;
            return value;
        }
    }
}
