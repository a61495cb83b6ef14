/*
 * Converts a GPUOrigin3DDict to and from a JS tape as three uint slots: x, y and z. No member can
 * be null, so writing has no null or absent branches, and reading assigns each value as soon as it
 * is read. The schema list follows the same x, y, z order.
 */
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUOrigin3DDict : JSPocoCodec<GPUOrigin3DDict>
    {
        /// <summary>
        /// Writers _w0 to _w2 and readers _r0 to _r2 are matched by index to X, Y and Z.
        /// </summary>
        private readonly JSPocoMember<uint> _w0 = new JSPocoMember<uint>();
        private readonly JSPocoMember<uint> _w1 = new JSPocoMember<uint>();
        private readonly JSPocoMember<uint> _w2 = new JSPocoMember<uint>();
        private readonly JSPocoMember<uint> _r0 = new JSPocoMember<uint>();
        private readonly JSPocoMember<uint> _r1 = new JSPocoMember<uint>();
        private readonly JSPocoMember<uint> _r2 = new JSPocoMember<uint>();

        /// <summary>
        /// "Z" camel-cases to "z", so the names on both sides are x, y and z.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUOrigin3DDict() : base(new string[] { JsonNamingPolicy.CamelCase.ConvertName("X"), JsonNamingPolicy.CamelCase.ConvertName("Y"), JsonNamingPolicy.CamelCase.ConvertName("Z") }, new string[] { JsonNamingPolicy.CamelCase.ConvertName("X"), JsonNamingPolicy.CamelCase.ConvertName("Y"), JsonNamingPolicy.CamelCase.ConvertName("Z") })
        {
        }

        public override void WriteMembers(JSTape tape, GPUOrigin3DDict value)
        {
            var tmp0 = value.X;
            _w0.Write(tape, tmp0);
            var tmp1 = value.Y;
            _w1.Write(tape, tmp1);
            var tmp2 = value.Z;
            _w2.Write(tape, tmp2);
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
        }

        public override GPUOrigin3DDict ReadMembers(ref JSTapeReader reader)
        {
            GPUOrigin3DDict value = new GPUOrigin3DDict();
            // The reads must stay in x, y, z order to line up with the name list and
            // ReadMemberSchemas.
            var tmp0 = _r0.Read(ref reader);
            value.X = tmp0;
            var tmp1 = _r1.Read(ref reader);
            value.Y = tmp1;
            var tmp2 = _r2.Read(ref reader);
            value.Z = tmp2;
            return value;
        }
    }
}
