/*
 * Converts a GPURenderBundleDescriptor to and from a JS tape through a single label slot. A null
 * label is written as absent, and on reading a null result leaves the new descriptor's label
 * untouched.
 */
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPURenderBundleDescriptor : JSPocoCodec<GPURenderBundleDescriptor>
    {
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();

        /// <summary>
        /// The name "label" is written as a literal rather than camel-cased from a property name.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPURenderBundleDescriptor() : base(new string[] { "label" }, new string[] { "label" })
        {
        }

        public override void WriteMembers(JSTape tape, GPURenderBundleDescriptor value)
        {
            var tmp0 = value.Label;
            if (tmp0 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, tmp0);
            }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema };
        }

        public override GPURenderBundleDescriptor ReadMembers(ref JSTapeReader reader)
        {
            GPURenderBundleDescriptor value = new GPURenderBundleDescriptor();
            // Read is called whether or not the label ends up assigned, so the read sequence stays
            // fixed.
            var tmp0 = _r0.Read(ref reader);
            if (tmp0 != null)
            {
                value.Label = tmp0;
            }
            return value;
        }
    }
}
