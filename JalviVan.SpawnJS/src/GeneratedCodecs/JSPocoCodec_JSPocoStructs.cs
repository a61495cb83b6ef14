/*
 * Four sealed codecs move audio options objects to and from a JSTape: OfflineAudioContextOptions,
 * OscillatorNodeOptions, PannerOptions and PeriodicWaveOptions. Each codec passes its member names
 * to the JSPocoCodec base. WriteMembers then puts one slot per member on the tape, and ReadMembers
 * pulls the same members back through a JSTapeReader in the same order. Every member has two
 * JSPocoMember helpers: a _w one used only for writing, and an _r one used for reading and for the
 * schema list. The name arrays, the schema array and the order of Write and Read calls line up by
 * position, so they must change together.
 */
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>
    /// Codec for OfflineAudioContextOptions. All three members are nullable value types, so any
    /// unset member goes to the tape as absent rather than as null.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_OfflineAudioContextOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.OfflineAudioContextOptions>
    {
        /// <summary>
        /// Write helpers _w0 to _w2 map by index to numberOfChannels, length and sampleRate. Each
        /// type matches its property's type, because the nullable value is passed straight through
        /// to Write.
        /// </summary>
        private readonly JSPocoMember<System.Int32?> _w0 = new JSPocoMember<System.Int32?>();
        private readonly JSPocoMember<System.Int64?> _w1 = new JSPocoMember<System.Int64?>();
        private readonly JSPocoMember<System.Single?> _w2 = new JSPocoMember<System.Single?>();
        /// <summary>
        /// Read helpers mirror the write helpers one to one, and only these supply the schemas
        /// returned by ReadMemberSchemas.
        /// </summary>
        private readonly JSPocoMember<System.Int32?> _r0 = new JSPocoMember<System.Int32?>();
        private readonly JSPocoMember<System.Int64?> _r1 = new JSPocoMember<System.Int64?>();
        private readonly JSPocoMember<System.Single?> _r2 = new JSPocoMember<System.Single?>();

        /// <summary>
        /// Both arrays handed to the base hold the same names in the same order. The position of a
        /// name is the slot index that member takes in WriteMembers, ReadMemberSchemas and
        /// ReadMembers, so inserting a name means inserting a helper pair and a Write and Read step
        /// at the same position.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_OfflineAudioContextOptions() : base( new[] { "numberOfChannels", "length", "sampleRate" }, new[] { "numberOfChannels", "length", "sampleRate" })
        {
        }

        /// <summary>
        /// Writes exactly three slots, one per member, whether or not each is set. value is
        /// dereferenced without a check, so it must not be null. Example: NumberOfChannels 2,
        /// Length null and SampleRate 44100 write 2, then an absent marker, then 44100.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.OfflineAudioContextOptions value)
        {
            System.Int32? v0 = value.NumberOfChannels;
            if (!v0.HasValue) tape.WriteAbsent(); else _w0.Write(tape, v0);
            System.Int64? v1 = value.Length;
            if (!v1.HasValue) tape.WriteAbsent(); else _w1.Write(tape, v1);
            System.Single? v2 = value.SampleRate;
            if (!v2.HasValue) tape.WriteAbsent(); else _w2.Write(tape, v2);
        }

        /// <summary>
        /// Builds a new array on each call from the read helpers' schemas, in member order, giving
        /// one entry per constructor name.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[]
            {
                _r0.Schema,
                _r1.Schema,
                _r2.Schema
            };
        }

        /// <summary>
        /// Starts from a fresh instance and assigns only the members whose read yields a value. A
        /// member that comes back without a value keeps whatever the OfflineAudioContextOptions
        /// constructor left in it. Every Read takes the reader by ref, and the calls follow member
        /// order.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.OfflineAudioContextOptions ReadMembers(ref JSTapeReader reader)
        {
            JalviVan.SpawnJS.JSObjects.OfflineAudioContextOptions __spawnjs_value = new JalviVan.SpawnJS.JSObjects.OfflineAudioContextOptions();
            System.Int32? v0 = _r0.Read(ref reader);
            if (v0.HasValue) __spawnjs_value.NumberOfChannels = v0;
            System.Int64? v1 = _r1.Read(ref reader);
            if (v1.HasValue) __spawnjs_value.Length = v1;
            System.Single? v2 = _r2.Read(ref reader);
            if (v2.HasValue) __spawnjs_value.SampleRate = v2;
            return __spawnjs_value;
        }
    }

    /// <summary>
    /// Codec for OscillatorNodeOptions, which mixes three policies for unset values. Type,
    /// Frequency, Detune and PeriodicWave go out as absent. ChannelCountMode and
    /// ChannelInterpretation go out as an explicit null. ChannelCount is always written.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_OscillatorNodeOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.OscillatorNodeOptions>
    {
        /// <summary>
        /// Enum members are wrapped in EnumString. The code compares these wrappers with null, so
        /// an unset enum is a null reference rather than a default enum value.
        /// </summary>
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.OscillatorType>> _w0 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.OscillatorType>>();
        private readonly JSPocoMember<System.Single?> _w1 = new JSPocoMember<System.Single?>();
        private readonly JSPocoMember<System.Single?> _w2 = new JSPocoMember<System.Single?>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.PeriodicWave> _w3 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.PeriodicWave>();
        /// <summary>
        /// ChannelCount is a plain UInt32 with no empty state, so neither of its helpers uses a
        /// nullable type.
        /// </summary>
        private readonly JSPocoMember<System.UInt32> _w4 = new JSPocoMember<System.UInt32>();
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.ChannelCountMode>> _w5 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.ChannelCountMode>>();
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.ChannelInterpretation>> _w6 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.ChannelInterpretation>>();
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.OscillatorType>> _r0 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.OscillatorType>>();
        private readonly JSPocoMember<System.Single?> _r1 = new JSPocoMember<System.Single?>();
        private readonly JSPocoMember<System.Single?> _r2 = new JSPocoMember<System.Single?>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.PeriodicWave> _r3 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.PeriodicWave>();
        private readonly JSPocoMember<System.UInt32> _r4 = new JSPocoMember<System.UInt32>();
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.ChannelCountMode>> _r5 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.ChannelCountMode>>();
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.ChannelInterpretation>> _r6 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.ChannelInterpretation>>();

        /// <summary>
        /// Seven names; name n pairs with _wn, _rn and local vn in both methods below.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_OscillatorNodeOptions() : base( new[] { "type", "frequency", "detune", "periodicWave", "channelCount", "channelCountMode", "channelInterpretation" }, new[] { "type", "frequency", "detune", "periodicWave", "channelCount", "channelCountMode", "channelInterpretation" })
        {
        }

        /// <summary>
        /// Writes seven slots in name order. value must be non-null because its properties are read
        /// directly.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.OscillatorNodeOptions value)
        {
            EnumString<JalviVan.SpawnJS.JSObjects.OscillatorType> v0 = value.Type;
            // A null Type or PeriodicWave produces an absent slot, the same treatment the nullable
            // floats get when HasValue is false.
            if (v0 == null) tape.WriteAbsent(); else _w0.Write(tape, v0);
            System.Single? v1 = value.Frequency;
            if (!v1.HasValue) tape.WriteAbsent(); else _w1.Write(tape, v1);
            System.Single? v2 = value.Detune;
            if (!v2.HasValue) tape.WriteAbsent(); else _w2.Write(tape, v2);
            JalviVan.SpawnJS.JSObjects.PeriodicWave v3 = value.PeriodicWave;
            if (v3 == null) tape.WriteAbsent(); else _w3.Write(tape, v3);
            // ChannelCount has no check, so an unset count of 0 is written as the number 0, never
            // as absent.
            System.UInt32 v4 = value.ChannelCount;
            _w4.Write(tape, v4);
            EnumString<JalviVan.SpawnJS.JSObjects.ChannelCountMode> v5 = value.ChannelCountMode;
            // Unlike Type and PeriodicWave, a null mode goes out through WriteNull, so the tape
            // carries an explicit null here. Switching to WriteAbsent would change what this slot
            // holds for an unset mode.
            if (v5 == null) tape.WriteNull(); else _w5.Write(tape, v5);
            EnumString<JalviVan.SpawnJS.JSObjects.ChannelInterpretation> v6 = value.ChannelInterpretation;
            if (v6 == null) tape.WriteNull(); else _w6.Write(tape, v6);
        }

        /// <summary>
        /// Seven schemas in member order; index 4 is the UInt32 channel count and indexes 5 and 6
        /// are the EnumString modes.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[]
            {
                _r0.Schema,
                _r1.Schema,
                _r2.Schema,
                _r3.Schema,
                _r4.Schema,
                _r5.Schema,
                _r6.Schema
            };
        }

        /// <summary>
        /// Reference members are assigned only when the read returns non-null, and nullable floats
        /// only when HasValue is true. Anything else keeps the value the new OscillatorNodeOptions
        /// instance started with.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.OscillatorNodeOptions ReadMembers(ref JSTapeReader reader)
        {
            JalviVan.SpawnJS.JSObjects.OscillatorNodeOptions __spawnjs_value = new JalviVan.SpawnJS.JSObjects.OscillatorNodeOptions();
            EnumString<JalviVan.SpawnJS.JSObjects.OscillatorType> v0 = _r0.Read(ref reader);
            if (v0 != null) __spawnjs_value.Type = v0;
            System.Single? v1 = _r1.Read(ref reader);
            if (v1.HasValue) __spawnjs_value.Frequency = v1;
            System.Single? v2 = _r2.Read(ref reader);
            if (v2.HasValue) __spawnjs_value.Detune = v2;
            JalviVan.SpawnJS.JSObjects.PeriodicWave v3 = _r3.Read(ref reader);
            if (v3 != null) __spawnjs_value.PeriodicWave = v3;
            // ChannelCount is assigned unconditionally, so the read value, including 0, always
            // replaces the instance's initial count.
            System.UInt32 v4 = _r4.Read(ref reader);
            __spawnjs_value.ChannelCount = v4;
            // The writer emits an explicit null for an unset mode, but a null read leaves the
            // instance's own value in place instead of assigning null.
            EnumString<JalviVan.SpawnJS.JSObjects.ChannelCountMode> v5 = _r5.Read(ref reader);
            if (v5 != null) __spawnjs_value.ChannelCountMode = v5;
            EnumString<JalviVan.SpawnJS.JSObjects.ChannelInterpretation> v6 = _r6.Read(ref reader);
            if (v6 != null) __spawnjs_value.ChannelInterpretation = v6;
            return __spawnjs_value;
        }
    }

    /// <summary>
    /// Codec for PannerOptions, which has seventeen members. Its mode names are plain strings
    /// rather than EnumString, and its channel count is Int32? rather than UInt32, so every member
    /// is optional and an unset one is written as absent.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_PannerOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.PannerOptions>
    {
        /// <summary>
        /// Helper layout: _w0 and _w1 are strings for panningModel and distanceModel, _w2 to _w13
        /// are doubles for the position, orientation, distance and cone values, _w14 is the Int32?
        /// channel count, and _w15 and _w16 are strings for the channel modes.
        /// </summary>
        private readonly JSPocoMember<System.String> _w0 = new JSPocoMember<System.String>();
        private readonly JSPocoMember<System.String> _w1 = new JSPocoMember<System.String>();
        private readonly JSPocoMember<System.Double?> _w2 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _w3 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _w4 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _w5 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _w6 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _w7 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _w8 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _w9 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _w10 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _w11 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _w12 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _w13 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Int32?> _w14 = new JSPocoMember<System.Int32?>();
        private readonly JSPocoMember<System.String> _w15 = new JSPocoMember<System.String>();
        private readonly JSPocoMember<System.String> _w16 = new JSPocoMember<System.String>();
        /// <summary>
        /// Read helpers use the same index layout as the write helpers.
        /// </summary>
        private readonly JSPocoMember<System.String> _r0 = new JSPocoMember<System.String>();
        private readonly JSPocoMember<System.String> _r1 = new JSPocoMember<System.String>();
        private readonly JSPocoMember<System.Double?> _r2 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _r3 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _r4 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _r5 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _r6 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _r7 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _r8 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _r9 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _r10 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _r11 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _r12 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Double?> _r13 = new JSPocoMember<System.Double?>();
        private readonly JSPocoMember<System.Int32?> _r14 = new JSPocoMember<System.Int32?>();
        private readonly JSPocoMember<System.String> _r15 = new JSPocoMember<System.String>();
        private readonly JSPocoMember<System.String> _r16 = new JSPocoMember<System.String>();

        /// <summary>
        /// Seventeen names; the index of each name here matches the n in _wn, _rn and vn below.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_PannerOptions() : base( new[] { "panningModel", "distanceModel", "positionX", "positionY", "positionZ", "orientationX", "orientationY", "orientationZ", "refDistance", "maxDistance", "rolloffFactor", "coneInnerAngle", "coneOuterAngle", "coneOuterGain", "channelCount", "channelCountMode", "channelInterpretation" }, new[] { "panningModel", "distanceModel", "positionX", "positionY", "positionZ", "orientationX", "orientationY", "orientationZ", "refDistance", "maxDistance", "rolloffFactor", "coneInnerAngle", "coneOuterAngle", "coneOuterGain", "channelCount", "channelCountMode", "channelInterpretation" })
        {
        }

        /// <summary>
        /// Each of the seventeen steps writes either the value or an absent marker, so the tape
        /// always gets seventeen slots. Example: with only PositionX = 1.5 set, slots 0 and 1 are
        /// absent, slot 2 holds 1.5, and slots 3 through 16 are absent.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.PannerOptions value)
        {
            System.String v0 = value.PanningModel;
            if (v0 == null) tape.WriteAbsent(); else _w0.Write(tape, v0);
            System.String v1 = value.DistanceModel;
            if (v1 == null) tape.WriteAbsent(); else _w1.Write(tape, v1);
            System.Double? v2 = value.PositionX;
            if (!v2.HasValue) tape.WriteAbsent(); else _w2.Write(tape, v2);
            System.Double? v3 = value.PositionY;
            if (!v3.HasValue) tape.WriteAbsent(); else _w3.Write(tape, v3);
            System.Double? v4 = value.PositionZ;
            if (!v4.HasValue) tape.WriteAbsent(); else _w4.Write(tape, v4);
            System.Double? v5 = value.OrientationX;
            if (!v5.HasValue) tape.WriteAbsent(); else _w5.Write(tape, v5);
            System.Double? v6 = value.OrientationY;
            if (!v6.HasValue) tape.WriteAbsent(); else _w6.Write(tape, v6);
            System.Double? v7 = value.OrientationZ;
            if (!v7.HasValue) tape.WriteAbsent(); else _w7.Write(tape, v7);
            System.Double? v8 = value.RefDistance;
            if (!v8.HasValue) tape.WriteAbsent(); else _w8.Write(tape, v8);
            System.Double? v9 = value.MaxDistance;
            if (!v9.HasValue) tape.WriteAbsent(); else _w9.Write(tape, v9);
            System.Double? v10 = value.RolloffFactor;
            if (!v10.HasValue) tape.WriteAbsent(); else _w10.Write(tape, v10);
            System.Double? v11 = value.ConeInnerAngle;
            if (!v11.HasValue) tape.WriteAbsent(); else _w11.Write(tape, v11);
            System.Double? v12 = value.ConeOuterAngle;
            if (!v12.HasValue) tape.WriteAbsent(); else _w12.Write(tape, v12);
            System.Double? v13 = value.ConeOuterGain;
            if (!v13.HasValue) tape.WriteAbsent(); else _w13.Write(tape, v13);
            // The channel count here is nullable, so an unset count is skipped as absent, unlike
            // the UInt32 count in the other option codecs that is always written.
            System.Int32? v14 = value.ChannelCount;
            if (!v14.HasValue) tape.WriteAbsent(); else _w14.Write(tape, v14);
            // The channel modes are plain strings in this type, so null is the unset case and goes
            // out as absent, not through WriteNull.
            System.String v15 = value.ChannelCountMode;
            if (v15 == null) tape.WriteAbsent(); else _w15.Write(tape, v15);
            System.String v16 = value.ChannelInterpretation;
            if (v16 == null) tape.WriteAbsent(); else _w16.Write(tape, v16);
        }

        /// <summary>
        /// Seventeen schemas in member order, matching the constructor's list entry for entry.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[]
            {
                _r0.Schema,
                _r1.Schema,
                _r2.Schema,
                _r3.Schema,
                _r4.Schema,
                _r5.Schema,
                _r6.Schema,
                _r7.Schema,
                _r8.Schema,
                _r9.Schema,
                _r10.Schema,
                _r11.Schema,
                _r12.Schema,
                _r13.Schema,
                _r14.Schema,
                _r15.Schema,
                _r16.Schema
            };
        }

        /// <summary>
        /// Mirrors WriteMembers: string members are assigned when the read is non-null, and numeric
        /// ones when HasValue is true. With the PositionX-only example above, the result has
        /// PositionX 1.5, and every other member keeps what a new PannerOptions holds.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.PannerOptions ReadMembers(ref JSTapeReader reader)
        {
            JalviVan.SpawnJS.JSObjects.PannerOptions __spawnjs_value = new JalviVan.SpawnJS.JSObjects.PannerOptions();
            System.String v0 = _r0.Read(ref reader);
            if (v0 != null) __spawnjs_value.PanningModel = v0;
            System.String v1 = _r1.Read(ref reader);
            if (v1 != null) __spawnjs_value.DistanceModel = v1;
            System.Double? v2 = _r2.Read(ref reader);
            if (v2.HasValue) __spawnjs_value.PositionX = v2;
            System.Double? v3 = _r3.Read(ref reader);
            if (v3.HasValue) __spawnjs_value.PositionY = v3;
            System.Double? v4 = _r4.Read(ref reader);
            if (v4.HasValue) __spawnjs_value.PositionZ = v4;
            System.Double? v5 = _r5.Read(ref reader);
            if (v5.HasValue) __spawnjs_value.OrientationX = v5;
            System.Double? v6 = _r6.Read(ref reader);
            if (v6.HasValue) __spawnjs_value.OrientationY = v6;
            System.Double? v7 = _r7.Read(ref reader);
            if (v7.HasValue) __spawnjs_value.OrientationZ = v7;
            System.Double? v8 = _r8.Read(ref reader);
            if (v8.HasValue) __spawnjs_value.RefDistance = v8;
            System.Double? v9 = _r9.Read(ref reader);
            if (v9.HasValue) __spawnjs_value.MaxDistance = v9;
            System.Double? v10 = _r10.Read(ref reader);
            if (v10.HasValue) __spawnjs_value.RolloffFactor = v10;
            System.Double? v11 = _r11.Read(ref reader);
            if (v11.HasValue) __spawnjs_value.ConeInnerAngle = v11;
            System.Double? v12 = _r12.Read(ref reader);
            if (v12.HasValue) __spawnjs_value.ConeOuterAngle = v12;
            System.Double? v13 = _r13.Read(ref reader);
            if (v13.HasValue) __spawnjs_value.ConeOuterGain = v13;
            System.Int32? v14 = _r14.Read(ref reader);
            // Because the count is Int32? here, a missing channel count leaves the property
            // unassigned rather than overwriting it.
            if (v14.HasValue) __spawnjs_value.ChannelCount = v14;
            System.String v15 = _r15.Read(ref reader);
            if (v15 != null) __spawnjs_value.ChannelCountMode = v15;
            System.String v16 = _r16.Read(ref reader);
            if (v16 != null) __spawnjs_value.ChannelInterpretation = v16;
            return __spawnjs_value;
        }
    }

    /// <summary>
    /// Codec for PeriodicWaveOptions. Real and Imag are Float32Array references written as an
    /// explicit null when unset, DisableNormalization is absent when unset, and the channel trio
    /// follows the same rules as in the OscillatorNodeOptions codec.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_PeriodicWaveOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.PeriodicWaveOptions>
    {
        /// <summary>
        /// Both Float32Array helpers are reference-typed, so null is the unset case for real and
        /// imag.
        /// </summary>
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.Float32Array> _w0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.Float32Array>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.Float32Array> _w1 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.Float32Array>();
        private readonly JSPocoMember<System.Boolean?> _w2 = new JSPocoMember<System.Boolean?>();
        /// <summary>
        /// UInt32 channel count helper, with no nullable form.
        /// </summary>
        private readonly JSPocoMember<System.UInt32> _w3 = new JSPocoMember<System.UInt32>();
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.ChannelCountMode>> _w4 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.ChannelCountMode>>();
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.ChannelInterpretation>> _w5 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.ChannelInterpretation>>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.Float32Array> _r0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.Float32Array>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.Float32Array> _r1 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.Float32Array>();
        private readonly JSPocoMember<System.Boolean?> _r2 = new JSPocoMember<System.Boolean?>();
        private readonly JSPocoMember<System.UInt32> _r3 = new JSPocoMember<System.UInt32>();
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.ChannelCountMode>> _r4 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.ChannelCountMode>>();
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.ChannelInterpretation>> _r5 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.ChannelInterpretation>>();

        /// <summary>
        /// Six names, in the same order as the helpers and as the Write and Read steps.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_PeriodicWaveOptions() : base( new[] { "real", "imag", "disableNormalization", "channelCount", "channelCountMode", "channelInterpretation" }, new[] { "real", "imag", "disableNormalization", "channelCount", "channelCountMode", "channelInterpretation" })
        {
        }

        /// <summary>
        /// Writes six slots. value must be non-null. Example: Real and Imag set,
        /// DisableNormalization null, ChannelCount 2 and both modes null write two arrays, an
        /// absent marker, 2, then two explicit nulls.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.PeriodicWaveOptions value)
        {
            JalviVan.SpawnJS.JSObjects.Float32Array v0 = value.Real;
            // Real and Imag use WriteNull rather than WriteAbsent, so a missing array leaves an
            // explicit null on the tape, unlike the boolean that follows.
            if (v0 == null) tape.WriteNull(); else _w0.Write(tape, v0);
            JalviVan.SpawnJS.JSObjects.Float32Array v1 = value.Imag;
            if (v1 == null) tape.WriteNull(); else _w1.Write(tape, v1);
            System.Boolean? v2 = value.DisableNormalization;
            if (!v2.HasValue) tape.WriteAbsent(); else _w2.Write(tape, v2);
            System.UInt32 v3 = value.ChannelCount;
            // Always written; a count of 0 goes out as 0.
            _w3.Write(tape, v3);
            EnumString<JalviVan.SpawnJS.JSObjects.ChannelCountMode> v4 = value.ChannelCountMode;
            if (v4 == null) tape.WriteNull(); else _w4.Write(tape, v4);
            EnumString<JalviVan.SpawnJS.JSObjects.ChannelInterpretation> v5 = value.ChannelInterpretation;
            if (v5 == null) tape.WriteNull(); else _w5.Write(tape, v5);
        }

        /// <summary>
        /// Six schemas in member order; index 3 is the UInt32 channel count.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[]
            {
                _r0.Schema,
                _r1.Schema,
                _r2.Schema,
                _r3.Schema,
                _r4.Schema,
                _r5.Schema
            };
        }

        /// <summary>
        /// Assigns each reference member only when non-null and DisableNormalization only when
        /// HasValue is true. Anything else keeps the value the new PeriodicWaveOptions instance
        /// started with.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.PeriodicWaveOptions ReadMembers(ref JSTapeReader reader)
        {
            JalviVan.SpawnJS.JSObjects.PeriodicWaveOptions __spawnjs_value = new JalviVan.SpawnJS.JSObjects.PeriodicWaveOptions();
            JalviVan.SpawnJS.JSObjects.Float32Array v0 = _r0.Read(ref reader);
            if (v0 != null) __spawnjs_value.Real = v0;
            JalviVan.SpawnJS.JSObjects.Float32Array v1 = _r1.Read(ref reader);
            if (v1 != null) __spawnjs_value.Imag = v1;
            System.Boolean? v2 = _r2.Read(ref reader);
            if (v2.HasValue) __spawnjs_value.DisableNormalization = v2;
            // ChannelCount is taken as read and assigned with no check, replacing the instance's
            // initial value every time.
            System.UInt32 v3 = _r3.Read(ref reader);
            __spawnjs_value.ChannelCount = v3;
            EnumString<JalviVan.SpawnJS.JSObjects.ChannelCountMode> v4 = _r4.Read(ref reader);
            // A null mode from the read leaves the instance's initial value in place, even though
            // the writer sends unset modes as an explicit null.
            if (v4 != null) __spawnjs_value.ChannelCountMode = v4;
            EnumString<JalviVan.SpawnJS.JSObjects.ChannelInterpretation> v5 = _r5.Read(ref reader);
            if (v5 != null) __spawnjs_value.ChannelInterpretation = v5;
            return __spawnjs_value;
        }
    }
}
