/*
 * Converts a set of audio option, config and support objects to and from a JSTape, with one
 * JSPocoCodec subclass per type. Each codec gives its base the same property-name list twice.
 * WriteMembers, ReadMemberSchemas and ReadMembers then visit the members in that list's order, so
 * the i-th name, writer field, schema and read step all belong to one property. On write,
 * value-type members are emitted unconditionally, and a null member becomes either an explicit
 * null or an absent entry, depending on the member. On read, an instance is created first and each
 * member is assigned only when the decoded value is non-null, so missing members keep the
 * instance's initial values.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>
    /// Handles seven members in the order format, sampleRate, numberOfFrames, numberOfChannels,
    /// timestamp, data, transfer. The _w fields are used only by WriteMembers, and the _r fields
    /// with matching types are used only on the read side.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AudioDataOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.AudioDataOptions>
    {
        /// <summary>
        /// _w0 to _w6 line up with the name list by position: _w0 writes Format and _w6 writes
        /// Transfer. Adding a property means adding a name, a _w field, a _r field, a schema entry
        /// and a read step, all at the same index, or later members would pair with the wrong
        /// names.
        /// </summary>
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<decimal> _w1 = new();
        private readonly JSPocoMember<int> _w2 = new();
        private readonly JSPocoMember<int> _w3 = new();
        private readonly JSPocoMember<long> _w4 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.TypedArray> _w5 = new();
        private readonly JSPocoMember<System.Collections.Generic.IEnumerable<JalviVan.SpawnJS.JSObjects.ArrayBuffer>> _w6 = new();

        /// <summary>
        /// Names are camel-cased at construction with System.Text.Json's CamelCase policy, so
        /// "SampleRate" becomes "sampleRate" and "NumberOfChannels" becomes "numberOfChannels".
        /// Both base arguments receive arrays with identical content.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_AudioDataOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Format"), JsonNamingPolicy.CamelCase.ConvertName("SampleRate"), JsonNamingPolicy.CamelCase.ConvertName("NumberOfFrames"), JsonNamingPolicy.CamelCase.ConvertName("NumberOfChannels"), JsonNamingPolicy.CamelCase.ConvertName("Timestamp"), JsonNamingPolicy.CamelCase.ConvertName("Data"), JsonNamingPolicy.CamelCase.ConvertName("Transfer") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Format"), JsonNamingPolicy.CamelCase.ConvertName("SampleRate"), JsonNamingPolicy.CamelCase.ConvertName("NumberOfFrames"), JsonNamingPolicy.CamelCase.ConvertName("NumberOfChannels"), JsonNamingPolicy.CamelCase.ConvertName("Timestamp"), JsonNamingPolicy.CamelCase.ConvertName("Data"), JsonNamingPolicy.CamelCase.ConvertName("Transfer") })
        {
        }

        /// <summary>
        /// Writes each member once, in name-list order, and puts no names on the tape itself.
        /// ReadMembers relies on this order matching its own sequence of Read calls.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.AudioDataOptions value)
        {
            {
                var __v = value.Format;
                // A null Format is written as an explicit null rather than skipped, so the member
                // still has an entry in its slot.
                if (__v is null) tape.WriteNull(); else _w0.Write(tape, __v);
            }

            {
                var __v = value.SampleRate;
                // SampleRate, NumberOfFrames, NumberOfChannels and Timestamp are value types, so
                // they have no null check and are always written, zero included.
                _w1.Write(tape, __v);
            }

            {
                var __v = value.NumberOfFrames;
                _w2.Write(tape, __v);
            }

            {
                var __v = value.NumberOfChannels;
                _w3.Write(tape, __v);
            }

            {
                var __v = value.Timestamp;
                _w4.Write(tape, __v);
            }

            {
                var __v = value.Data;
                // Data follows the same rule as Format: null becomes an explicit null on the tape.
                if (__v is null) tape.WriteNull(); else _w5.Write(tape, __v);
            }

            {
                var __v = value.Transfer;
                // Transfer is treated differently from Format and Data: when null it is written as
                // absent instead of null.
                if (__v is null) tape.WriteAbsent(); else _w6.Write(tape, __v);
            }
        }

        /// <summary>
        /// Returns the read-side schemas in name-list order, from _r0 for format to _r6 for
        /// transfer. This order has to match the order in which ReadMembers calls Read.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new[]
        {
            _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema
        };

        /// <summary>
        /// C# runs field initializers before the base constructor. These members therefore exist by
        /// the time any base-class code can call ReadMemberSchemas, even though they are declared
        /// below it.
        /// </summary>
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<decimal> _r1 = new();
        private readonly JSPocoMember<int> _r2 = new();
        private readonly JSPocoMember<int> _r3 = new();
        private readonly JSPocoMember<long> _r4 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.TypedArray> _r5 = new();
        private readonly JSPocoMember<System.Collections.Generic.IEnumerable<JalviVan.SpawnJS.JSObjects.ArrayBuffer>> _r6 = new();

        /// <summary>
        /// Every Read call takes the same reader by ref, so the steps below must stay in schema
        /// order. Moving or dropping one would feed each later member the wrong value.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.AudioDataOptions ReadMembers(ref JSTapeReader reader)
        {
            // The instance is created first with its parameterless constructor. A member whose
            // decoded value is null is then not assigned and keeps the constructor's value, while
            // value-type members such as SampleRate and Timestamp are always overwritten.
            var __s = new JalviVan.SpawnJS.JSObjects.AudioDataOptions();
            { var __v = _r0.Read(ref reader); if (__v is not null) __s.Format = __v; }
            { var __v = _r1.Read(ref reader); __s.SampleRate = __v; }
            { var __v = _r2.Read(ref reader); __s.NumberOfFrames = __v; }
            { var __v = _r3.Read(ref reader); __s.NumberOfChannels = __v; }
            { var __v = _r4.Read(ref reader); __s.Timestamp = __v; }
            { var __v = _r5.Read(ref reader); if (__v is not null) __s.Data = __v; }
            { var __v = _r6.Read(ref reader); if (__v is not null) __s.Transfer = __v; }
            // The result is a new instance on every call, with nothing cached in the codec's
            // fields.
            return __s;
        }
    }

    /// <summary>
    /// Three members: PlaneIndex is a plain int and is always written, while FrameOffset and
    /// FrameCount are int? values that become absent entries when null.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AudioDataAllocationSizeOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.AudioDataAllocationSizeOptions>
    {
        private readonly JSPocoMember<int> _w0 = new();
        private readonly JSPocoMember<int?> _w1 = new();
        private readonly JSPocoMember<int?> _w2 = new();

        /// <summary>
        /// ConvertName turns "PlaneIndex" into "planeIndex" and "FrameOffset" into "frameOffset",
        /// giving the same results as the literal camel-case names used by later codecs.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_AudioDataAllocationSizeOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("PlaneIndex"), JsonNamingPolicy.CamelCase.ConvertName("FrameOffset"), JsonNamingPolicy.CamelCase.ConvertName("FrameCount") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("PlaneIndex"), JsonNamingPolicy.CamelCase.ConvertName("FrameOffset"), JsonNamingPolicy.CamelCase.ConvertName("FrameCount") })
        {
        }

        /// <summary>
        /// Only null is tested on the optional members, so a FrameOffset of 0 is still written as a
        /// value, not as absent.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.AudioDataAllocationSizeOptions value)
        {
            {
                var __v = value.PlaneIndex;
                _w0.Write(tape, __v);
            }

            {
                var __v = value.FrameOffset;
                // A null FrameOffset produces an absent entry, not a null one. This differs from
                // how the string and object members elsewhere in this file are written.
                if (__v is null) tape.WriteAbsent(); else _w1.Write(tape, __v);
            }

            {
                var __v = value.FrameCount;
                if (__v is null) tape.WriteAbsent(); else _w2.Write(tape, __v);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[]
        {
            _r0.Schema, _r1.Schema, _r2.Schema
        };

        private readonly JSPocoMember<int> _r0 = new();
        private readonly JSPocoMember<int?> _r1 = new();
        private readonly JSPocoMember<int?> _r2 = new();

        /// <summary>
        /// A null FrameOffset or FrameCount from the reader leaves the property at its initial
        /// value instead of assigning null. PlaneIndex, being an int, is always assigned.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.AudioDataAllocationSizeOptions ReadMembers(ref JSTapeReader reader)
        {
            var __s = new JalviVan.SpawnJS.JSObjects.AudioDataAllocationSizeOptions();
            { var __v = _r0.Read(ref reader); __s.PlaneIndex = __v; }
            { var __v = _r1.Read(ref reader); if (__v is not null) __s.FrameOffset = __v; }
            { var __v = _r2.Read(ref reader); if (__v is not null) __s.FrameCount = __v; }
            return __s;
        }
    }

    /// <summary>
    /// Matches the allocation-size codec member for member: same names, same member types, same
    /// null handling and same read order. Only the target type differs, so a change to one usually
    /// needs the same change in the other.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AudioDataCopyToOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.AudioDataCopyToOptions>
    {
        private readonly JSPocoMember<int> _w0 = new();
        private readonly JSPocoMember<int?> _w1 = new();
        private readonly JSPocoMember<int?> _w2 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_AudioDataCopyToOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("PlaneIndex"), JsonNamingPolicy.CamelCase.ConvertName("FrameOffset"), JsonNamingPolicy.CamelCase.ConvertName("FrameCount") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("PlaneIndex"), JsonNamingPolicy.CamelCase.ConvertName("FrameOffset"), JsonNamingPolicy.CamelCase.ConvertName("FrameCount") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.AudioDataCopyToOptions value)
        {
            {
                var __v = value.PlaneIndex;
                _w0.Write(tape, __v);
            }

            {
                var __v = value.FrameOffset;
                if (__v is null) tape.WriteAbsent(); else _w1.Write(tape, __v);
            }

            {
                var __v = value.FrameCount;
                if (__v is null) tape.WriteAbsent(); else _w2.Write(tape, __v);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[]
        {
            _r0.Schema, _r1.Schema, _r2.Schema
        };

        private readonly JSPocoMember<int> _r0 = new();
        private readonly JSPocoMember<int?> _r1 = new();
        private readonly JSPocoMember<int?> _r2 = new();

        /// <summary>
        /// Reads planeIndex, then frameOffset, then frameCount, following the schema order above.
        /// Null optional values leave the constructed defaults in place.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.AudioDataCopyToOptions ReadMembers(ref JSTapeReader reader)
        {
            var __s = new JalviVan.SpawnJS.JSObjects.AudioDataCopyToOptions();
            { var __v = _r0.Read(ref reader); __s.PlaneIndex = __v; }
            { var __v = _r1.Read(ref reader); if (__v is not null) __s.FrameOffset = __v; }
            { var __v = _r2.Read(ref reader); if (__v is not null) __s.FrameCount = __v; }
            return __s;
        }
    }

    /// <summary>
    /// Two callback members, output and error, named with literal camel-case strings. Unlike most
    /// codecs here, the instance is created through the Construct accessor instead of new.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AudioDecoderInit : JSPocoCodec<JalviVan.SpawnJS.JSObjects.AudioDecoderInit>
    {
        private readonly JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.AudioData>> _w0 = new();
        private readonly JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.DOMException>> _w1 = new();

        /// <summary>
        /// These literal names give the same strings ConvertName would produce from "Output" and
        /// "Error".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_AudioDecoderInit() : base(new[] { "output", "error" }, new[] { "output", "error" })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.AudioDecoderInit value)
        {
            {
                var __v = value.Output;
                // A missing callback is written as an explicit null rather than absent, the same
                // way Error is handled below.
                if (__v is null) tape.WriteNull(); else _w0.Write(tape, __v);
            }

            {
                var __v = value.Error;
                if (__v is null) tape.WriteNull(); else _w1.Write(tape, __v);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[]
        {
            _r0.Schema, _r1.Schema
        };

        private readonly JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.AudioData>> _r0 = new();
        private readonly JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.DOMException>> _r1 = new();

        /// <summary>
        /// UnsafeAccessor with the Constructor kind binds Construct to the parameterless
        /// constructor of AudioDecoderInit. This lets the codec create instances regardless of that
        /// constructor's accessibility.
        /// </summary>
        [UnsafeAccessor(UnsafeAccessorKind.Constructor)]
        private static extern JalviVan.SpawnJS.JSObjects.AudioDecoderInit Construct();

        public override JalviVan.SpawnJS.JSObjects.AudioDecoderInit ReadMembers(ref JSTapeReader reader)
        {
            // The callbacks are assigned after construction and only when the reader yields a
            // non-null value.
            var __s = Construct();
            { var __v = _r0.Read(ref reader); if (__v is not null) __s.Output = __v; }
            { var __v = _r1.Read(ref reader); if (__v is not null) __s.Error = __v; }
            return __s;
        }
    }

    /// <summary>
    /// Codec is written as null when missing, while sampleRate, numberOfChannels and description
    /// are written as absent when null.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AudioDecoderConfig : JSPocoCodec<JalviVan.SpawnJS.JSObjects.AudioDecoderConfig>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<int?> _w1 = new();
        private readonly JSPocoMember<int?> _w2 = new();
        /// <summary>
        /// Description is a union of three buffer forms: an ArrayBuffer, a DataView or a byte
        /// array.
        /// </summary>
        private readonly JSPocoMember<Union<JalviVan.SpawnJS.JSObjects.ArrayBuffer,JalviVan.SpawnJS.JSObjects.DataView,byte[]>> _w3 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_AudioDecoderConfig() : base(new[] { "codec", "sampleRate", "numberOfChannels", "description" }, new[] { "codec", "sampleRate", "numberOfChannels", "description" })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.AudioDecoderConfig value)
        {
            {
                var __v = value.Codec;
                if (__v is null) tape.WriteNull(); else _w0.Write(tape, __v);
            }

            {
                var __v = value.SampleRate;
                if (__v is null) tape.WriteAbsent(); else _w1.Write(tape, __v);
            }

            {
                var __v = value.NumberOfChannels;
                if (__v is null) tape.WriteAbsent(); else _w2.Write(tape, __v);
            }

            {
                var __v = value.Description;
                if (__v is null) tape.WriteAbsent(); else _w3.Write(tape, __v);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[]
        {
            _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema
        };

        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<int?> _r1 = new();
        private readonly JSPocoMember<int?> _r2 = new();
        private readonly JSPocoMember<Union<JalviVan.SpawnJS.JSObjects.ArrayBuffer,JalviVan.SpawnJS.JSObjects.DataView,byte[]>> _r3 = new();

        /// <summary>
        /// All four members are null-checked. A config that decodes only a codec string therefore
        /// keeps the constructor's values for sampleRate, numberOfChannels and description.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.AudioDecoderConfig ReadMembers(ref JSTapeReader reader)
        {
            var __s = new JalviVan.SpawnJS.JSObjects.AudioDecoderConfig();
            { var __v = _r0.Read(ref reader); if (__v is not null) __s.Codec = __v; }
            { var __v = _r1.Read(ref reader); if (__v is not null) __s.SampleRate = __v; }
            { var __v = _r2.Read(ref reader); if (__v is not null) __s.NumberOfChannels = __v; }
            { var __v = _r3.Read(ref reader); if (__v is not null) __s.Description = __v; }
            return __s;
        }
    }

    /// <summary>
    /// Pairs a bool with a nested AudioDecoderConfig. Supported is always written, while a null
    /// Config becomes an explicit null.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AudioDecoderSupport : JSPocoCodec<JalviVan.SpawnJS.JSObjects.AudioDecoderSupport>
    {
        private readonly JSPocoMember<bool> _w0 = new();
        /// <summary>
        /// The nested config goes through a JSPocoMember typed as AudioDecoderConfig, not through a
        /// direct call to the codec class above.
        /// </summary>
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.AudioDecoderConfig> _w1 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_AudioDecoderSupport() : base(new[] { "supported", "config" }, new[] { "supported", "config" })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.AudioDecoderSupport value)
        {
            {
                var __v = value.Supported;
                _w0.Write(tape, __v);
            }

            {
                var __v = value.Config;
                if (__v is null) tape.WriteNull(); else _w1.Write(tape, __v);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[]
        {
            _r0.Schema, _r1.Schema
        };

        private readonly JSPocoMember<bool> _r0 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.AudioDecoderConfig> _r1 = new();

        /// <summary>
        /// Supported is always assigned from the reader, but Config is assigned only when non-null,
        /// so a null nested config leaves the constructor's value.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.AudioDecoderSupport ReadMembers(ref JSTapeReader reader)
        {
            var __s = new JalviVan.SpawnJS.JSObjects.AudioDecoderSupport();
            { var __v = _r0.Read(ref reader); __s.Supported = __v; }
            { var __v = _r1.Read(ref reader); if (__v is not null) __s.Config = __v; }
            return __s;
        }
    }

    /// <summary>
    /// Same shape as the decoder init codec, except that output is a two-argument callback
    /// receiving an EncodedAudioChunk and its EncodedAudioChunkMetadata.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AudioEncoderInit : JSPocoCodec<JalviVan.SpawnJS.JSObjects.AudioEncoderInit>
    {
        /// <summary>
        /// The second callback argument is the type handled by the last codec in this file.
        /// </summary>
        private readonly JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.EncodedAudioChunk,JalviVan.SpawnJS.JSObjects.EncodedAudioChunkMetadata>> _w0 = new();
        private readonly JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.DOMException>> _w1 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_AudioEncoderInit() : base(new[] { "output", "error" }, new[] { "output", "error" })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.AudioEncoderInit value)
        {
            {
                var __v = value.Output;
                if (__v is null) tape.WriteNull(); else _w0.Write(tape, __v);
            }

            {
                var __v = value.Error;
                if (__v is null) tape.WriteNull(); else _w1.Write(tape, __v);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[]
        {
            _r0.Schema, _r1.Schema
        };

        private readonly JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.EncodedAudioChunk,JalviVan.SpawnJS.JSObjects.EncodedAudioChunkMetadata>> _r0 = new();
        private readonly JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.DOMException>> _r1 = new();

        /// <summary>
        /// Creates AudioEncoderInit through its parameterless constructor in the same way as the
        /// decoder init codec, whatever that constructor's accessibility.
        /// </summary>
        [UnsafeAccessor(UnsafeAccessorKind.Constructor)]
        private static extern JalviVan.SpawnJS.JSObjects.AudioEncoderInit Construct();

        public override JalviVan.SpawnJS.JSObjects.AudioEncoderInit ReadMembers(ref JSTapeReader reader)
        {
            var __s = Construct();
            { var __v = _r0.Read(ref reader); if (__v is not null) __s.Output = __v; }
            { var __v = _r1.Read(ref reader); if (__v is not null) __s.Error = __v; }
            return __s;
        }
    }

    /// <summary>
    /// Like the decoder config codec, except that the fourth member is an int? bitrate instead of
    /// the description buffer. All three int? members become absent when null, while a null codec
    /// becomes an explicit null.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AudioEncoderConfig : JSPocoCodec<JalviVan.SpawnJS.JSObjects.AudioEncoderConfig>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<int?> _w1 = new();
        private readonly JSPocoMember<int?> _w2 = new();
        private readonly JSPocoMember<int?> _w3 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_AudioEncoderConfig() : base(new[] { "codec", "sampleRate", "numberOfChannels", "bitrate" }, new[] { "codec", "sampleRate", "numberOfChannels", "bitrate" })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.AudioEncoderConfig value)
        {
            {
                var __v = value.Codec;
                if (__v is null) tape.WriteNull(); else _w0.Write(tape, __v);
            }

            {
                var __v = value.SampleRate;
                if (__v is null) tape.WriteAbsent(); else _w1.Write(tape, __v);
            }

            {
                var __v = value.NumberOfChannels;
                if (__v is null) tape.WriteAbsent(); else _w2.Write(tape, __v);
            }

            {
                var __v = value.Bitrate;
                // Bitrate is the one member this codec has that the decoder config codec lacks. A
                // null bitrate yields an absent entry.
                if (__v is null) tape.WriteAbsent(); else _w3.Write(tape, __v);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[]
        {
            _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema
        };

        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<int?> _r1 = new();
        private readonly JSPocoMember<int?> _r2 = new();
        private readonly JSPocoMember<int?> _r3 = new();

        /// <summary>
        /// The member order codec, sampleRate, numberOfChannels, bitrate has to stay aligned with
        /// the name list and ReadMemberSchemas. Null decoded values are skipped.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.AudioEncoderConfig ReadMembers(ref JSTapeReader reader)
        {
            var __s = new JalviVan.SpawnJS.JSObjects.AudioEncoderConfig();
            { var __v = _r0.Read(ref reader); if (__v is not null) __s.Codec = __v; }
            { var __v = _r1.Read(ref reader); if (__v is not null) __s.SampleRate = __v; }
            { var __v = _r2.Read(ref reader); if (__v is not null) __s.NumberOfChannels = __v; }
            { var __v = _r3.Read(ref reader); if (__v is not null) __s.Bitrate = __v; }
            return __s;
        }
    }

    /// <summary>
    /// Encoder counterpart of the decoder support codec: a bool supported plus a nested
    /// AudioEncoderConfig, with the same null handling.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AudioEncoderSupport : JSPocoCodec<JalviVan.SpawnJS.JSObjects.AudioEncoderSupport>
    {
        private readonly JSPocoMember<bool> _w0 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.AudioEncoderConfig> _w1 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_AudioEncoderSupport() : base(new[] { "supported", "config" }, new[] { "supported", "config" })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.AudioEncoderSupport value)
        {
            {
                var __v = value.Supported;
                _w0.Write(tape, __v);
            }

            {
                var __v = value.Config;
                if (__v is null) tape.WriteNull(); else _w1.Write(tape, __v);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[]
        {
            _r0.Schema, _r1.Schema
        };

        private readonly JSPocoMember<bool> _r0 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.AudioEncoderConfig> _r1 = new();

        /// <summary>
        /// Supported is always set, and Config is set only when the reader returns a non-null
        /// config.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.AudioEncoderSupport ReadMembers(ref JSTapeReader reader)
        {
            var __s = new JalviVan.SpawnJS.JSObjects.AudioEncoderSupport();
            { var __v = _r0.Read(ref reader); __s.Supported = __v; }
            { var __v = _r1.Read(ref reader); if (__v is not null) __s.Config = __v; }
            return __s;
        }
    }

    /// <summary>
    /// One member, decoderConfig, holding a nested AudioDecoderConfig. The same metadata type
    /// appears as the second argument of AudioEncoderInit's output callback.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_EncodedAudioChunkMetadata : JSPocoCodec<JalviVan.SpawnJS.JSObjects.EncodedAudioChunkMetadata>
    {
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.AudioDecoderConfig> _w0 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_EncodedAudioChunkMetadata() : base(new[] { "decoderConfig" }, new[] { "decoderConfig" })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.EncodedAudioChunkMetadata value)
        {
            {
                var __v = value.DecoderConfig;
                // A null DecoderConfig is written as an explicit null. On read, a null leaves the
                // property as the constructor set it.
                if (__v is null) tape.WriteNull(); else _w0.Write(tape, __v);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[]
        {
            _r0.Schema
        };

        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.AudioDecoderConfig> _r0 = new();

        public override JalviVan.SpawnJS.JSObjects.EncodedAudioChunkMetadata ReadMembers(ref JSTapeReader reader)
        {
            var __s = new JalviVan.SpawnJS.JSObjects.EncodedAudioChunkMetadata();
            { var __v = _r0.Read(ref reader); if (__v is not null) __s.DecoderConfig = __v; }
            return __s;
        }
    }
}
