/*
 * Converts GPUPrimitiveState to and from a JSTape for five members: four carried as EnumString of
 * their enum type, and one bool?. Every member is optional in the same way. A null value is
 * written with tape.WriteAbsent, and a null read leaves the property untouched. Member position is
 * shared across the constructor's name lists, the write calls, the schema array and the reads, so
 * they must move together.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUPrimitiveState : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GPUPrimitiveState>
    {
        /// <summary>
        /// Write and read helpers are typed identically. Indexes 0 to 3 wrap the topology,
        /// index-format, front-face and cull-mode enums in EnumString, and index 4 is bool?.
        /// </summary>
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUPrimitiveTopology>> _w0 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUPrimitiveTopology>>();
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUIndexFormat>> _w1 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUIndexFormat>>();
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUFrontFace>> _w2 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUFrontFace>>();
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUCullMode>> _w3 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUCullMode>>();
        private readonly JSPocoMember<System.Nullable<bool>> _w4 = new JSPocoMember<System.Nullable<bool>>();
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUPrimitiveTopology>> _r0 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUPrimitiveTopology>>();
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUIndexFormat>> _r1 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUIndexFormat>>();
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUFrontFace>> _r2 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUFrontFace>>();
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUCullMode>> _r3 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUCullMode>>();
        private readonly JSPocoMember<System.Nullable<bool>> _r4 = new JSPocoMember<System.Nullable<bool>>();

        /// <summary>
        /// Names are literal camelCase strings, from topology at index 0 to unclippedDepth at index
        /// 4.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUPrimitiveState()
            : base(new string[] { "topology", "stripIndexFormat", "frontFace", "cullMode", "unclippedDepth" },
                   new string[] { "topology", "stripIndexFormat", "frontFace", "cullMode", "unclippedDepth" })
        {
        }

        /// <summary>
        /// value must not be null. Unlike several other codecs here, no member uses tape.WriteNull;
        /// every null becomes WriteAbsent.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GPUPrimitiveState value)
        {
            { var v = value.Topology; if (v == null) tape.WriteAbsent(); else _w0.Write(tape, v); }
            { var v = value.StripIndexFormat; if (v == null) tape.WriteAbsent(); else _w1.Write(tape, v); }
            { var v = value.FrontFace; if (v == null) tape.WriteAbsent(); else _w2.Write(tape, v); }
            { var v = value.CullMode; if (v == null) tape.WriteAbsent(); else _w3.Write(tape, v); }
            { var v = value.UnclippedDepth; if (v == null) tape.WriteAbsent(); else _w4.Write(tape, v); }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema };
        }

        /// <summary>
        /// Each read consumes one member in write order. Only non-null results are assigned, so
        /// StripIndexFormat and the others keep their constructor defaults when the read gives
        /// null.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.GPUPrimitiveState ReadMembers(ref JSTapeReader reader)
        {
            var o = new JalviVan.SpawnJS.JSObjects.GPUPrimitiveState();
            { var v = _r0.Read(ref reader); if (v != null) o.Topology = v; }
            { var v = _r1.Read(ref reader); if (v != null) o.StripIndexFormat = v; }
            { var v = _r2.Read(ref reader); if (v != null) o.FrontFace = v; }
            { var v = _r3.Read(ref reader); if (v != null) o.CullMode = v; }
            { var v = _r4.Read(ref reader); if (v != null) o.UnclippedDepth = v; }
            return o;
        }
    }
}
