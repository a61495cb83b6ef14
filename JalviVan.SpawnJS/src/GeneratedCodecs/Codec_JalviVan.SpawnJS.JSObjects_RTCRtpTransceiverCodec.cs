/*
 * Converts RTCRtpTransceiverCodec to and from a JSTape for four members whose JSON names are
 * derived by JsonNamingPolicy.CamelCase at construction. Each member takes a different path.
 * Channels is int? and optional, and ClockRate is a plain int that is always written and always
 * assigned. A null MimeType goes to tape.WriteNull, and a null SdpFmtpLine to tape.WriteAbsent.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RTCRtpTransceiverCodec : JSPocoCodec<JalviVan.SpawnJS.JSObjects.RTCRtpTransceiverCodec>
    {
        private readonly JSPocoMember<System.Nullable<int>> _w0 = new JSPocoMember<System.Nullable<int>>();
        private readonly JSPocoMember<int> _w1 = new JSPocoMember<int>();
        private readonly JSPocoMember<string> _w2 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _w3 = new JSPocoMember<string>();
        private readonly JSPocoMember<System.Nullable<int>> _r0 = new JSPocoMember<System.Nullable<int>>();
        private readonly JSPocoMember<int> _r1 = new JSPocoMember<int>();
        private readonly JSPocoMember<string> _r2 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r3 = new JSPocoMember<string>();

        /// <summary>
        /// "SdpFmtpLine" becomes "sdpFmtpLine" and "MimeType" becomes "mimeType"; only the leading
        /// capital is lowered for these names.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_RTCRtpTransceiverCodec()
            : base(new string[] { JsonNamingPolicy.CamelCase.ConvertName("Channels"), JsonNamingPolicy.CamelCase.ConvertName("ClockRate"), JsonNamingPolicy.CamelCase.ConvertName("MimeType"), JsonNamingPolicy.CamelCase.ConvertName("SdpFmtpLine") },
                   new string[] { JsonNamingPolicy.CamelCase.ConvertName("Channels"), JsonNamingPolicy.CamelCase.ConvertName("ClockRate"), JsonNamingPolicy.CamelCase.ConvertName("MimeType"), JsonNamingPolicy.CamelCase.ConvertName("SdpFmtpLine") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.RTCRtpTransceiverCodec value)
        {
            { var v = value.Channels; if (v == null) tape.WriteAbsent(); else _w0.Write(tape, v); }
            // ClockRate has no null case, so a value of 0 is written like any other.
            _w1.Write(tape, value.ClockRate);
            { var v = value.MimeType; if (v == null) tape.WriteNull(); else _w2.Write(tape, v); }
            { var v = value.SdpFmtpLine; if (v == null) tape.WriteAbsent(); else _w3.Write(tape, v); }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        }

        /// <summary>
        /// Reads follow the write order. ClockRate is assigned whatever _r1 returns, and the other
        /// three only when non-null.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.RTCRtpTransceiverCodec ReadMembers(ref JSTapeReader reader)
        {
            var o = new JalviVan.SpawnJS.JSObjects.RTCRtpTransceiverCodec();
            { var v = _r0.Read(ref reader); if (v != null) o.Channels = v; }
            o.ClockRate = _r1.Read(ref reader);
            { var v = _r2.Read(ref reader); if (v != null) o.MimeType = v; }
            { var v = _r3.Read(ref reader); if (v != null) o.SdpFmtpLine = v; }
            return o;
        }
    }
}
