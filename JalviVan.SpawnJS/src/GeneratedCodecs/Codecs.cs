/*
 * Converts eight RTC configuration, description and option objects to and from a JSTape, with one
 * sealed codec per type built on JSPocoCodec. Each codec gives its base two parallel arrays of
 * member names. It keeps one JSPocoMember per member for writing (_wN) and a separate one for
 * reading (_rN). Index N refers to the same property in the name arrays, the write order, the
 * schema array and the read order. WriteMembers walks the properties in that fixed order and emits
 * either the value or a placeholder, while ReadMembers builds a fresh object and pulls the members
 * back in the same order from a reader passed by reference.
 */
using System.Collections.Generic;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>
    /// Maps RTCConfiguration's eight properties; slot N of the _w fields, the _r fields, both name
    /// arrays and the schema array all mean the same property, so adding or moving a property means
    /// changing all five places together.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RTCConfiguration : JSPocoCodec<JalviVan.SpawnJS.JSObjects.RTCConfiguration>
    {
        /// <summary>
        /// Write-side members, one per property in slot order; the read side below uses its own
        /// instances, so the two sides never share a JSPocoMember.
        /// </summary>
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.RTCIceServer[]> _w1 = new();
        private readonly JSPocoMember<string> _w2 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.RTCCertificate[]> _w3 = new();
        /// <summary>
        /// IceCandidatePoolSize is a nullable ushort, so only values from 0 to 65535, or no value
        /// at all, can come from this property.
        /// </summary>
        private readonly JSPocoMember<ushort?> _w4 = new();
        private readonly JSPocoMember<string> _w5 = new();
        private readonly JSPocoMember<string> _w6 = new();
        private readonly JSPocoMember<string> _w7 = new();
        /// <summary>
        /// Read-side counterparts in the same slot order; their Schema values are what
        /// ReadMemberSchemas returns.
        /// </summary>
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.RTCIceServer[]> _r1 = new();
        private readonly JSPocoMember<string> _r2 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.RTCCertificate[]> _r3 = new();
        private readonly JSPocoMember<ushort?> _r4 = new();
        private readonly JSPocoMember<string> _r5 = new();
        private readonly JSPocoMember<string> _r6 = new();
        private readonly JSPocoMember<string> _r7 = new();
        /// <summary>
        /// JsonNamingPolicy.CamelCase lowercases the leading capital, so "SdpSemantics" becomes
        /// "sdpSemantics", "RtcMuxPolicy" becomes "rtcMuxPolicy" and "IceCandidatePoolSize" becomes
        /// "iceCandidatePoolSize"; both arrays hold the same names in the same order.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_RTCConfiguration() : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("SdpSemantics"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("IceServers"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("BundlePolicy"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Certificates"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("IceCandidatePoolSize"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("IceTransportPolicy"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("PeerIdentity"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("RtcMuxPolicy") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("SdpSemantics"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("IceServers"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("BundlePolicy"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Certificates"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("IceCandidatePoolSize"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("IceTransportPolicy"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("PeerIdentity"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("RtcMuxPolicy") })
        {
        }
        /// <summary>
        /// Emits the eight properties strictly in constructor order; each property takes exactly
        /// one branch, either a write through its _wN member or tape.WriteAbsent(), so a missing
        /// property still takes its turn and the call sequence stays in step with the name arrays.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.RTCConfiguration value)
        {
            // Each property is read once into a local, so the null test and the write use the same
            // value.
            string _sdpsemantics = value.SdpSemantics;
            if (_sdpsemantics is not null)
            {
                _w0.Write(tape, _sdpsemantics);
            }
            else
            {
                // A null SdpSemantics is recorded as absent rather than written; an empty string
                // is not null and goes through _w0 as a value.
                tape.WriteAbsent();
            }
            JalviVan.SpawnJS.JSObjects.RTCIceServer[] _iceservers = value.IceServers;
            if (_iceservers is not null)
            {
                _w1.Write(tape, _iceservers);
            }
            else
            {
                // A null IceServers array becomes absent, but an empty array is still written
                // through _w1.
                tape.WriteAbsent();
            }
            string _bundlepolicy = value.BundlePolicy;
            if (_bundlepolicy is not null)
            {
                _w2.Write(tape, _bundlepolicy);
            }
            else
            {
                tape.WriteAbsent();
            }
            JalviVan.SpawnJS.JSObjects.RTCCertificate[] _certificates = value.Certificates;
            if (_certificates is not null)
            {
                _w3.Write(tape, _certificates);
            }
            else
            {
                tape.WriteAbsent();
            }
            ushort? _icecandidatepoolsize = value.IceCandidatePoolSize;
            // Nullable value types are tested with HasValue rather than a reference check; a pool
            // size of 0 has a value and is written, and only an unset size becomes absent.
            if (_icecandidatepoolsize.HasValue)
            {
                _w4.Write(tape, _icecandidatepoolsize);
            }
            else
            {
                tape.WriteAbsent();
            }
            string _icetransportpolicy = value.IceTransportPolicy;
            if (_icetransportpolicy is not null)
            {
                _w5.Write(tape, _icetransportpolicy);
            }
            else
            {
                tape.WriteAbsent();
            }
            string _peeridentity = value.PeerIdentity;
            if (_peeridentity is not null)
            {
                _w6.Write(tape, _peeridentity);
            }
            else
            {
                tape.WriteAbsent();
            }
            string _rtcmuxpolicy = value.RtcMuxPolicy;
            if (_rtcmuxpolicy is not null)
            {
                _w7.Write(tape, _rtcmuxpolicy);
            }
            else
            {
                tape.WriteAbsent();
            }
        }
        /// <summary>
        /// Returns the reader-side schemas in the same slot order as the read name array, so schema
        /// N describes the member that ReadMembers reads Nth.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema };
        }
        /// <summary>
        /// Starts from a default-constructed RTCConfiguration and reads the eight members in the
        /// same order WriteMembers wrote them; the reader is passed by ref, so any advance made by
        /// one Read is seen by the next.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.RTCConfiguration ReadMembers(ref JSTapeReader reader)
        {
            JalviVan.SpawnJS.JSObjects.RTCConfiguration result = new();
            string __sdpsemantics = _r0.Read(ref reader);
            // Only a non-null result is assigned; when the read yields null, SdpSemantics keeps
            // whatever value the parameterless constructor gave it.
            if (__sdpsemantics is not null)
            {
                result.SdpSemantics = __sdpsemantics;
            }
            JalviVan.SpawnJS.JSObjects.RTCIceServer[] __iceservers = _r1.Read(ref reader);
            if (__iceservers is not null)
            {
                result.IceServers = __iceservers;
            }
            string __bundlepolicy = _r2.Read(ref reader);
            if (__bundlepolicy is not null)
            {
                result.BundlePolicy = __bundlepolicy;
            }
            JalviVan.SpawnJS.JSObjects.RTCCertificate[] __certificates = _r3.Read(ref reader);
            if (__certificates is not null)
            {
                result.Certificates = __certificates;
            }
            ushort? __icecandidatepoolsize = _r4.Read(ref reader);
            // Comparing a Nullable<ushort> with null is the same test as HasValue on the write
            // side, so a read-back 0 is still assigned.
            if (__icecandidatepoolsize is not null)
            {
                result.IceCandidatePoolSize = __icecandidatepoolsize;
            }
            string __icetransportpolicy = _r5.Read(ref reader);
            if (__icetransportpolicy is not null)
            {
                result.IceTransportPolicy = __icetransportpolicy;
            }
            string __peeridentity = _r6.Read(ref reader);
            if (__peeridentity is not null)
            {
                result.PeerIdentity = __peeridentity;
            }
            string __rtcmuxpolicy = _r7.Read(ref reader);
            if (__rtcmuxpolicy is not null)
            {
                result.RtcMuxPolicy = __rtcmuxpolicy;
            }
            // A property whose read came back null is left exactly as new() built it.
            return result;
        }
    }
    /// <summary>
    /// Codec for RTCSessionDescription with two members, "type" then "sdp", given as literal
    /// camelCase names rather than through the naming policy.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RTCSessionDescription : JSPocoCodec<JalviVan.SpawnJS.JSObjects.RTCSessionDescription>
    {
        /// <summary>
        /// Separate writer and reader members for each of the two slots, slot 0 for Type and slot 1
        /// for Sdp.
        /// </summary>
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_RTCSessionDescription() : base(new[] { "type", "sdp" }, new[] { "type", "sdp" })
        {
        }
        /// <summary>
        /// Unlike most codecs here, a null Type or Sdp goes through tape.WriteNull() instead of
        /// tape.WriteAbsent(); only this codec and the sender-capabilities codec take that path.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.RTCSessionDescription value)
        {
            string _type = value.Type;
            if (_type is not null)
            {
                _w0.Write(tape, _type);
            }
            else
            {
                // Type is handled before Sdp whether or not it is null, matching slot 0 in both
                // name arrays.
                tape.WriteNull();
            }
            string _sdp = value.Sdp;
            if (_sdp is not null)
            {
                _w1.Write(tape, _sdp);
            }
            else
            {
                tape.WriteNull();
            }
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema };
        }
        /// <summary>
        /// Reads Type from slot 0 and then Sdp from slot 1; a null from either Read leaves that
        /// property as the constructor set it.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.RTCSessionDescription ReadMembers(ref JSTapeReader reader)
        {
            JalviVan.SpawnJS.JSObjects.RTCSessionDescription result = new();
            string __type = _r0.Read(ref reader);
            if (__type is not null)
            {
                result.Type = __type;
            }
            string __sdp = _r1.Read(ref reader);
            if (__sdp is not null)
            {
                result.Sdp = __sdp;
            }
            return result;
        }
    }
    /// <summary>
    /// Codec for a type with no mapped members: both name arrays and the schema array are empty,
    /// writing makes no tape calls, and reading returns a new RTCAnswerOptions.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RTCAnswerOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.RTCAnswerOptions>
    {
        public Codec_JalviVan_SpawnJS_JSObjects_RTCAnswerOptions() : base(System.Array.Empty<string>(), System.Array.Empty<string>())
        {
        }
        /// <summary>
        /// With no members to emit, value is not inspected and the tape receives no calls.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.RTCAnswerOptions value)
        {
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            return System.Array.Empty<JSSchema>();
        }
        /// <summary>
        /// No Read is made on the reader, since there are no slots to consume.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.RTCAnswerOptions ReadMembers(ref JSTapeReader reader)
        {
            JalviVan.SpawnJS.JSObjects.RTCAnswerOptions result = new();
            return result;
        }
    }
    /// <summary>
    /// Codec for six data-channel options; all but Protocol are nullable value types (bool? or
    /// ushort?), and every slot uses WriteAbsent when unset.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RTCDataChannelOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.RTCDataChannelOptions>
    {
        private readonly JSPocoMember<bool?> _w0 = new();
        private readonly JSPocoMember<ushort?> _w1 = new();
        private readonly JSPocoMember<ushort?> _w2 = new();
        private readonly JSPocoMember<string> _w3 = new();
        private readonly JSPocoMember<bool?> _w4 = new();
        private readonly JSPocoMember<ushort?> _w5 = new();
        private readonly JSPocoMember<bool?> _r0 = new();
        private readonly JSPocoMember<ushort?> _r1 = new();
        private readonly JSPocoMember<ushort?> _r2 = new();
        private readonly JSPocoMember<string> _r3 = new();
        private readonly JSPocoMember<bool?> _r4 = new();
        private readonly JSPocoMember<ushort?> _r5 = new();
        /// <summary>
        /// The camel-case policy turns "MaxPacketLifeTime" into "maxPacketLifeTime" and "Id" into
        /// "id", in both arrays.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_RTCDataChannelOptions() : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Ordered"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("MaxPacketLifeTime"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("MaxRetransmits"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Protocol"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Negotiated"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Id") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Ordered"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("MaxPacketLifeTime"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("MaxRetransmits"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Protocol"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Negotiated"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Id") })
        {
        }
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.RTCDataChannelOptions value)
        {
            bool? _ordered = value.Ordered;
            // Ordered = false has a value and is written; only an unset Ordered becomes absent, so
            // false and unset stay distinct on the tape.
            if (_ordered.HasValue)
            {
                _w0.Write(tape, _ordered);
            }
            else
            {
                tape.WriteAbsent();
            }
            ushort? _maxpacketlifetime = value.MaxPacketLifeTime;
            // Each ushort? slot is handled on its own: a value of 0 is written, and a null becomes
            // absent.
            if (_maxpacketlifetime.HasValue)
            {
                _w1.Write(tape, _maxpacketlifetime);
            }
            else
            {
                tape.WriteAbsent();
            }
            ushort? _maxretransmits = value.MaxRetransmits;
            if (_maxretransmits.HasValue)
            {
                _w2.Write(tape, _maxretransmits);
            }
            else
            {
                tape.WriteAbsent();
            }
            string _protocol = value.Protocol;
            // Protocol is the only reference-typed slot here; an empty string is written, and only
            // null becomes absent.
            if (_protocol is not null)
            {
                _w3.Write(tape, _protocol);
            }
            else
            {
                tape.WriteAbsent();
            }
            bool? _negotiated = value.Negotiated;
            if (_negotiated.HasValue)
            {
                _w4.Write(tape, _negotiated);
            }
            else
            {
                tape.WriteAbsent();
            }
            ushort? _id = value.Id;
            if (_id.HasValue)
            {
                _w5.Write(tape, _id);
            }
            else
            {
                tape.WriteAbsent();
            }
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema };
        }
        /// <summary>
        /// Reads the six slots in write order; null results leave the default-constructed
        /// properties unchanged, so the returned object carries a value only for options whose read
        /// was non-null.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.RTCDataChannelOptions ReadMembers(ref JSTapeReader reader)
        {
            JalviVan.SpawnJS.JSObjects.RTCDataChannelOptions result = new();
            bool? __ordered = _r0.Read(ref reader);
            if (__ordered is not null)
            {
                result.Ordered = __ordered;
            }
            ushort? __maxpacketlifetime = _r1.Read(ref reader);
            if (__maxpacketlifetime is not null)
            {
                result.MaxPacketLifeTime = __maxpacketlifetime;
            }
            ushort? __maxretransmits = _r2.Read(ref reader);
            if (__maxretransmits is not null)
            {
                result.MaxRetransmits = __maxretransmits;
            }
            string __protocol = _r3.Read(ref reader);
            if (__protocol is not null)
            {
                result.Protocol = __protocol;
            }
            bool? __negotiated = _r4.Read(ref reader);
            if (__negotiated is not null)
            {
                result.Negotiated = __negotiated;
            }
            ushort? __id = _r5.Read(ref reader);
            if (__id is not null)
            {
                result.Id = __id;
            }
            return result;
        }
    }
    /// <summary>
    /// Single-member codec for IceRestart, named "iceRestart" by the camel-case policy in both
    /// arrays.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RTCOfferOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.RTCOfferOptions>
    {
        private readonly JSPocoMember<bool?> _w0 = new();
        private readonly JSPocoMember<bool?> _r0 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_RTCOfferOptions() : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("IceRestart") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("IceRestart") })
        {
        }
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.RTCOfferOptions value)
        {
            bool? _icerestart = value.IceRestart;
            // IceRestart = false is written as a value; only an unset IceRestart becomes absent.
            if (_icerestart.HasValue)
            {
                _w0.Write(tape, _icerestart);
            }
            else
            {
                tape.WriteAbsent();
            }
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema };
        }
        public override JalviVan.SpawnJS.JSObjects.RTCOfferOptions ReadMembers(ref JSTapeReader reader)
        {
            JalviVan.SpawnJS.JSObjects.RTCOfferOptions result = new();
            // With a single slot, exactly one Read is made on the reader.
            bool? __icerestart = _r0.Read(ref reader);
            if (__icerestart is not null)
            {
                result.IceRestart = __icerestart;
            }
            return result;
        }
    }
    /// <summary>
    /// Codec for three transceiver options with literal names "direction", "sendEncodings" and
    /// "streams"; how each element type is encoded depends on the JSPocoMember instances, not on
    /// this class.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RTCRtpTransceiverOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.RTCRtpTransceiverOptions>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.RTCMediaEncoding[]> _w1 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.MediaStream[]> _w2 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.RTCMediaEncoding[]> _r1 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.MediaStream[]> _r2 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_RTCRtpTransceiverOptions() : base(new[] { "direction", "sendEncodings", "streams" }, new[] { "direction", "sendEncodings", "streams" })
        {
        }
        /// <summary>
        /// Each of the three reference-typed properties becomes absent when null; an empty
        /// SendEncodings or Streams array is still written as a value.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.RTCRtpTransceiverOptions value)
        {
            string _direction = value.Direction;
            if (_direction is not null)
            {
                _w0.Write(tape, _direction);
            }
            else
            {
                tape.WriteAbsent();
            }
            JalviVan.SpawnJS.JSObjects.RTCMediaEncoding[] _sendencodings = value.SendEncodings;
            if (_sendencodings is not null)
            {
                _w1.Write(tape, _sendencodings);
            }
            else
            {
                tape.WriteAbsent();
            }
            JalviVan.SpawnJS.JSObjects.MediaStream[] _streams = value.Streams;
            if (_streams is not null)
            {
                _w2.Write(tape, _streams);
            }
            else
            {
                tape.WriteAbsent();
            }
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
        }
        /// <summary>
        /// Reads direction, sendEncodings and streams in that order and assigns each one only when
        /// non-null.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.RTCRtpTransceiverOptions ReadMembers(ref JSTapeReader reader)
        {
            JalviVan.SpawnJS.JSObjects.RTCRtpTransceiverOptions result = new();
            string __direction = _r0.Read(ref reader);
            if (__direction is not null)
            {
                result.Direction = __direction;
            }
            JalviVan.SpawnJS.JSObjects.RTCMediaEncoding[] __sendencodings = _r1.Read(ref reader);
            if (__sendencodings is not null)
            {
                result.SendEncodings = __sendencodings;
            }
            JalviVan.SpawnJS.JSObjects.MediaStream[] __streams = _r2.Read(ref reader);
            if (__streams is not null)
            {
                result.Streams = __streams;
            }
            return result;
        }
    }
    /// <summary>
    /// Codec for sender capabilities whose members are List&lt;T&gt; rather than arrays, which is
    /// what the System.Collections.Generic import serves; like the session-description codec, it
    /// calls WriteNull, not WriteAbsent, for a missing list.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RTCRtpSenderCapabilities : JSPocoCodec<JalviVan.SpawnJS.JSObjects.RTCRtpSenderCapabilities>
    {
        private readonly JSPocoMember<List<JalviVan.SpawnJS.JSObjects.RTCRtpTransceiverCodec>> _w0 = new();
        private readonly JSPocoMember<List<JalviVan.SpawnJS.JSObjects.RTCRtpSenderCapabilityHeaderExtension>> _w1 = new();
        private readonly JSPocoMember<List<JalviVan.SpawnJS.JSObjects.RTCRtpTransceiverCodec>> _r0 = new();
        private readonly JSPocoMember<List<JalviVan.SpawnJS.JSObjects.RTCRtpSenderCapabilityHeaderExtension>> _r1 = new();
        /// <summary>
        /// CamelCase turns "Codecs" into "codecs" and "HeaderExtensions" into "headerExtensions".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_RTCRtpSenderCapabilities() : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Codecs"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("HeaderExtensions") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Codecs"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("HeaderExtensions") })
        {
        }
        /// <summary>
        /// Writes Codecs in slot 0 and then HeaderExtensions in slot 1, one branch per property.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.RTCRtpSenderCapabilities value)
        {
            List<JalviVan.SpawnJS.JSObjects.RTCRtpTransceiverCodec> _codecs = value.Codecs;
            if (_codecs is not null)
            {
                _w0.Write(tape, _codecs);
            }
            else
            {
                // A null Codecs list goes through WriteNull; an empty list is still written
                // through _w0.
                tape.WriteNull();
            }
            List<JalviVan.SpawnJS.JSObjects.RTCRtpSenderCapabilityHeaderExtension> _headerextensions = value.HeaderExtensions;
            if (_headerextensions is not null)
            {
                _w1.Write(tape, _headerextensions);
            }
            else
            {
                tape.WriteNull();
            }
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema };
        }
        /// <summary>
        /// Reads the two lists back in slot order; a null result keeps whatever list, if any, new()
        /// placed in the property.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.RTCRtpSenderCapabilities ReadMembers(ref JSTapeReader reader)
        {
            JalviVan.SpawnJS.JSObjects.RTCRtpSenderCapabilities result = new();
            List<JalviVan.SpawnJS.JSObjects.RTCRtpTransceiverCodec> __codecs = _r0.Read(ref reader);
            if (__codecs is not null)
            {
                result.Codecs = __codecs;
            }
            List<JalviVan.SpawnJS.JSObjects.RTCRtpSenderCapabilityHeaderExtension> __headerextensions = _r1.Read(ref reader);
            if (__headerextensions is not null)
            {
                result.HeaderExtensions = __headerextensions;
            }
            return result;
        }
    }
    /// <summary>
    /// Codec for send parameters with five literal-named slots; the last holds a single
    /// RTCRtcpParameters object, written through its own JSPocoMember.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RTCRtpSendParameters : JSPocoCodec<JalviVan.SpawnJS.JSObjects.RTCRtpSendParameters>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.RTCRtpEncodingParameters[]> _w1 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.RTCRtpCodecParameters[]> _w2 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.RTCRtpHeaderExtensionParameters[]> _w3 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.RTCRtcpParameters> _w4 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.RTCRtpEncodingParameters[]> _r1 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.RTCRtpCodecParameters[]> _r2 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.RTCRtpHeaderExtensionParameters[]> _r3 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.RTCRtcpParameters> _r4 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_RTCRtpSendParameters() : base(new[] { "transactionId", "encodings", "codecs", "headerExtensions", "rtcp" }, new[] { "transactionId", "encodings", "codecs", "headerExtensions", "rtcp" })
        {
        }
        /// <summary>
        /// Writes transactionId, encodings, codecs, headerExtensions and rtcp in that order, using
        /// WriteAbsent for any null reference.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.RTCRtpSendParameters value)
        {
            string _transactionid = value.TransactionId;
            if (_transactionid is not null)
            {
                _w0.Write(tape, _transactionid);
            }
            else
            {
                tape.WriteAbsent();
            }
            JalviVan.SpawnJS.JSObjects.RTCRtpEncodingParameters[] _encodings = value.Encodings;
            if (_encodings is not null)
            {
                _w1.Write(tape, _encodings);
            }
            else
            {
                tape.WriteAbsent();
            }
            JalviVan.SpawnJS.JSObjects.RTCRtpCodecParameters[] _codecs = value.Codecs;
            if (_codecs is not null)
            {
                _w2.Write(tape, _codecs);
            }
            else
            {
                tape.WriteAbsent();
            }
            JalviVan.SpawnJS.JSObjects.RTCRtpHeaderExtensionParameters[] _headerextensions = value.HeaderExtensions;
            if (_headerextensions is not null)
            {
                _w3.Write(tape, _headerextensions);
            }
            else
            {
                tape.WriteAbsent();
            }
            // Rtcp is a single object, not an array; when present, it is passed whole to _w4.
            JalviVan.SpawnJS.JSObjects.RTCRtcpParameters _rtcp = value.Rtcp;
            if (_rtcp is not null)
            {
                _w4.Write(tape, _rtcp);
            }
            else
            {
                tape.WriteAbsent();
            }
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema };
        }
        /// <summary>
        /// Reads the five slots in write order and assigns each property only when its Read returns
        /// a non-null value, so a default-constructed value survives a null read.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.RTCRtpSendParameters ReadMembers(ref JSTapeReader reader)
        {
            JalviVan.SpawnJS.JSObjects.RTCRtpSendParameters result = new();
            string __transactionid = _r0.Read(ref reader);
            if (__transactionid is not null)
            {
                result.TransactionId = __transactionid;
            }
            JalviVan.SpawnJS.JSObjects.RTCRtpEncodingParameters[] __encodings = _r1.Read(ref reader);
            if (__encodings is not null)
            {
                result.Encodings = __encodings;
            }
            JalviVan.SpawnJS.JSObjects.RTCRtpCodecParameters[] __codecs = _r2.Read(ref reader);
            if (__codecs is not null)
            {
                result.Codecs = __codecs;
            }
            JalviVan.SpawnJS.JSObjects.RTCRtpHeaderExtensionParameters[] __headerextensions = _r3.Read(ref reader);
            if (__headerextensions is not null)
            {
                result.HeaderExtensions = __headerextensions;
            }
            // Rtcp is read last, matching its position as slot 4 in both name arrays and in the
            // schema array.
            JalviVan.SpawnJS.JSObjects.RTCRtcpParameters __rtcp = _r4.Read(ref reader);
            if (__rtcp is not null)
            {
                result.Rtcp = __rtcp;
            }
            return result;
        }
    }
}
