/*
 * Converts a GPUColorDict to and from a JS tape as four double slots: r, g, b and a, in that
 * order. Every component is a value type. WriteMembers therefore writes all four with no null or
 * absent check, and ReadMembers assigns each read result directly.
 */
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUColorDict : JSPocoCodec<GPUColorDict>
    {
        /// <summary>
        /// _w0 to _w3 write R, G, B and A. _r0 to _r3 read them and supply the schemas, position
        /// for position.
        /// </summary>
        private readonly JSPocoMember<double> _w0 = new JSPocoMember<double>();
        private readonly JSPocoMember<double> _w1 = new JSPocoMember<double>();
        private readonly JSPocoMember<double> _w2 = new JSPocoMember<double>();
        private readonly JSPocoMember<double> _w3 = new JSPocoMember<double>();
        private readonly JSPocoMember<double> _r0 = new JSPocoMember<double>();
        private readonly JSPocoMember<double> _r1 = new JSPocoMember<double>();
        private readonly JSPocoMember<double> _r2 = new JSPocoMember<double>();
        private readonly JSPocoMember<double> _r3 = new JSPocoMember<double>();

        /// <summary>
        /// CamelCase.ConvertName lowercases a single capital letter, so "R" becomes "r" and "A"
        /// becomes "a".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUColorDict() : base(new string[] { JsonNamingPolicy.CamelCase.ConvertName("R"), JsonNamingPolicy.CamelCase.ConvertName("G"), JsonNamingPolicy.CamelCase.ConvertName("B"), JsonNamingPolicy.CamelCase.ConvertName("A") }, new string[] { JsonNamingPolicy.CamelCase.ConvertName("R"), JsonNamingPolicy.CamelCase.ConvertName("G"), JsonNamingPolicy.CamelCase.ConvertName("B"), JsonNamingPolicy.CamelCase.ConvertName("A") })
        {
        }

        public override void WriteMembers(JSTape tape, GPUColorDict value)
        {
            var tmp0 = value.R;
            _w0.Write(tape, tmp0);
            var tmp1 = value.G;
            _w1.Write(tape, tmp1);
            var tmp2 = value.B;
            _w2.Write(tape, tmp2);
            var tmp3 = value.A;
            _w3.Write(tape, tmp3);
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        }

        public override GPUColorDict ReadMembers(ref JSTapeReader reader)
        {
            GPUColorDict value = new GPUColorDict();
            // The same ref reader feeds all four reads in r, g, b, a order. Reordering these reads
            // would swap the components.
            var tmp0 = _r0.Read(ref reader);
            value.R = tmp0;
            var tmp1 = _r1.Read(ref reader);
            value.G = tmp1;
            var tmp2 = _r2.Read(ref reader);
            value.B = tmp2;
            var tmp3 = _r3.Read(ref reader);
            value.A = tmp3;
            return value;
        }
    }
}
