/*
 * Converts three option and capability objects to and from a JSTape by fixed member position. Each
 * codec hands its base class two arrays of camel-cased member names. WriteMembers then walks the
 * properties in that same order, writing each value through its own JSPocoMember helper, or
 * calling WriteAbsent when the property is null. ReadMembers consumes the same positions in the
 * same order from a JSTapeReader, builds a fresh object and assigns only the non-null results.
 * ReadMemberSchemas supplies the reading helpers' schemas in that order, and the write-side (_w)
 * and read-side (_r) helpers are separate instances for each member.
 */
using System.Text.Json;
using JalviVan.SpawnJS.JSObjects;

#nullable enable
#pragma warning disable CS8669 // nullable annotations are ignored in generated code choosing to not emit them

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>
    /// Codec for MediaTrackCapabilities with 23 slots, numbered 0 to 22, mixing arrays of
    /// EnumString values, DoubleRange, ULongRange, bool arrays and strings; every slot is treated
    /// as optional on both the write and read paths.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MediaTrackCapabilities : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.MediaTrackCapabilities>
    {
        /// <summary>
        /// Writer helpers _w0 to _w22: index n serves the nth name in the constructor arrays and
        /// the nth statement of WriteMembers, so a new property needs an entry at the same index in
        /// all three places.
        /// </summary>
        private readonly JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.WhiteBalanceModeEnum>[]> _w0 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _w1 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _w2 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _w3 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _w4 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _w5 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _w6 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.ULongRange> _w7 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.ULongRange> _w8 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _w9 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _w10 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.VideoFacingModeEnum>[]> _w11 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.VideoResizeModeEnum>[]> _w12 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.ULongRange> _w13 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.ULongRange> _w14 = new();
        private readonly JSPocoMember<bool[]> _w15 = new();
        private readonly JSPocoMember<bool[]> _w16 = new();
        private readonly JSPocoMember<bool[]> _w17 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _w18 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.ULongRange> _w19 = new();
        private readonly JSPocoMember<string> _w20 = new();
        private readonly JSPocoMember<string> _w21 = new();
        private readonly JSPocoMember<bool[]> _w22 = new();
        /// <summary>
        /// Reader helpers with the same types and indices as the writer helpers; their Schema
        /// values feed ReadMemberSchemas and their Read calls feed ReadMembers, both in index
        /// order.
        /// </summary>
        private readonly JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.WhiteBalanceModeEnum>[]> _r0 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _r1 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _r2 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _r3 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _r4 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _r5 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _r6 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.ULongRange> _r7 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.ULongRange> _r8 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _r9 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _r10 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.VideoFacingModeEnum>[]> _r11 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.VideoResizeModeEnum>[]> _r12 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.ULongRange> _r13 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.ULongRange> _r14 = new();
        private readonly JSPocoMember<bool[]> _r15 = new();
        private readonly JSPocoMember<bool[]> _r16 = new();
        private readonly JSPocoMember<bool[]> _r17 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.DoubleRange> _r18 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.ULongRange> _r19 = new();
        private readonly JSPocoMember<string> _r20 = new();
        private readonly JSPocoMember<string> _r21 = new();
        private readonly JSPocoMember<bool[]> _r22 = new();
        /// <summary>
        /// Both arrays hold the same 23 names passed through the camel-case policy, for example
        /// "WhiteBalanceMode" becomes "whiteBalanceMode" and "DeviceId" becomes "deviceId". The two
        /// arrays are identical here, and each position lines up with the helper and the property
        /// at the same index.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_MediaTrackCapabilities() : base(
            new[] { JsonNamingPolicy.CamelCase.ConvertName("WhiteBalanceMode"), JsonNamingPolicy.CamelCase.ConvertName("Sharpness"), JsonNamingPolicy.CamelCase.ConvertName("Saturation"), JsonNamingPolicy.CamelCase.ConvertName("ExposureCompensation"), JsonNamingPolicy.CamelCase.ConvertName("Contrast"), JsonNamingPolicy.CamelCase.ConvertName("ColorTemperature"), JsonNamingPolicy.CamelCase.ConvertName("Brightness"), JsonNamingPolicy.CamelCase.ConvertName("Width"), JsonNamingPolicy.CamelCase.ConvertName("Height"), JsonNamingPolicy.CamelCase.ConvertName("AspectRatio"), JsonNamingPolicy.CamelCase.ConvertName("FrameRate"), JsonNamingPolicy.CamelCase.ConvertName("FacingMode"), JsonNamingPolicy.CamelCase.ConvertName("ResizeMode"), JsonNamingPolicy.CamelCase.ConvertName("SampleRate"), JsonNamingPolicy.CamelCase.ConvertName("SampleSize"), JsonNamingPolicy.CamelCase.ConvertName("EchoCancellation"), JsonNamingPolicy.CamelCase.ConvertName("AutoGainControl"), JsonNamingPolicy.CamelCase.ConvertName("NoiseSuppression"), JsonNamingPolicy.CamelCase.ConvertName("Latency"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("DeviceId"), JsonNamingPolicy.CamelCase.ConvertName("GroupId"), JsonNamingPolicy.CamelCase.ConvertName("BackgroundBlur") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("WhiteBalanceMode"), JsonNamingPolicy.CamelCase.ConvertName("Sharpness"), JsonNamingPolicy.CamelCase.ConvertName("Saturation"), JsonNamingPolicy.CamelCase.ConvertName("ExposureCompensation"), JsonNamingPolicy.CamelCase.ConvertName("Contrast"), JsonNamingPolicy.CamelCase.ConvertName("ColorTemperature"), JsonNamingPolicy.CamelCase.ConvertName("Brightness"), JsonNamingPolicy.CamelCase.ConvertName("Width"), JsonNamingPolicy.CamelCase.ConvertName("Height"), JsonNamingPolicy.CamelCase.ConvertName("AspectRatio"), JsonNamingPolicy.CamelCase.ConvertName("FrameRate"), JsonNamingPolicy.CamelCase.ConvertName("FacingMode"), JsonNamingPolicy.CamelCase.ConvertName("ResizeMode"), JsonNamingPolicy.CamelCase.ConvertName("SampleRate"), JsonNamingPolicy.CamelCase.ConvertName("SampleSize"), JsonNamingPolicy.CamelCase.ConvertName("EchoCancellation"), JsonNamingPolicy.CamelCase.ConvertName("AutoGainControl"), JsonNamingPolicy.CamelCase.ConvertName("NoiseSuppression"), JsonNamingPolicy.CamelCase.ConvertName("Latency"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("DeviceId"), JsonNamingPolicy.CamelCase.ConvertName("GroupId"), JsonNamingPolicy.CamelCase.ConvertName("BackgroundBlur") })
        {
        }
        /// <summary>
        /// Emits exactly one entry per slot in index order, whether or not the property is set; a
        /// null property produces WriteAbsent rather than being skipped, so the slots after it keep
        /// their positions.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.MediaTrackCapabilities value)
        {
            // Example: an object with only Width and DeviceId set produces WriteAbsent for slots 0
            // to 6, a write for slot 7, WriteAbsent for slots 8 to 19, a write for slot 20, and
            // WriteAbsent for slots 21 and 22.
            var m0 = value.WhiteBalanceMode; if (m0 is null) tape.WriteAbsent(); else _w0.Write(tape, m0);
            var m1 = value.Sharpness; if (m1 is null) tape.WriteAbsent(); else _w1.Write(tape, m1);
            var m2 = value.Saturation; if (m2 is null) tape.WriteAbsent(); else _w2.Write(tape, m2);
            var m3 = value.ExposureCompensation; if (m3 is null) tape.WriteAbsent(); else _w3.Write(tape, m3);
            var m4 = value.Contrast; if (m4 is null) tape.WriteAbsent(); else _w4.Write(tape, m4);
            var m5 = value.ColorTemperature; if (m5 is null) tape.WriteAbsent(); else _w5.Write(tape, m5);
            var m6 = value.Brightness; if (m6 is null) tape.WriteAbsent(); else _w6.Write(tape, m6);
            var m7 = value.Width; if (m7 is null) tape.WriteAbsent(); else _w7.Write(tape, m7);
            var m8 = value.Height; if (m8 is null) tape.WriteAbsent(); else _w8.Write(tape, m8);
            var m9 = value.AspectRatio; if (m9 is null) tape.WriteAbsent(); else _w9.Write(tape, m9);
            var m10 = value.FrameRate; if (m10 is null) tape.WriteAbsent(); else _w10.Write(tape, m10);
            var m11 = value.FacingMode; if (m11 is null) tape.WriteAbsent(); else _w11.Write(tape, m11);
            var m12 = value.ResizeMode; if (m12 is null) tape.WriteAbsent(); else _w12.Write(tape, m12);
            var m13 = value.SampleRate; if (m13 is null) tape.WriteAbsent(); else _w13.Write(tape, m13);
            var m14 = value.SampleSize; if (m14 is null) tape.WriteAbsent(); else _w14.Write(tape, m14);
            var m15 = value.EchoCancellation; if (m15 is null) tape.WriteAbsent(); else _w15.Write(tape, m15);
            var m16 = value.AutoGainControl; if (m16 is null) tape.WriteAbsent(); else _w16.Write(tape, m16);
            var m17 = value.NoiseSuppression; if (m17 is null) tape.WriteAbsent(); else _w17.Write(tape, m17);
            var m18 = value.Latency; if (m18 is null) tape.WriteAbsent(); else _w18.Write(tape, m18);
            var m19 = value.ChannelCount; if (m19 is null) tape.WriteAbsent(); else _w19.Write(tape, m19);
            var m20 = value.DeviceId; if (m20 is null) tape.WriteAbsent(); else _w20.Write(tape, m20);
            var m21 = value.GroupId; if (m21 is null) tape.WriteAbsent(); else _w21.Write(tape, m21);
            // Last slot; a member added after this line also needs its name at the end of both
            // constructor arrays and its read at the end of ReadMembers and ReadMemberSchemas.
            var m22 = value.BackgroundBlur; if (m22 is null) tape.WriteAbsent(); else _w22.Write(tape, m22);
        }
        /// <summary>
        /// Builds a new array on each call, ordered like the name arrays, so schema n describes the
        /// value that ReadMembers takes from slot n.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema, _r8.Schema, _r9.Schema, _r10.Schema, _r11.Schema, _r12.Schema, _r13.Schema, _r14.Schema, _r15.Schema, _r16.Schema, _r17.Schema, _r18.Schema, _r19.Schema, _r20.Schema, _r21.Schema, _r22.Schema };
        /// <summary>
        /// Fills the object slot by slot; each Read takes the same reader by ref and the slots are
        /// consumed in sequence, so these statements must stay in index order.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.MediaTrackCapabilities ReadMembers(ref JSTapeReader reader)
        {
            // Properties whose slot reads back null keep whatever this parameterless constructor
            // gives them.
            var value = new global::JalviVan.SpawnJS.JSObjects.MediaTrackCapabilities();
            // When Read yields null the property is left untouched rather than being set to null,
            // so a constructor default is not overwritten.
            var m0 = _r0.Read(ref reader); if (m0 is not null) value.WhiteBalanceMode = m0;
            var m1 = _r1.Read(ref reader); if (m1 is not null) value.Sharpness = m1;
            var m2 = _r2.Read(ref reader); if (m2 is not null) value.Saturation = m2;
            var m3 = _r3.Read(ref reader); if (m3 is not null) value.ExposureCompensation = m3;
            var m4 = _r4.Read(ref reader); if (m4 is not null) value.Contrast = m4;
            var m5 = _r5.Read(ref reader); if (m5 is not null) value.ColorTemperature = m5;
            var m6 = _r6.Read(ref reader); if (m6 is not null) value.Brightness = m6;
            var m7 = _r7.Read(ref reader); if (m7 is not null) value.Width = m7;
            var m8 = _r8.Read(ref reader); if (m8 is not null) value.Height = m8;
            var m9 = _r9.Read(ref reader); if (m9 is not null) value.AspectRatio = m9;
            var m10 = _r10.Read(ref reader); if (m10 is not null) value.FrameRate = m10;
            var m11 = _r11.Read(ref reader); if (m11 is not null) value.FacingMode = m11;
            var m12 = _r12.Read(ref reader); if (m12 is not null) value.ResizeMode = m12;
            var m13 = _r13.Read(ref reader); if (m13 is not null) value.SampleRate = m13;
            var m14 = _r14.Read(ref reader); if (m14 is not null) value.SampleSize = m14;
            var m15 = _r15.Read(ref reader); if (m15 is not null) value.EchoCancellation = m15;
            var m16 = _r16.Read(ref reader); if (m16 is not null) value.AutoGainControl = m16;
            var m17 = _r17.Read(ref reader); if (m17 is not null) value.NoiseSuppression = m17;
            var m18 = _r18.Read(ref reader); if (m18 is not null) value.Latency = m18;
            var m19 = _r19.Read(ref reader); if (m19 is not null) value.ChannelCount = m19;
            var m20 = _r20.Read(ref reader); if (m20 is not null) value.DeviceId = m20;
            var m21 = _r21.Read(ref reader); if (m21 is not null) value.GroupId = m21;
            var m22 = _r22.Read(ref reader); if (m22 is not null) value.BackgroundBlur = m22;
            // If every slot reads null, the result is simply the default-constructed object.
            return value;
        }
    }

    /// <summary>
    /// Codec for InputEventOptions: two strings followed by four nullable bools, six slots in all,
    /// handled with the same positional pattern.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_InputEventOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.InputEventOptions>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        /// <summary>
        /// For bool? members the null test checks whether a value is present: Bubbles = false is
        /// written as a value, while an unset Bubbles is written as absent.
        /// </summary>
        private readonly JSPocoMember<bool?> _w2 = new();
        private readonly JSPocoMember<bool?> _w3 = new();
        private readonly JSPocoMember<bool?> _w4 = new();
        private readonly JSPocoMember<bool?> _w5 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<bool?> _r2 = new();
        private readonly JSPocoMember<bool?> _r3 = new();
        private readonly JSPocoMember<bool?> _r4 = new();
        private readonly JSPocoMember<bool?> _r5 = new();
        /// <summary>
        /// Names in slot order after camel-casing: inputType, data, isComposing, bubbles,
        /// cancelable, composed; both arrays match.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_InputEventOptions() : base(
            new[] { JsonNamingPolicy.CamelCase.ConvertName("InputType"), JsonNamingPolicy.CamelCase.ConvertName("Data"), JsonNamingPolicy.CamelCase.ConvertName("IsComposing"), JsonNamingPolicy.CamelCase.ConvertName("Bubbles"), JsonNamingPolicy.CamelCase.ConvertName("Cancelable"), JsonNamingPolicy.CamelCase.ConvertName("Composed") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("InputType"), JsonNamingPolicy.CamelCase.ConvertName("Data"), JsonNamingPolicy.CamelCase.ConvertName("IsComposing"), JsonNamingPolicy.CamelCase.ConvertName("Bubbles"), JsonNamingPolicy.CamelCase.ConvertName("Cancelable"), JsonNamingPolicy.CamelCase.ConvertName("Composed") })
        {
        }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.InputEventOptions value)
        {
            // Strings use a reference null check, so an empty string is still written as a value
            // and only null becomes absent.
            var m0 = value.InputType; if (m0 is null) tape.WriteAbsent(); else _w0.Write(tape, m0);
            var m1 = value.Data; if (m1 is null) tape.WriteAbsent(); else _w1.Write(tape, m1);
            var m2 = value.IsComposing; if (m2 is null) tape.WriteAbsent(); else _w2.Write(tape, m2);
            var m3 = value.Bubbles; if (m3 is null) tape.WriteAbsent(); else _w3.Write(tape, m3);
            var m4 = value.Cancelable; if (m4 is null) tape.WriteAbsent(); else _w4.Write(tape, m4);
            var m5 = value.Composed; if (m5 is null) tape.WriteAbsent(); else _w5.Write(tape, m5);
        }
        /// <summary>
        /// Six schemas, in the same slot order as the constructor names.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema };
        /// <summary>
        /// Same read pattern as the capabilities codec: a default object, six sequential reads, and
        /// assignment only for non-null results.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.InputEventOptions ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.InputEventOptions();
            var m0 = _r0.Read(ref reader); if (m0 is not null) value.InputType = m0;
            var m1 = _r1.Read(ref reader); if (m1 is not null) value.Data = m1;
            // A false result is still assigned, because only null is filtered out; the property
            // stays unset only when Read returns null.
            var m2 = _r2.Read(ref reader); if (m2 is not null) value.IsComposing = m2;
            var m3 = _r3.Read(ref reader); if (m3 is not null) value.Bubbles = m3;
            var m4 = _r4.Read(ref reader); if (m4 is not null) value.Cancelable = m4;
            var m5 = _r5.Read(ref reader); if (m5 is not null) value.Composed = m5;
            return value;
        }
    }

    /// <summary>
    /// Codec for IntersectionObserverInit with three slots: an Element, a string, and a Union
    /// holding either a single double or a double array.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_IntersectionObserverInit : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.IntersectionObserverInit>
    {
        /// <summary>
        /// Root is carried as an Element reference through its own member helper, in the same way
        /// as the plain values.
        /// </summary>
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.Element> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        /// <summary>
        /// Threshold uses one Union&lt;double, double[]&gt; helper for both shapes; this codec does
        /// not branch on which case the union holds and leaves that to the helper.
        /// </summary>
        private readonly JSPocoMember<global::JalviVan.SpawnJS.Union<double, double[]>> _w2 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.Element> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.Union<double, double[]>> _r2 = new();
        /// <summary>
        /// Names after camel-casing are root, rootMargin and threshold, in slot order.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_IntersectionObserverInit() : base(
            new[] { JsonNamingPolicy.CamelCase.ConvertName("Root"), JsonNamingPolicy.CamelCase.ConvertName("RootMargin"), JsonNamingPolicy.CamelCase.ConvertName("Threshold") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("Root"), JsonNamingPolicy.CamelCase.ConvertName("RootMargin"), JsonNamingPolicy.CamelCase.ConvertName("Threshold") })
        {
        }
        /// <summary>
        /// Writes three slots in order; any null member becomes WriteAbsent at its position, so the
        /// positions of the later members stay fixed.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.IntersectionObserverInit value)
        {
            var m0 = value.Root; if (m0 is null) tape.WriteAbsent(); else _w0.Write(tape, m0);
            var m1 = value.RootMargin; if (m1 is null) tape.WriteAbsent(); else _w1.Write(tape, m1);
            // The null check applies to the Threshold union value as a whole, and a set union is
            // passed to the helper unchanged.
            var m2 = value.Threshold; if (m2 is null) tape.WriteAbsent(); else _w2.Write(tape, m2);
        }
        /// <summary>
        /// Three schemas, in the order root, rootMargin and threshold.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.IntersectionObserverInit ReadMembers(ref JSTapeReader reader)
        {
            // Properties whose slot reads back null keep their defaults from this constructor.
            var value = new global::JalviVan.SpawnJS.JSObjects.IntersectionObserverInit();
            var m0 = _r0.Read(ref reader); if (m0 is not null) value.Root = m0;
            var m1 = _r1.Read(ref reader); if (m1 is not null) value.RootMargin = m1;
            // The union read result is assigned only when it is non-null, matching how the other
            // two slots are handled.
            var m2 = _r2.Read(ref reader); if (m2 is not null) value.Threshold = m2;
            return value;
        }
    }
}
