/*
 * Converts GPUFragmentState to and from a JSTape for its four members: targets, module, entryPoint
 * and constants. The constructor's name lists, WriteMembers, ReadMemberSchemas and ReadMembers all
 * use the same index order. The _w helpers are used only for writing, and the _r helpers only for
 * reading and schemas.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Collections.Generic;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUFragmentState : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GPUFragmentState>
    {
        private readonly JSPocoMember<IEnumerable<JalviVan.SpawnJS.JSObjects.GPUColorTargetState>> _w0 = new JSPocoMember<IEnumerable<JalviVan.SpawnJS.JSObjects.GPUColorTargetState>>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUShaderModule> _w1 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUShaderModule>();
        private readonly JSPocoMember<string> _w2 = new JSPocoMember<string>();
        private readonly JSPocoMember<Dictionary<string, object>> _w3 = new JSPocoMember<Dictionary<string, object>>();
        private readonly JSPocoMember<IEnumerable<JalviVan.SpawnJS.JSObjects.GPUColorTargetState>> _r0 = new JSPocoMember<IEnumerable<JalviVan.SpawnJS.JSObjects.GPUColorTargetState>>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUShaderModule> _r1 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUShaderModule>();
        private readonly JSPocoMember<string> _r2 = new JSPocoMember<string>();
        private readonly JSPocoMember<Dictionary<string, object>> _r3 = new JSPocoMember<Dictionary<string, object>>();

        /// <summary>
        /// Both arrays list the same four names, in the order the helpers below use them.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUFragmentState()
            : base(new string[] { "targets", "module", "entryPoint", "constants" },
                   new string[] { "targets", "module", "entryPoint", "constants" })
        {
        }

        /// <summary>
        /// value must not be null. A null Targets or Module goes to tape.WriteNull, while a null
        /// EntryPoint or Constants goes to tape.WriteAbsent; non-null values are passed to their
        /// helper.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GPUFragmentState value)
        {
            { var v = value.Targets; if (v == null) tape.WriteNull(); else _w0.Write(tape, v); }
            { var v = value.Module; if (v == null) tape.WriteNull(); else _w1.Write(tape, v); }
            { var v = value.EntryPoint; if (v == null) tape.WriteAbsent(); else _w2.Write(tape, v); }
            { var v = value.Constants; if (v == null) tape.WriteAbsent(); else _w3.Write(tape, v); }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        }

        /// <summary>
        /// Each helper reads its member in write order. Only non-null results are assigned, so any
        /// member that reads back null keeps the new object's default.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.GPUFragmentState ReadMembers(ref JSTapeReader reader)
        {
            var o = new JalviVan.SpawnJS.JSObjects.GPUFragmentState();
            { var v = _r0.Read(ref reader); if (v != null) o.Targets = v; }
            { var v = _r1.Read(ref reader); if (v != null) o.Module = v; }
            { var v = _r2.Read(ref reader); if (v != null) o.EntryPoint = v; }
            { var v = _r3.Read(ref reader); if (v != null) o.Constants = v; }
            return o;
        }
    }
}
