/*
 * Moves the single ReflectionFormat string of an XRLightProbeInit to and from a JSTape under the
 * name "reflectionFormat". It is written as absent when null and left unset on read when the
 * reader yields null.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs {
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_XRLightProbeInit : JSPocoCodec<XRLightProbeInit> {
        private static readonly string _M0 = JsonNamingPolicy.CamelCase.ConvertName("ReflectionFormat");

        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();

        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();

        public Codec_JalviVan_SpawnJS_JSObjects_XRLightProbeInit() : base(new[] {
            _M0
        }, new[] {
            _M0
        }) { }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.XRLightProbeInit value) {
            string V0 = value.ReflectionFormat;
            // An empty string is not null, so it is written as a value rather than as absent.
            if (V0 == null) tape.WriteAbsent(); else _w0.Write(tape, V0);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] {
            _r0.Schema
        };

        public override JalviVan.SpawnJS.JSObjects.XRLightProbeInit ReadMembers(ref JSTapeReader reader) {
            JalviVan.SpawnJS.JSObjects.XRLightProbeInit value = new JalviVan.SpawnJS.JSObjects.XRLightProbeInit();

            string V0 = _r0.Read(ref reader);
            // Skipping the assignment on null keeps whatever default the XRLightProbeInit
            // constructor gave ReflectionFormat.
            if (V0 != null) value.ReflectionFormat = V0;

            return value;
        }
    }
}
