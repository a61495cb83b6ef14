/*
 * Encodes an XRTransientInputHitTestOptionsInit on a JSTape as profile, entity types and offset
 * ray, and rebuilds one from a tape in the same order. Profile is the only member whose null is
 * written as an explicit null; the entity types and offset ray are written as absent when null. On
 * read, every property is assigned only when its reader returns non-null.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs {
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_XRTransientInputHitTestOptionsInit : JSPocoCodec<XRTransientInputHitTestOptionsInit> {
        private static readonly string _M0 = JsonNamingPolicy.CamelCase.ConvertName("Profile");
        private static readonly string _M1 = JsonNamingPolicy.CamelCase.ConvertName("EntityTypes");
        private static readonly string _M2 = JsonNamingPolicy.CamelCase.ConvertName("OffsetRay");

        /// <summary>
        /// Profile's writer and reader are string members at index 0, matching _M0, "profile".
        /// </summary>
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();
        private readonly JSPocoMember<System.Collections.Generic.IEnumerable<string>> _w1 = new JSPocoMember<System.Collections.Generic.IEnumerable<string>>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.XRRay> _w2 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.XRRay>();

        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();
        private readonly JSPocoMember<System.Collections.Generic.IEnumerable<string>> _r1 = new JSPocoMember<System.Collections.Generic.IEnumerable<string>>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.XRRay> _r2 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.XRRay>();

        public Codec_JalviVan_SpawnJS_JSObjects_XRTransientInputHitTestOptionsInit() : base(new[] {
            _M0, _M1, _M2
        }, new[] {
            _M0, _M1, _M2
        }) { }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.XRTransientInputHitTestOptionsInit value) {
            string V0 = value.Profile;
            // Profile is written as an explicit null instead of absent, the same treatment Space
            // gets in the cube layer codec.
            if (V0 == null) tape.WriteNull(); else _w0.Write(tape, V0);

            System.Collections.Generic.IEnumerable<string> V1 = value.EntityTypes;
            if (V1 == null) tape.WriteAbsent(); else _w1.Write(tape, V1);

            JalviVan.SpawnJS.JSObjects.XRRay V2 = value.OffsetRay;
            if (V2 == null) tape.WriteAbsent(); else _w2.Write(tape, V2);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] {
            _r0.Schema, _r1.Schema, _r2.Schema
        };

        /// <summary>
        /// Although Profile is written as null when missing, the read side treats a null Profile
        /// like the optional members and skips the assignment, leaving the constructor's default.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.XRTransientInputHitTestOptionsInit ReadMembers(ref JSTapeReader reader) {
            JalviVan.SpawnJS.JSObjects.XRTransientInputHitTestOptionsInit value = new JalviVan.SpawnJS.JSObjects.XRTransientInputHitTestOptionsInit();

            string V0 = _r0.Read(ref reader);
            if (V0 != null) value.Profile = V0;

            System.Collections.Generic.IEnumerable<string> V1 = _r1.Read(ref reader);
            if (V1 != null) value.EntityTypes = V1;

            JalviVan.SpawnJS.JSObjects.XRRay V2 = _r2.Read(ref reader);
            if (V2 != null) value.OffsetRay = V2;

            return value;
        }
    }
}
