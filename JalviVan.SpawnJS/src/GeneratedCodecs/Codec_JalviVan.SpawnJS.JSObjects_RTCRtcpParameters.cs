/*
 * Converts RTCRtcpParameters to and from a JSTape for two optional members, cname (string) and
 * reducedSize (bool?), in that index order throughout.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RTCRtcpParameters : JSPocoCodec<JalviVan.SpawnJS.JSObjects.RTCRtcpParameters>
    {
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();
        private readonly JSPocoMember<System.Nullable<bool>> _w1 = new JSPocoMember<System.Nullable<bool>>();
        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();
        private readonly JSPocoMember<System.Nullable<bool>> _r1 = new JSPocoMember<System.Nullable<bool>>();

        public Codec_JalviVan_SpawnJS_JSObjects_RTCRtcpParameters()
            : base(new string[] { "cname", "reducedSize" },
                   new string[] { "cname", "reducedSize" })
        {
        }

        /// <summary>
        /// value must not be null. A null Cname, or a ReducedSize without a value, is recorded with
        /// tape.WriteAbsent; otherwise the value goes to its helper.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.RTCRtcpParameters value)
        {
            { var v = value.Cname; if (v == null) tape.WriteAbsent(); else _w0.Write(tape, v); }
            { var v = value.ReducedSize; if (v == null) tape.WriteAbsent(); else _w1.Write(tape, v); }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema, _r1.Schema };
        }

        /// <summary>
        /// Reads cname, then reducedSize. A property is assigned only when its read is non-null, so
        /// a ReducedSize of false is still assigned, since false is not null.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.RTCRtcpParameters ReadMembers(ref JSTapeReader reader)
        {
            var o = new JalviVan.SpawnJS.JSObjects.RTCRtcpParameters();
            { var v = _r0.Read(ref reader); if (v != null) o.Cname = v; }
            { var v = _r1.Read(ref reader); if (v != null) o.ReducedSize = v; }
            return o;
        }
    }
}
