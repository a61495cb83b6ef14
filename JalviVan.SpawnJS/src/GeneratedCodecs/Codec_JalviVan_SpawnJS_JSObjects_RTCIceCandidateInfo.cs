/*
 * Converts an RTCIceCandidateInfo to and from a JS tape across four slots: candidate, sdpMid,
 * sdpMLineIndex and usernameFragment. Three are strings and one is an int?. Any member without a
 * value is written as absent, and reading assigns a member only when the result is non-null or has
 * a value. WriteMembers, ReadMembers and ReadMemberSchemas share that slot order.
 */
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RTCIceCandidateInfo : JSPocoCodec<RTCIceCandidateInfo>
    {
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _w1 = new JSPocoMember<string>();
        /// <summary>
        /// This is the only value-typed member, so it is tested with HasValue rather than against
        /// null.
        /// </summary>
        private readonly JSPocoMember<int?> _w2 = new JSPocoMember<int?>();
        private readonly JSPocoMember<string> _w3 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r1 = new JSPocoMember<string>();
        private readonly JSPocoMember<int?> _r2 = new JSPocoMember<int?>();
        private readonly JSPocoMember<string> _r3 = new JSPocoMember<string>();

        /// <summary>
        /// The names are literals, so "sdpMLineIndex" keeps its exact casing without depending on a
        /// naming policy.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_RTCIceCandidateInfo() : base(new string[] { "candidate", "sdpMid", "sdpMLineIndex", "usernameFragment" }, new string[] { "candidate", "sdpMid", "sdpMLineIndex", "usernameFragment" })
        {
        }

        public override void WriteMembers(JSTape tape, RTCIceCandidateInfo value)
        {
            var tmp0 = value.Candidate;
            if (tmp0 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, tmp0);
            }
            var tmp1 = value.SdpMid;
            if (tmp1 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w1.Write(tape, tmp1);
            }
            // An index of 0 has a value and is written; only an unset index becomes absent.
            var tmp2 = value.SdpMLineIndex;
            if (!tmp2.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w2.Write(tape, tmp2);
            }
            var tmp3 = value.UsernameFragment;
            if (tmp3 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w3.Write(tape, tmp3);
            }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        }

        public override RTCIceCandidateInfo ReadMembers(ref JSTapeReader reader)
        {
            // Reading starts from a new instance, so members missing on the tape keep its initial
            // values.
            RTCIceCandidateInfo value = new RTCIceCandidateInfo();
            var tmp0 = _r0.Read(ref reader);
            if (tmp0 != null)
            {
                value.Candidate = tmp0;
            }
            var tmp1 = _r1.Read(ref reader);
            if (tmp1 != null)
            {
                value.SdpMid = tmp1;
            }
            var tmp2 = _r2.Read(ref reader);
            if (tmp2.HasValue)
            {
                value.SdpMLineIndex = tmp2;
            }
            // The final read takes the usernameFragment slot and must stay last to match the name
            // list.
            var tmp3 = _r3.Read(ref reader);
            if (tmp3 != null)
            {
                value.UsernameFragment = tmp3;
            }
            return value;
        }
    }
}
