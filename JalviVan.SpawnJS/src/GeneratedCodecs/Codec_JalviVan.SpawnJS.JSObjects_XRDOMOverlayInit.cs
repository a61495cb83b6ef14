/*
 * Converts XRDOMOverlayInit to and from a JSTape for its one member, root, an HTMLElement whose
 * name comes from JsonNamingPolicy.CamelCase converting "Root" to "root".
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_XRDOMOverlayInit : JSPocoCodec<JalviVan.SpawnJS.JSObjects.XRDOMOverlayInit>
    {
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.HTMLElement> _w0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.HTMLElement>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.HTMLElement> _r0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.HTMLElement>();

        public Codec_JalviVan_SpawnJS_JSObjects_XRDOMOverlayInit()
            : base(new string[] { JsonNamingPolicy.CamelCase.ConvertName("Root") },
                   new string[] { JsonNamingPolicy.CamelCase.ConvertName("Root") })
        {
        }

        /// <summary>
        /// value must not be null. A null Root is recorded with tape.WriteAbsent; otherwise the
        /// element is passed to _w0.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.XRDOMOverlayInit value)
        {
            { var v = value.Root; if (v == null) tape.WriteAbsent(); else _w0.Write(tape, v); }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema };
        }

        /// <summary>
        /// A null read leaves Root at the default of the newly built object.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.XRDOMOverlayInit ReadMembers(ref JSTapeReader reader)
        {
            var o = new JalviVan.SpawnJS.JSObjects.XRDOMOverlayInit();
            { var v = _r0.Read(ref reader); if (v != null) o.Root = v; }
            return o;
        }
    }
}
