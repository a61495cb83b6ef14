/*
 * Converts GPUProgrammableStage to and from a JSTape for module, entryPoint and constants. One
 * index order is kept across the constructor's name lists, WriteMembers, ReadMemberSchemas and
 * ReadMembers. Member types and null handling are the same as the last three members of the
 * GPUFragmentState codec.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Collections.Generic;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUProgrammableStage : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GPUProgrammableStage>
    {
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUShaderModule> _w0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUShaderModule>();
        private readonly JSPocoMember<string> _w1 = new JSPocoMember<string>();
        private readonly JSPocoMember<Dictionary<string, object>> _w2 = new JSPocoMember<Dictionary<string, object>>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUShaderModule> _r0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUShaderModule>();
        private readonly JSPocoMember<string> _r1 = new JSPocoMember<string>();
        private readonly JSPocoMember<Dictionary<string, object>> _r2 = new JSPocoMember<Dictionary<string, object>>();

        public Codec_JalviVan_SpawnJS_JSObjects_GPUProgrammableStage()
            : base(new string[] { "module", "entryPoint", "constants" },
                   new string[] { "module", "entryPoint", "constants" })
        {
        }

        /// <summary>
        /// value must not be null. A null Module is written with tape.WriteNull, and a null
        /// EntryPoint or Constants with tape.WriteAbsent.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GPUProgrammableStage value)
        {
            { var v = value.Module; if (v == null) tape.WriteNull(); else _w0.Write(tape, v); }
            { var v = value.EntryPoint; if (v == null) tape.WriteAbsent(); else _w1.Write(tape, v); }
            { var v = value.Constants; if (v == null) tape.WriteAbsent(); else _w2.Write(tape, v); }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            // Schemas are in the same index order as the reads: module, entryPoint, constants.
            return new[] { _r0.Schema, _r1.Schema, _r2.Schema };
        }

        /// <summary>
        /// Reads run module, entryPoint, constants. A null result leaves that property at the
        /// default of the new object.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.GPUProgrammableStage ReadMembers(ref JSTapeReader reader)
        {
            var o = new JalviVan.SpawnJS.JSObjects.GPUProgrammableStage();
            { var v = _r0.Read(ref reader); if (v != null) o.Module = v; }
            { var v = _r1.Read(ref reader); if (v != null) o.EntryPoint = v; }
            { var v = _r2.Read(ref reader); if (v != null) o.Constants = v; }
            return o;
        }
    }
}
