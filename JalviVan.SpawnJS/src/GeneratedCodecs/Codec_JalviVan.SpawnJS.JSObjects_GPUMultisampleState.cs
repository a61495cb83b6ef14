/*
 * Converts GPUMultisampleState to and from a JSTape. All three members are nullable value types.
 * When a member has a value it goes through its helper, and when it has none it is recorded with
 * tape.WriteAbsent. On reading, only values that come back non-null are assigned.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUMultisampleState : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GPUMultisampleState>
    {
        private readonly JSPocoMember<System.Nullable<uint>> _w0 = new JSPocoMember<System.Nullable<uint>>();
        private readonly JSPocoMember<System.Nullable<uint>> _w1 = new JSPocoMember<System.Nullable<uint>>();
        private readonly JSPocoMember<System.Nullable<bool>> _w2 = new JSPocoMember<System.Nullable<bool>>();
        private readonly JSPocoMember<System.Nullable<uint>> _r0 = new JSPocoMember<System.Nullable<uint>>();
        private readonly JSPocoMember<System.Nullable<uint>> _r1 = new JSPocoMember<System.Nullable<uint>>();
        private readonly JSPocoMember<System.Nullable<bool>> _r2 = new JSPocoMember<System.Nullable<bool>>();

        public Codec_JalviVan_SpawnJS_JSObjects_GPUMultisampleState()
            : base(new string[] { "count", "mask", "alphaToCoverageEnabled" },
                   new string[] { "count", "mask", "alphaToCoverageEnabled" })
        {
        }

        /// <summary>
        /// Count and Mask are uint? and AlphaToCoverageEnabled is bool?, so v == null is true when
        /// HasValue is false. For example, Count = 4 goes to _w0.Write, while a null Count calls
        /// WriteAbsent.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GPUMultisampleState value)
        {
            { var v = value.Count; if (v == null) tape.WriteAbsent(); else _w0.Write(tape, v); }
            { var v = value.Mask; if (v == null) tape.WriteAbsent(); else _w1.Write(tape, v); }
            { var v = value.AlphaToCoverageEnabled; if (v == null) tape.WriteAbsent(); else _w2.Write(tape, v); }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema, _r1.Schema, _r2.Schema };
        }

        /// <summary>
        /// Reads follow the write order: count, mask, alphaToCoverageEnabled. A null read leaves
        /// the constructor's value in place.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.GPUMultisampleState ReadMembers(ref JSTapeReader reader)
        {
            var o = new JalviVan.SpawnJS.JSObjects.GPUMultisampleState();
            { var v = _r0.Read(ref reader); if (v != null) o.Count = v; }
            { var v = _r1.Read(ref reader); if (v != null) o.Mask = v; }
            { var v = _r2.Read(ref reader); if (v != null) o.AlphaToCoverageEnabled = v; }
            return o;
        }
    }
}
