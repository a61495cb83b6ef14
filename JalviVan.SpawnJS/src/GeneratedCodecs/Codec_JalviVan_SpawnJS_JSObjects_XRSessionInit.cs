/*
 * Converts an XRSessionInit to and from a JSTape through three optional members: required feature
 * names, optional feature names and the DOM overlay settings. WriteMembers marks a null property
 * as absent, and ReadMembers assigns only non-null results onto a freshly constructed object.
 * Indexes 0 to 2 tie each camel-cased name to its writer, reader and schema.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs {
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_XRSessionInit : JSPocoCodec<XRSessionInit> {
        private static readonly string _M0 = JsonNamingPolicy.CamelCase.ConvertName("RequiredFeatures");
        private static readonly string _M1 = JsonNamingPolicy.CamelCase.ConvertName("OptionalFeatures");
        /// <summary>
        /// "DomOverlay" converts to "domOverlay" under the camel-case policy.
        /// </summary>
        private static readonly string _M2 = JsonNamingPolicy.CamelCase.ConvertName("DomOverlay");

        /// <summary>
        /// The two feature lists share a member type but keep separate instances, one per position.
        /// </summary>
        private readonly JSPocoMember<System.Collections.Generic.IEnumerable<string>> _w0 = new JSPocoMember<System.Collections.Generic.IEnumerable<string>>();
        private readonly JSPocoMember<System.Collections.Generic.IEnumerable<string>> _w1 = new JSPocoMember<System.Collections.Generic.IEnumerable<string>>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.XRDOMOverlayInit> _w2 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.XRDOMOverlayInit>();

        private readonly JSPocoMember<System.Collections.Generic.IEnumerable<string>> _r0 = new JSPocoMember<System.Collections.Generic.IEnumerable<string>>();
        private readonly JSPocoMember<System.Collections.Generic.IEnumerable<string>> _r1 = new JSPocoMember<System.Collections.Generic.IEnumerable<string>>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.XRDOMOverlayInit> _r2 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.XRDOMOverlayInit>();

        /// <summary>
        /// Both arrays hold requiredFeatures, optionalFeatures and domOverlay in that order,
        /// matching WriteMembers.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_XRSessionInit() : base(new[] {
            _M0, _M1, _M2
        }, new[] {
            _M0, _M1, _M2
        }) { }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.XRSessionInit value) {
            System.Collections.Generic.IEnumerable<string> V0 = value.RequiredFeatures;
            // A null list becomes absent, while an empty list is non-null and is passed to the
            // writer as a value.
            if (V0 == null) tape.WriteAbsent(); else _w0.Write(tape, V0);

            System.Collections.Generic.IEnumerable<string> V1 = value.OptionalFeatures;
            if (V1 == null) tape.WriteAbsent(); else _w1.Write(tape, V1);

            JalviVan.SpawnJS.JSObjects.XRDOMOverlayInit V2 = value.DomOverlay;
            if (V2 == null) tape.WriteAbsent(); else _w2.Write(tape, V2);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] {
            _r0.Schema, _r1.Schema, _r2.Schema
        };

        /// <summary>
        /// Reads follow the order of ReadMemberSchemas; a null result leaves the constructor's
        /// value for that property in place.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.XRSessionInit ReadMembers(ref JSTapeReader reader) {
            JalviVan.SpawnJS.JSObjects.XRSessionInit value = new JalviVan.SpawnJS.JSObjects.XRSessionInit();

            System.Collections.Generic.IEnumerable<string> V0 = _r0.Read(ref reader);
            if (V0 != null) value.RequiredFeatures = V0;

            System.Collections.Generic.IEnumerable<string> V1 = _r1.Read(ref reader);
            if (V1 != null) value.OptionalFeatures = V1;

            JalviVan.SpawnJS.JSObjects.XRDOMOverlayInit V2 = _r2.Read(ref reader);
            if (V2 != null) value.DomOverlay = V2;

            return value;
        }
    }
}
