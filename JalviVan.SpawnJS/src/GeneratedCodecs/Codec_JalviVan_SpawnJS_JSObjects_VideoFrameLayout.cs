/*
 * Converts a VideoFrameLayout to and from a JSTape as two uint members, offset then stride. The
 * base class gets the camel-case names for both directions. WriteMembers, ReadMemberSchemas and
 * ReadMembers all walk the members in that same order, index by index.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_VideoFrameLayout : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.VideoFrameLayout>
    {
        private readonly JSPocoMember<uint> _w0 = new();
        private readonly JSPocoMember<uint> _w1 = new();
        private readonly JSPocoMember<uint> _r0 = new();
        private readonly JSPocoMember<uint> _r1 = new();
        /// <summary>
        /// ConvertName turns "Offset" into "offset" and "Stride" into "stride". Both arrays hold
        /// those two names in the order the methods use.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_VideoFrameLayout() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Offset"), JsonNamingPolicy.CamelCase.ConvertName("Stride") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Offset"), JsonNamingPolicy.CamelCase.ConvertName("Stride") }) { }
        /// <summary>
        /// Both values are non-nullable uints, so there is no absent branch and an offset of 0 is
        /// written as 0.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.VideoFrameLayout value)
        {
            { _w0.Write(tape, value.Offset); }
            { _w1.Write(tape, value.Stride); }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.VideoFrameLayout ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.VideoFrameLayout();
            { value.Offset = _r0.Read(ref reader); }
            { value.Stride = _r1.Read(ref reader); }
            return value;
        }
    }
}
