/*
 * Converts a set of JavaScript-facing option and result objects to and from a tape encoding, with
 * one sealed codec per type, each derived from JSPocoCodec. Each codec gives its base two name
 * lists, writes the members to a JSTape in that same fixed order, and reads them back in order
 * from a JSTapeReader into a newly constructed instance. Each member has two JSPocoMember helpers:
 * one is used for writing, the other for reading and for the schema list returned by
 * ReadMemberSchemas. Depending on the member, a null nullable member is written either as an
 * explicit null or as absent, and a null read back leaves that property as the constructor set it.
 */
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>
    /// Codec for VideoEncoderSupport, whose two members are a bool and a VideoEncoderConfig object,
    /// named with the literal strings "supported" and "config".
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_VideoEncoderSupport : JSPocoCodec<JalviVan.SpawnJS.JSObjects.VideoEncoderSupport>
    {
        /// <summary>
        /// Write-side helper for Supported; _r0 below is the matching read-side helper, and the two
        /// are kept as separate instances.
        /// </summary>
        private readonly JSPocoMember<bool> _w0 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.VideoEncoderConfig> _w1 = new();
        private readonly JSPocoMember<bool> _r0 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.VideoEncoderConfig> _r1 = new();
        /// <summary>
        /// Both name lists are identical here, and position i in them pairs with member i in
        /// WriteMembers, ReadMemberSchemas and ReadMembers, so reordering one place without the
        /// others would shift every later member.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_VideoEncoderSupport() : base(new[] { "supported", "config" }, new[] { "supported", "config" }) { }
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.VideoEncoderSupport value)
        {
            // Supported is a plain bool, so it is always written with no null check.
            var c0 = value.Supported;
            _w0.Write(tape, c0);
            var c1 = value.Config;
            // A null Config becomes an explicit null, not an absent marker, so Supported=false
            // with Config=null writes false and then null; the early return skips only _w1 because
            // Config is the last member.
            if (c1 is null) { tape.WriteNull(); return; }
            _w1.Write(tape, c1);
        }
        /// <summary>
        /// Schemas are listed in the same order as the names and the reads, one per member.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };
        public override JalviVan.SpawnJS.JSObjects.VideoEncoderSupport ReadMembers(ref JSTapeReader reader)
        {
            var value = new JalviVan.SpawnJS.JSObjects.VideoEncoderSupport();
            // Reads are sequential, so _r0 must consume Supported before _r1 reads Config.
            var x0 = _r0.Read(ref reader);
            value.Supported = x0;
            var x1 = _r1.Read(ref reader);
            // A null result leaves Config as the parameterless constructor set it rather than
            // assigning null.
            if (x1 is not null) value.Config = x1;
            return value;
        }
    }
    /// <summary>
    /// Codec for EncodedVideoChunkMetadata, which maps no members: the name lists are empty,
    /// nothing is written, and reading takes nothing from the reader and returns a new instance.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_EncodedVideoChunkMetadata : JSPocoCodec<JalviVan.SpawnJS.JSObjects.EncodedVideoChunkMetadata>
    {
        public Codec_JalviVan_SpawnJS_JSObjects_EncodedVideoChunkMetadata() : base(new string[] { }, new string[] { }) { }
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.EncodedVideoChunkMetadata value)
        {
        }
        /// <summary>
        /// An empty schema array matches the empty name lists, so the member counts still agree.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[0];
        public override JalviVan.SpawnJS.JSObjects.EncodedVideoChunkMetadata ReadMembers(ref JSTapeReader reader)
        {
            return new JalviVan.SpawnJS.JSObjects.EncodedVideoChunkMetadata();
        }
    }
    /// <summary>
    /// Codec for VideoFrameOptions, with six members of which only Timestamp is non-nullable.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_VideoFrameOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.VideoFrameOptions>
    {
        private readonly JSPocoMember<long?> _w0 = new();
        private readonly JSPocoMember<long> _w1 = new();
        private readonly JSPocoMember<string?> _w2 = new();
        private readonly JSPocoMember<int?> _w3 = new();
        private readonly JSPocoMember<int?> _w4 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.VideoFrameRect> _w5 = new();
        private readonly JSPocoMember<long?> _r0 = new();
        private readonly JSPocoMember<long> _r1 = new();
        private readonly JSPocoMember<string?> _r2 = new();
        private readonly JSPocoMember<int?> _r3 = new();
        private readonly JSPocoMember<int?> _r4 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.VideoFrameRect> _r5 = new();
        /// <summary>
        /// Names are computed once per codec instance with the camel-case policy, which lowercases
        /// the leading capital, so "Duration" becomes "duration", "DisplayWidth" becomes
        /// "displayWidth" and "VisibleRect" becomes "visibleRect"; both lists hold the six names in
        /// member order.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_VideoFrameOptions() : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Duration"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Timestamp"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Alpha"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("DisplayWidth"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("DisplayHeight"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("VisibleRect") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Duration"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Timestamp"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Alpha"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("DisplayWidth"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("DisplayHeight"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("VisibleRect") }) { }
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.VideoFrameOptions value)
        {
            var c0 = value.Duration;
            // Optional members go out as absent when null, so Duration=null with Timestamp=1000
            // writes an absent marker and then 1000.
            if (c0 is null) tape.WriteAbsent(); else _w0.Write(tape, c0);
            var c1 = value.Timestamp;
            // Timestamp is a non-nullable long and is always written, so every encoded
            // VideoFrameOptions carries it, even when it is 0.
            _w1.Write(tape, c1);
            var c2 = value.Alpha;
            // Alpha is a nullable string and, like the other optional members here, becomes absent
            // rather than null.
            if (c2 is null) tape.WriteAbsent(); else _w2.Write(tape, c2);
            var c3 = value.DisplayWidth;
            if (c3 is null) tape.WriteAbsent(); else _w3.Write(tape, c3);
            var c4 = value.DisplayHeight;
            if (c4 is null) tape.WriteAbsent(); else _w4.Write(tape, c4);
            var c5 = value.VisibleRect;
            // The early return skips only _w5 because VisibleRect is the last member; nothing is
            // written after it in either branch.
            if (c5 is null) { tape.WriteAbsent(); return; }
            _w5.Write(tape, c5);
        }
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema };
        public override JalviVan.SpawnJS.JSObjects.VideoFrameOptions ReadMembers(ref JSTapeReader reader)
        {
            // Each property is filled in the order the names were given, one read per member, so
            // the reader ends after the sixth value.
            var value = new JalviVan.SpawnJS.JSObjects.VideoFrameOptions();
            var x0 = _r0.Read(ref reader);
            // A null Duration, DisplayWidth, DisplayHeight, Alpha or VisibleRect leaves the
            // constructor's value in place.
            if (x0 is not null) value.Duration = x0;
            var x1 = _r1.Read(ref reader);
            // Timestamp is a long, so the value read is assigned without a null check.
            value.Timestamp = x1;
            var x2 = _r2.Read(ref reader);
            if (x2 is not null) value.Alpha = x2;
            var x3 = _r3.Read(ref reader);
            if (x3 is not null) value.DisplayWidth = x3;
            var x4 = _r4.Read(ref reader);
            if (x4 is not null) value.DisplayHeight = x4;
            var x5 = _r5.Read(ref reader);
            if (x5 is not null) value.VisibleRect = x5;
            return value;
        }
    }
    /// <summary>
    /// Codec for VideoFrameDataOptions, with eleven members; CodedWidth, CodedHeight and Timestamp
    /// are non-nullable and the rest may be null.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_VideoFrameDataOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.VideoFrameDataOptions>
    {
        private readonly JSPocoMember<string?> _w0 = new();
        private readonly JSPocoMember<int> _w1 = new();
        private readonly JSPocoMember<int> _w2 = new();
        private readonly JSPocoMember<long> _w3 = new();
        private readonly JSPocoMember<long?> _w4 = new();
        private readonly JSPocoMember<System.Collections.Generic.List<JalviVan.SpawnJS.JSObjects.VideoFrameLayout>?> _w5 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.VideoFrameRect> _w6 = new();
        private readonly JSPocoMember<int?> _w7 = new();
        private readonly JSPocoMember<int?> _w8 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.VideoColorSpaceOptions> _w9 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.ArrayBuffer[]> _w10 = new();
        private readonly JSPocoMember<string?> _r0 = new();
        private readonly JSPocoMember<int> _r1 = new();
        private readonly JSPocoMember<int> _r2 = new();
        private readonly JSPocoMember<long> _r3 = new();
        private readonly JSPocoMember<long?> _r4 = new();
        private readonly JSPocoMember<System.Collections.Generic.List<JalviVan.SpawnJS.JSObjects.VideoFrameLayout>?> _r5 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.VideoFrameRect> _r6 = new();
        private readonly JSPocoMember<int?> _r7 = new();
        private readonly JSPocoMember<int?> _r8 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.VideoColorSpaceOptions> _r9 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.ArrayBuffer[]> _r10 = new();
        /// <summary>
        /// Names come from the camel-case policy in member order, for example "CodedWidth" to
        /// "codedWidth" and "ColorSpace" to "colorSpace"; "Transfer" is last and maps to the
        /// eleventh member.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_VideoFrameDataOptions() : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Format"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("CodedWidth"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("CodedHeight"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Timestamp"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Duration"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Layout"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("VisibleRect"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("DisplayWidth"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("DisplayHeight"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("ColorSpace"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Transfer") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Format"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("CodedWidth"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("CodedHeight"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Timestamp"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Duration"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Layout"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("VisibleRect"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("DisplayWidth"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("DisplayHeight"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("ColorSpace"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Transfer") }) { }
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.VideoFrameDataOptions value)
        {
            var c0 = value.Format;
            // A null Format is written as an explicit null, unlike Duration through ColorSpace,
            // which become absent when null.
            if (c0 is null) tape.WriteNull(); else _w0.Write(tape, c0);
            var c1 = value.CodedWidth;
            // CodedWidth, CodedHeight and Timestamp are value types and are written
            // unconditionally, in that order.
            _w1.Write(tape, c1);
            var c2 = value.CodedHeight;
            _w2.Write(tape, c2);
            var c3 = value.Timestamp;
            _w3.Write(tape, c3);
            var c4 = value.Duration;
            // Duration, Layout, VisibleRect, DisplayWidth, DisplayHeight and ColorSpace all write
            // an absent marker when null, so a frame with only the required members set writes a
            // null or Format value, three numbers and six absent markers.
            if (c4 is null) tape.WriteAbsent(); else _w4.Write(tape, c4);
            var c5 = value.Layout;
            // Layout is a list of VideoFrameLayout; a null list becomes absent, while a non-null
            // list of any length goes through _w5.
            if (c5 is null) tape.WriteAbsent(); else _w5.Write(tape, c5);
            var c6 = value.VisibleRect;
            if (c6 is null) tape.WriteAbsent(); else _w6.Write(tape, c6);
            var c7 = value.DisplayWidth;
            if (c7 is null) tape.WriteAbsent(); else _w7.Write(tape, c7);
            var c8 = value.DisplayHeight;
            if (c8 is null) tape.WriteAbsent(); else _w8.Write(tape, c8);
            var c9 = value.ColorSpace;
            if (c9 is null) tape.WriteAbsent(); else _w9.Write(tape, c9);
            var c10 = value.Transfer;
            // A null Transfer array becomes an explicit null; the return skips only _w10 because
            // Transfer is the last member.
            if (c10 is null) { tape.WriteNull(); return; }
            _w10.Write(tape, c10);
        }
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema, _r8.Schema, _r9.Schema, _r10.Schema };
        public override JalviVan.SpawnJS.JSObjects.VideoFrameDataOptions ReadMembers(ref JSTapeReader reader)
        {
            // Reads follow the same eleven positions as the writes.
            var value = new JalviVan.SpawnJS.JSObjects.VideoFrameDataOptions();
            var x0 = _r0.Read(ref reader);
            // A null Format read back leaves the property as constructed.
            if (x0 is not null) value.Format = x0;
            var x1 = _r1.Read(ref reader);
            // CodedWidth, CodedHeight and Timestamp are assigned directly because they are value
            // types.
            value.CodedWidth = x1;
            var x2 = _r2.Read(ref reader);
            value.CodedHeight = x2;
            var x3 = _r3.Read(ref reader);
            value.Timestamp = x3;
            var x4 = _r4.Read(ref reader);
            if (x4 is not null) value.Duration = x4;
            var x5 = _r5.Read(ref reader);
            // A non-null Layout is assigned as returned by _r5.
            if (x5 is not null) value.Layout = x5;
            var x6 = _r6.Read(ref reader);
            if (x6 is not null) value.VisibleRect = x6;
            var x7 = _r7.Read(ref reader);
            if (x7 is not null) value.DisplayWidth = x7;
            var x8 = _r8.Read(ref reader);
            if (x8 is not null) value.DisplayHeight = x8;
            var x9 = _r9.Read(ref reader);
            if (x9 is not null) value.ColorSpace = x9;
            var x10 = _r10.Read(ref reader);
            // A null Transfer leaves the constructor's value, the same as the other nullable
            // members.
            if (x10 is not null) value.Transfer = x10;
            return value;
        }
    }
    /// <summary>
    /// Codec for AllocationSizeOptions, with two optional members, Rect and Layout, both written as
    /// absent when null.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AllocationSizeOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.AllocationSizeOptions>
    {
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.VideoFrameRect> _w0 = new();
        private readonly JSPocoMember<System.Collections.Generic.List<JalviVan.SpawnJS.JSObjects.VideoFrameLayout>?> _w1 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.VideoFrameRect> _r0 = new();
        private readonly JSPocoMember<System.Collections.Generic.List<JalviVan.SpawnJS.JSObjects.VideoFrameLayout>?> _r1 = new();
        /// <summary>
        /// The camel-case policy maps "Rect" to "rect" and "Layout" to "layout".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_AllocationSizeOptions() : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Rect"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Layout") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Rect"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Layout") }) { }
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.AllocationSizeOptions value)
        {
            var c0 = value.Rect;
            // With Rect=null and a non-null Layout, the tape gets an absent marker and then the
            // list.
            if (c0 is null) tape.WriteAbsent(); else _w0.Write(tape, c0);
            var c1 = value.Layout;
            // The early return skips only _w1 because Layout is the last member.
            if (c1 is null) { tape.WriteAbsent(); return; }
            _w1.Write(tape, c1);
        }
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };
        public override JalviVan.SpawnJS.JSObjects.AllocationSizeOptions ReadMembers(ref JSTapeReader reader)
        {
            // Each read is assigned only when non-null, so a tape with both members absent yields
            // an instance with constructor values.
            var value = new JalviVan.SpawnJS.JSObjects.AllocationSizeOptions();
            var x0 = _r0.Read(ref reader);
            if (x0 is not null) value.Rect = x0;
            var x1 = _r1.Read(ref reader);
            if (x1 is not null) value.Layout = x1;
            return value;
        }
    }
    /// <summary>
    /// Codec for VideoFrameCopyOptions, with the same member set, names and null handling as the
    /// AllocationSizeOptions codec, but through its own helper instances.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_VideoFrameCopyOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.VideoFrameCopyOptions>
    {
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.VideoFrameRect> _w0 = new();
        private readonly JSPocoMember<System.Collections.Generic.List<JalviVan.SpawnJS.JSObjects.VideoFrameLayout>?> _w1 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.VideoFrameRect> _r0 = new();
        private readonly JSPocoMember<System.Collections.Generic.List<JalviVan.SpawnJS.JSObjects.VideoFrameLayout>?> _r1 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_VideoFrameCopyOptions() : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Rect"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Layout") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Rect"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Layout") }) { }
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.VideoFrameCopyOptions value)
        {
            var c0 = value.Rect;
            // A null Rect becomes absent, the same as in the AllocationSizeOptions codec.
            if (c0 is null) tape.WriteAbsent(); else _w0.Write(tape, c0);
            var c1 = value.Layout;
            // The early return skips only _w1 because Layout is the last member.
            if (c1 is null) { tape.WriteAbsent(); return; }
            _w1.Write(tape, c1);
        }
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };
        public override JalviVan.SpawnJS.JSObjects.VideoFrameCopyOptions ReadMembers(ref JSTapeReader reader)
        {
            var value = new JalviVan.SpawnJS.JSObjects.VideoFrameCopyOptions();
            var x0 = _r0.Read(ref reader);
            // Rect and Layout are each assigned only when the read returns non-null.
            if (x0 is not null) value.Rect = x0;
            var x1 = _r1.Read(ref reader);
            if (x1 is not null) value.Layout = x1;
            return value;
        }
    }
    /// <summary>
    /// Codec for WebGLActiveInfo, with literal names "name", "size" and "type" and no camel-case
    /// conversion.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_WebGLActiveInfo : JSPocoCodec<JalviVan.SpawnJS.JSObjects.WebGLActiveInfo>
    {
        private readonly JSPocoMember<string?> _w0 = new();
        private readonly JSPocoMember<int> _w1 = new();
        private readonly JSPocoMember<int> _w2 = new();
        private readonly JSPocoMember<string?> _r0 = new();
        private readonly JSPocoMember<int> _r1 = new();
        private readonly JSPocoMember<int> _r2 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_WebGLActiveInfo() : base(new[] { "name", "size", "type" }, new[] { "name", "size", "type" }) { }
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.WebGLActiveInfo value)
        {
            var c0 = value.Name;
            // A null Name is written as an explicit null; Size and Type are ints and always
            // written.
            if (c0 is null) tape.WriteNull(); else _w0.Write(tape, c0);
            var c1 = value.Size;
            _w1.Write(tape, c1);
            var c2 = value.Type;
            _w2.Write(tape, c2);
        }
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema };
        public override JalviVan.SpawnJS.JSObjects.WebGLActiveInfo ReadMembers(ref JSTapeReader reader)
        {
            var value = new JalviVan.SpawnJS.JSObjects.WebGLActiveInfo();
            var x0 = _r0.Read(ref reader);
            // Only a non-null Name is assigned; Size and Type are assigned directly.
            if (x0 is not null) value.Name = x0;
            var x1 = _r1.Read(ref reader);
            value.Size = x1;
            var x2 = _r2.Read(ref reader);
            value.Type = x2;
            return value;
        }
    }
    /// <summary>
    /// Codec for WebGLShaderPrecisionFormat, whose three members are all ints, so there are no null
    /// branches: each value is always written and always assigned on read.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_WebGLShaderPrecisionFormat : JSPocoCodec<JalviVan.SpawnJS.JSObjects.WebGLShaderPrecisionFormat>
    {
        private readonly JSPocoMember<int> _w0 = new();
        private readonly JSPocoMember<int> _w1 = new();
        private readonly JSPocoMember<int> _w2 = new();
        private readonly JSPocoMember<int> _r0 = new();
        private readonly JSPocoMember<int> _r1 = new();
        private readonly JSPocoMember<int> _r2 = new();
        /// <summary>
        /// Literal names rangeMin, rangeMax and precision line up with the three writes and reads
        /// in that order.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_WebGLShaderPrecisionFormat() : base(new[] { "rangeMin", "rangeMax", "precision" }, new[] { "rangeMin", "rangeMax", "precision" }) { }
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.WebGLShaderPrecisionFormat value)
        {
            var c0 = value.RangeMin;
            _w0.Write(tape, c0);
            var c1 = value.RangeMax;
            _w1.Write(tape, c1);
            var c2 = value.Precision;
            _w2.Write(tape, c2);
        }
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema };
        public override JalviVan.SpawnJS.JSObjects.WebGLShaderPrecisionFormat ReadMembers(ref JSTapeReader reader)
        {
            // Values are assigned in the same order they were written: RangeMin, RangeMax, then
            // Precision.
            var value = new JalviVan.SpawnJS.JSObjects.WebGLShaderPrecisionFormat();
            var x0 = _r0.Read(ref reader);
            value.RangeMin = x0;
            var x1 = _r1.Read(ref reader);
            value.RangeMax = x1;
            var x2 = _r2.Read(ref reader);
            value.Precision = x2;
            return value;
        }
    }
    /// <summary>
    /// Codec for GPURequestAdapterOptions, whose four members are all nullable and each becomes
    /// absent when null.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPURequestAdapterOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GPURequestAdapterOptions>
    {
        private readonly JSPocoMember<string?> _w0 = new();
        private readonly JSPocoMember<string?> _w1 = new();
        private readonly JSPocoMember<bool?> _w2 = new();
        private readonly JSPocoMember<bool?> _w3 = new();
        private readonly JSPocoMember<string?> _r0 = new();
        private readonly JSPocoMember<string?> _r1 = new();
        private readonly JSPocoMember<bool?> _r2 = new();
        private readonly JSPocoMember<bool?> _r3 = new();
        /// <summary>
        /// Literal names, in member order: featureLevel, powerPreference, forceFallbackAdapter,
        /// xrCompatible.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPURequestAdapterOptions() : base(new[] { "featureLevel", "powerPreference", "forceFallbackAdapter", "xrCompatible" }, new[] { "featureLevel", "powerPreference", "forceFallbackAdapter", "xrCompatible" }) { }
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GPURequestAdapterOptions value)
        {
            var c0 = value.FeatureLevel;
            // With only PowerPreference set, the tape gets absent, the string, absent, absent.
            if (c0 is null) tape.WriteAbsent(); else _w0.Write(tape, c0);
            var c1 = value.PowerPreference;
            if (c1 is null) tape.WriteAbsent(); else _w1.Write(tape, c1);
            var c2 = value.ForceFallbackAdapter;
            // ForceFallbackAdapter is a bool?, so false is written as a value and only null
            // becomes absent.
            if (c2 is null) tape.WriteAbsent(); else _w2.Write(tape, c2);
            var c3 = value.XrCompatible;
            // The early return skips only _w3 because XrCompatible is the last member.
            if (c3 is null) { tape.WriteAbsent(); return; }
            _w3.Write(tape, c3);
        }
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        public override JalviVan.SpawnJS.JSObjects.GPURequestAdapterOptions ReadMembers(ref JSTapeReader reader)
        {
            // Every member is optional, so a tape of four absent or null values yields an instance
            // with only constructor values.
            var value = new JalviVan.SpawnJS.JSObjects.GPURequestAdapterOptions();
            var x0 = _r0.Read(ref reader);
            if (x0 is not null) value.FeatureLevel = x0;
            var x1 = _r1.Read(ref reader);
            if (x1 is not null) value.PowerPreference = x1;
            var x2 = _r2.Read(ref reader);
            // A read false is non-null and is assigned; only null leaves the property as
            // constructed.
            if (x2 is not null) value.ForceFallbackAdapter = x2;
            var x3 = _r3.Read(ref reader);
            if (x3 is not null) value.XrCompatible = x3;
            return value;
        }
    }
}
