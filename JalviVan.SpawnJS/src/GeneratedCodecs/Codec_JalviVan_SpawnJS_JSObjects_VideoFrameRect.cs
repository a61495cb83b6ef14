/*
 * Converts a VideoFrameRect object to and from a tape of four Int32 members named x, y, width and
 * height. The values are value types with no null path, so every call writes or reads all four in
 * that order, matching the name arrays and ReadMemberSchemas by index.
 */
using System;
using System.Text.Json;

#pragma warning disable CS0168, CS0618, CS8019, CS8073, IDE0060
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_VideoFrameRect : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.VideoFrameRect>
    {
        private readonly JSPocoMember<global::System.Int32> _w0 = new JSPocoMember<global::System.Int32>();
        private readonly JSPocoMember<global::System.Int32> _w1 = new JSPocoMember<global::System.Int32>();
        private readonly JSPocoMember<global::System.Int32> _w2 = new JSPocoMember<global::System.Int32>();
        private readonly JSPocoMember<global::System.Int32> _w3 = new JSPocoMember<global::System.Int32>();
        private readonly JSPocoMember<global::System.Int32> _r0 = new JSPocoMember<global::System.Int32>();
        private readonly JSPocoMember<global::System.Int32> _r1 = new JSPocoMember<global::System.Int32>();
        private readonly JSPocoMember<global::System.Int32> _r2 = new JSPocoMember<global::System.Int32>();
        private readonly JSPocoMember<global::System.Int32> _r3 = new JSPocoMember<global::System.Int32>();

        /// <summary>
        /// Names pass through JsonNamingPolicy.CamelCase. For example, "X" becomes "x" and "Width"
        /// becomes "width". Both arrays get the same four results in the same order.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_VideoFrameRect() : base(new string[] { JsonNamingPolicy.CamelCase.ConvertName("X"), JsonNamingPolicy.CamelCase.ConvertName("Y"), JsonNamingPolicy.CamelCase.ConvertName("Width"), JsonNamingPolicy.CamelCase.ConvertName("Height") }, new string[] { JsonNamingPolicy.CamelCase.ConvertName("X"), JsonNamingPolicy.CamelCase.ConvertName("Y"), JsonNamingPolicy.CamelCase.ConvertName("Width"), JsonNamingPolicy.CamelCase.ConvertName("Height") })
        {
        }

        /// <summary>
        /// Writes all four fields unconditionally. This method does not check sign or range, so a
        /// negative width is passed to _w2 as it is.
        /// </summary>
        public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, global::JalviVan.SpawnJS.JSObjects.VideoFrameRect value)
        {
            var v0 = value.X;
            _w0.Write(tape, v0);
            var v1 = value.Y;
            _w1.Write(tape, v1);
            var v2 = value.Width;
            _w2.Write(tape, v2);
            var v3 = value.Height;
            _w3.Write(tape, v3);
        }

        /// <summary>
        /// Reader schemas in index order: x, y, width, height. A new array is built on each call.
        /// </summary>
        protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas() => new global::JalviVan.SpawnJS.JSSchema[]
        {
            _r0.Schema,
            _r1.Schema,
            _r2.Schema,
            _r3.Schema,
        };

        /// <summary>
        /// Reads in write order and assigns each result directly, since an int has no null to skip.
        /// Every field of the returned rectangle comes from the tape.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.VideoFrameRect ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            global::JalviVan.SpawnJS.JSObjects.VideoFrameRect result = new global::JalviVan.SpawnJS.JSObjects.VideoFrameRect();
            var m0 = _r0.Read(ref reader);
            result.X = m0;
            var m1 = _r1.Read(ref reader);
            result.Y = m1;
            var m2 = _r2.Read(ref reader);
            result.Width = m2;
            var m3 = _r3.Read(ref reader);
            result.Height = m3;
            return result;
        }
    }
}
#pragma warning restore CS0168, CS0618, CS8019, CS8073, IDE0060
