/*
 * Converts a set of option and result objects to and from the tape format of the JSPocoCodec base,
 * with one sealed codec per type. Each codec gives the base two matching lists of JavaScript
 * member names. WriteMembers puts one entry per name on a JSTape in that same order, and
 * ReadMembers takes the entries back from a JSTapeReader in that order to fill a newly constructed
 * object. ReadMemberSchemas supplies the reader-side schema for each position in that order as
 * well. Every codec keeps separate JSPocoMember instances for writing and for reading each
 * property.
 */
using System;
using System.Runtime.InteropServices.JavaScript;
using System.Text.Json.Nodes;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>
    /// Codec for three optional string members; a null property stands for a member that is not
    /// set.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ServiceWorkerRegistrationOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.ServiceWorkerRegistrationOptions>
    {
        /// <summary>
        /// The _w fields are used only by WriteMembers. The _r fields are used only by
        /// ReadMemberSchemas and ReadMembers. Index n in both sets lines up with the nth name
        /// passed to the base.
        /// </summary>
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _w2 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<string> _r2 = new();

        /// <summary>
        /// The position of each name matches the position of its property in WriteMembers,
        /// ReadMemberSchemas and ReadMembers. Reordering one of these means reordering all four, or
        /// values get paired with the wrong names.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_ServiceWorkerRegistrationOptions()
            : base(
                new[] { "scope", "type", "updateViaCache" },
                new[] { "scope", "type", "updateViaCache" }) { }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.ServiceWorkerRegistrationOptions value)
        {
            // A null Scope still takes its position through WriteAbsent, so the later members keep
            // theirs. For example, Scope null with Type "module" writes absent first, then
            // "module" for the second name.
            if (value.Scope is string _v0) _w0.Write(tape, _v0); else tape.WriteAbsent();
            if (value.Type is string _v1) _w1.Write(tape, _v1); else tape.WriteAbsent();
            if (value.UpdateViaCache is string _v2) _w2.Write(tape, _v2); else tape.WriteAbsent();
        }

        /// <summary>
        /// Returns one reader schema per member, in the same order as the names, as a new array on
        /// each call.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema, _r1.Schema, _r2.Schema };
        }

        /// <summary>
        /// The reader is passed by ref, so each Read advances the same position and the blocks must
        /// stay in name order. A null result skips the assignment, leaving the property at whatever
        /// the parameterless constructor set.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.ServiceWorkerRegistrationOptions ReadMembers(ref JSTapeReader reader)
        {
            var _v = new JalviVan.SpawnJS.JSObjects.ServiceWorkerRegistrationOptions();
            {
                var _m0 = _r0.Read(ref reader);
                if (_m0 is not null) _v.Scope = _m0;
            }
            {
                var _m1 = _r1.Read(ref reader);
                if (_m1 is not null) _v.Type = _m1;
            }
            {
                var _m2 = _r2.Read(ref reader);
                if (_m2 is not null) _v.UpdateViaCache = _m2;
            }
            return _v;
        }
    }

    /// <summary>
    /// Codec for a single optional string member. A null Tag is written as absent, and an absent
    /// Tag on read leaves the property as constructed.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GetNotificationsOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GetNotificationsOptions>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _r0 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_GetNotificationsOptions()
            : base(
                new[] { "tag" },
                new[] { "tag" }) { }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GetNotificationsOptions value)
        {
            // Only null is written as absent; an empty string is a non-null string and goes
            // through _w0.
            if (value.Tag is string _v0) _w0.Write(tape, _v0); else tape.WriteAbsent();
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema };
        }

        public override JalviVan.SpawnJS.JSObjects.GetNotificationsOptions ReadMembers(ref JSTapeReader reader)
        {
            var _v = new JalviVan.SpawnJS.JSObjects.GetNotificationsOptions();
            {
                var _m0 = _r0.Read(ref reader);
                if (_m0 is not null) _v.Tag = _m0;
            }
            return _v;
        }
    }

    /// <summary>
    /// Codec for fourteen members, mixing an array of action objects, strings, an untyped object,
    /// nullable bools, a nullable double and a double array. Every member is optional and follows
    /// the same null-means-absent rule.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ShowNotificationsOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.ShowNotificationsOptions>
    {
        /// <summary>
        /// Pairs _wN and _rN follow the fourteen names in order. For example, _w8 and _r8 handle
        /// renotify, _w12 and _r12 handle timestamp, and _w13 and _r13 handle vibrate.
        /// </summary>
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.ShowNotificationsOptionAction[]> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _w2 = new();
        private readonly JSPocoMember<object> _w3 = new();
        private readonly JSPocoMember<string> _w4 = new();
        private readonly JSPocoMember<string> _w5 = new();
        private readonly JSPocoMember<string> _w6 = new();
        private readonly JSPocoMember<string> _w7 = new();
        private readonly JSPocoMember<bool?> _w8 = new();
        private readonly JSPocoMember<bool?> _w9 = new();
        private readonly JSPocoMember<bool?> _w10 = new();
        private readonly JSPocoMember<string> _w11 = new();
        private readonly JSPocoMember<double?> _w12 = new();
        private readonly JSPocoMember<double[]> _w13 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.ShowNotificationsOptionAction[]> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<string> _r2 = new();
        private readonly JSPocoMember<object> _r3 = new();
        private readonly JSPocoMember<string> _r4 = new();
        private readonly JSPocoMember<string> _r5 = new();
        private readonly JSPocoMember<string> _r6 = new();
        private readonly JSPocoMember<string> _r7 = new();
        private readonly JSPocoMember<bool?> _r8 = new();
        private readonly JSPocoMember<bool?> _r9 = new();
        private readonly JSPocoMember<bool?> _r10 = new();
        private readonly JSPocoMember<string> _r11 = new();
        private readonly JSPocoMember<double?> _r12 = new();
        private readonly JSPocoMember<double[]> _r13 = new();

        /// <summary>
        /// This name order fixes the position of all fourteen members. Both lists must stay
        /// identical in content and order to the property sequence below.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_ShowNotificationsOptions()
            : base(
                new[] { "actions", "badge", "body", "data", "dir", "icon", "image", "lang", "renotify", "requireInteraction", "silent", "tag", "timestamp", "vibrate" },
                new[] { "actions", "badge", "body", "data", "dir", "icon", "image", "lang", "renotify", "requireInteraction", "silent", "tag", "timestamp", "vibrate" }) { }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.ShowNotificationsOptions value)
        {
            // An empty Actions array is not null, so it is written through _w0 rather than as
            // absent.
            if (value.Actions is JalviVan.SpawnJS.JSObjects.ShowNotificationsOptionAction[] _v0) _w0.Write(tape, _v0); else tape.WriteAbsent();
            if (value.Badge is string _v1) _w1.Write(tape, _v1); else tape.WriteAbsent();
            if (value.Body is string _v2) _w2.Write(tape, _v2); else tape.WriteAbsent();
            // The pattern is object only tests for null here. Any non-null Data, whatever its
            // runtime type, is handed to _w3.
            if (value.Data is object _v3) _w3.Write(tape, _v3); else tape.WriteAbsent();
            if (value.Dir is string _v4) _w4.Write(tape, _v4); else tape.WriteAbsent();
            if (value.Icon is string _v5) _w5.Write(tape, _v5); else tape.WriteAbsent();
            if (value.Image is string _v6) _w6.Write(tape, _v6); else tape.WriteAbsent();
            if (value.Lang is string _v7) _w7.Write(tape, _v7); else tape.WriteAbsent();
            // The pattern is bool unwraps the nullable. A Renotify of false is still written as
            // false; only a null Renotify becomes absent.
            if (value.Renotify is bool _v8) _w8.Write(tape, _v8); else tape.WriteAbsent();
            if (value.RequireInteraction is bool _v9) _w9.Write(tape, _v9); else tape.WriteAbsent();
            if (value.Silent is bool _v10) _w10.Write(tape, _v10); else tape.WriteAbsent();
            if (value.Tag is string _v11) _w11.Write(tape, _v11); else tape.WriteAbsent();
            // A Timestamp of 0.0 has a value and is written; only a null Timestamp is written as
            // absent.
            if (value.Timestamp is double _v12) _w12.Write(tape, _v12); else tape.WriteAbsent();
            if (value.Vibrate is double[] _v13) _w13.Write(tape, _v13); else tape.WriteAbsent();
        }

        /// <summary>
        /// Fourteen schemas, in the same order as the names given to the base.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema, _r8.Schema, _r9.Schema, _r10.Schema, _r11.Schema, _r12.Schema, _r13.Schema };
        }

        /// <summary>
        /// Reference-typed members are checked with is not null, and nullable value types with
        /// HasValue. In both cases a missing value skips the assignment instead of writing null
        /// into the new object.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.ShowNotificationsOptions ReadMembers(ref JSTapeReader reader)
        {
            var _v = new JalviVan.SpawnJS.JSObjects.ShowNotificationsOptions();
            {
                var _m0 = _r0.Read(ref reader);
                if (_m0 is not null) _v.Actions = _m0;
            }
            {
                var _m1 = _r1.Read(ref reader);
                if (_m1 is not null) _v.Badge = _m1;
            }
            {
                var _m2 = _r2.Read(ref reader);
                if (_m2 is not null) _v.Body = _m2;
            }
            {
                var _m3 = _r3.Read(ref reader);
                if (_m3 is not null) _v.Data = _m3;
            }
            {
                var _m4 = _r4.Read(ref reader);
                if (_m4 is not null) _v.Dir = _m4;
            }
            {
                var _m5 = _r5.Read(ref reader);
                if (_m5 is not null) _v.Icon = _m5;
            }
            {
                var _m6 = _r6.Read(ref reader);
                if (_m6 is not null) _v.Image = _m6;
            }
            {
                var _m7 = _r7.Read(ref reader);
                if (_m7 is not null) _v.Lang = _m7;
            }
            {
                // A read of false has a value and is assigned. Only a result without a value
                // leaves Renotify as constructed.
                var _m8 = _r8.Read(ref reader);
                if (_m8.HasValue) _v.Renotify = _m8;
            }
            {
                var _m9 = _r9.Read(ref reader);
                if (_m9.HasValue) _v.RequireInteraction = _m9;
            }
            {
                var _m10 = _r10.Read(ref reader);
                if (_m10.HasValue) _v.Silent = _m10;
            }
            {
                var _m11 = _r11.Read(ref reader);
                if (_m11 is not null) _v.Tag = _m11;
            }
            {
                var _m12 = _r12.Read(ref reader);
                // A read of 0 is assigned, because HasValue is true for it.
                if (_m12.HasValue) _v.Timestamp = _m12;
            }
            {
                var _m13 = _r13.Read(ref reader);
                if (_m13 is not null) _v.Vibrate = _m13;
            }
            return _v;
        }
    }

    /// <summary>
    /// Codec for an optional flag and an optional integer count, both held as nullable value types.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_FaceDetectorOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.FaceDetectorOptions>
    {
        private readonly JSPocoMember<bool?> _w0 = new();
        private readonly JSPocoMember<int?> _w1 = new();
        private readonly JSPocoMember<bool?> _r0 = new();
        private readonly JSPocoMember<int?> _r1 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_FaceDetectorOptions()
            : base(
                new[] { "fastMode", "maxDetectedFaces" },
                new[] { "fastMode", "maxDetectedFaces" }) { }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.FaceDetectorOptions value)
        {
            if (value.FastMode is bool _v0) _w0.Write(tape, _v0); else tape.WriteAbsent();
            // A MaxDetectedFaces of 0 is written as 0; only null becomes absent.
            if (value.MaxDetectedFaces is int _v1) _w1.Write(tape, _v1); else tape.WriteAbsent();
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema, _r1.Schema };
        }

        /// <summary>
        /// Each property is set only when its read has a value. A missing member leaves the
        /// constructed default in place.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.FaceDetectorOptions ReadMembers(ref JSTapeReader reader)
        {
            var _v = new JalviVan.SpawnJS.JSObjects.FaceDetectorOptions();
            {
                var _m0 = _r0.Read(ref reader);
                if (_m0.HasValue) _v.FastMode = _m0;
            }
            {
                var _m1 = _r1.Read(ref reader);
                if (_m1.HasValue) _v.MaxDetectedFaces = _m1;
            }
            return _v;
        }
    }

    /// <summary>
    /// Codec for a single optional 64-bit length held as a nullable long.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_SharedArrayBufferOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.SharedArrayBufferOptions>
    {
        private readonly JSPocoMember<long?> _w0 = new();
        private readonly JSPocoMember<long?> _r0 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_SharedArrayBufferOptions()
            : base(
                new[] { "maxByteLength" },
                new[] { "maxByteLength" }) { }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.SharedArrayBufferOptions value)
        {
            // A MaxByteLength of 0 is written; only a null property produces WriteAbsent.
            if (value.MaxByteLength is long _v0) _w0.Write(tape, _v0); else tape.WriteAbsent();
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema };
        }

        /// <summary>
        /// A missing maxByteLength leaves the property as the constructor left it.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.SharedArrayBufferOptions ReadMembers(ref JSTapeReader reader)
        {
            var _v = new JalviVan.SpawnJS.JSObjects.SharedArrayBufferOptions();
            {
                var _m0 = _r0.Read(ref reader);
                if (_m0.HasValue) _v.MaxByteLength = _m0;
            }
            return _v;
        }
    }

    /// <summary>
    /// Codec for four optional string members, written and read in the order type, credentials,
    /// name, sameSiteCookies.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_SharedWorkerOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.SharedWorkerOptions>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _w2 = new();
        private readonly JSPocoMember<string> _w3 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<string> _r2 = new();
        private readonly JSPocoMember<string> _r3 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_SharedWorkerOptions()
            : base(
                new[] { "type", "credentials", "name", "sameSiteCookies" },
                new[] { "type", "credentials", "name", "sameSiteCookies" }) { }

        /// <summary>
        /// Each null string takes its position as absent, so the remaining members stay aligned
        /// with their names.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.SharedWorkerOptions value)
        {
            if (value.Type is string _v0) _w0.Write(tape, _v0); else tape.WriteAbsent();
            if (value.Credentials is string _v1) _w1.Write(tape, _v1); else tape.WriteAbsent();
            if (value.Name is string _v2) _w2.Write(tape, _v2); else tape.WriteAbsent();
            if (value.SameSiteCookies is string _v3) _w3.Write(tape, _v3); else tape.WriteAbsent();
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        }

        /// <summary>
        /// Each block consumes exactly one position from the reader, whether or not it assigns the
        /// property.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.SharedWorkerOptions ReadMembers(ref JSTapeReader reader)
        {
            var _v = new JalviVan.SpawnJS.JSObjects.SharedWorkerOptions();
            {
                var _m0 = _r0.Read(ref reader);
                if (_m0 is not null) _v.Type = _m0;
            }
            {
                var _m1 = _r1.Read(ref reader);
                if (_m1 is not null) _v.Credentials = _m1;
            }
            {
                var _m2 = _r2.Read(ref reader);
                if (_m2 is not null) _v.Name = _m2;
            }
            {
                var _m3 = _r3.Read(ref reader);
                if (_m3 is not null) _v.SameSiteCookies = _m3;
            }
            return _v;
        }
    }

    /// <summary>
    /// Unlike the other codecs here, two members are non-nullable longs that are always written.
    /// The third member, a nested object, is written as an explicit null rather than absent when
    /// missing.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_StorageManagerEstimate : JSPocoCodec<JalviVan.SpawnJS.JSObjects.StorageManagerEstimate>
    {
        private readonly JSPocoMember<long> _w0 = new();
        private readonly JSPocoMember<long> _w1 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.StorageManagerEstimateUsageDetails> _w2 = new();
        private readonly JSPocoMember<long> _r0 = new();
        private readonly JSPocoMember<long> _r1 = new();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.StorageManagerEstimateUsageDetails> _r2 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_StorageManagerEstimate()
            : base(
                new[] { "quota", "usage", "usageDetails" },
                new[] { "quota", "usage", "usageDetails" }) { }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.StorageManagerEstimate value)
        {
            // Quota and Usage cannot be null, so they are written unconditionally, including a
            // value of 0; these positions never hold absent.
            _w0.Write(tape, value.Quota);
            _w1.Write(tape, value.Usage);
            // A null UsageDetails uses WriteNull instead of WriteAbsent, so the position carries
            // an explicit null rather than no value.
            if (value.UsageDetails is null) tape.WriteNull(); else _w2.Write(tape, value.UsageDetails);
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema, _r1.Schema, _r2.Schema };
        }

        /// <summary>
        /// Quota and Usage are assigned straight from the reader with no presence check, because
        /// their type has no null. UsageDetails is assigned only when the read returns an object.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.StorageManagerEstimate ReadMembers(ref JSTapeReader reader)
        {
            var _v = new JalviVan.SpawnJS.JSObjects.StorageManagerEstimate();
            {
                var _m0 = _r0.Read(ref reader);
                _v.Quota = _m0;
            }
            {
                var _m1 = _r1.Read(ref reader);
                _v.Usage = _m1;
            }
            {
                var _m2 = _r2.Read(ref reader);
                if (_m2 is not null) _v.UsageDetails = _m2;
            }
            return _v;
        }
    }

    /// <summary>
    /// The names are ordered ignoreBOM then fatal, the reverse of TextDecoderStreamOptions. Each
    /// codec's write and read order follows its own list, so the two are not interchangeable.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_TextDecoderOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.TextDecoderOptions>
    {
        private readonly JSPocoMember<bool?> _w0 = new();
        private readonly JSPocoMember<bool?> _w1 = new();
        private readonly JSPocoMember<bool?> _r0 = new();
        private readonly JSPocoMember<bool?> _r1 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_TextDecoderOptions()
            : base(
                new[] { "ignoreBOM", "fatal" },
                new[] { "ignoreBOM", "fatal" }) { }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.TextDecoderOptions value)
        {
            // A false IgnoreBOM is written as false; only null becomes absent.
            if (value.IgnoreBOM is bool _v0) _w0.Write(tape, _v0); else tape.WriteAbsent();
            if (value.Fatal is bool _v1) _w1.Write(tape, _v1); else tape.WriteAbsent();
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema, _r1.Schema };
        }

        /// <summary>
        /// Reads ignoreBOM first and fatal second, matching the name list and WriteMembers.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.TextDecoderOptions ReadMembers(ref JSTapeReader reader)
        {
            var _v = new JalviVan.SpawnJS.JSObjects.TextDecoderOptions();
            {
                var _m0 = _r0.Read(ref reader);
                if (_m0.HasValue) _v.IgnoreBOM = _m0;
            }
            {
                var _m1 = _r1.Read(ref reader);
                if (_m1.HasValue) _v.Fatal = _m1;
            }
            return _v;
        }
    }

    /// <summary>
    /// Codec for the same two nullable flags as TextDecoderOptions, but in the order fatal then
    /// ignoreBOM.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_TextDecoderStreamOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.TextDecoderStreamOptions>
    {
        private readonly JSPocoMember<bool?> _w0 = new();
        private readonly JSPocoMember<bool?> _w1 = new();
        private readonly JSPocoMember<bool?> _r0 = new();
        private readonly JSPocoMember<bool?> _r1 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_TextDecoderStreamOptions()
            : base(
                new[] { "fatal", "ignoreBOM" },
                new[] { "fatal", "ignoreBOM" }) { }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.TextDecoderStreamOptions value)
        {
            // Fatal goes first here, which keeps the writes aligned with this codec's own name
            // list.
            if (value.Fatal is bool _v0) _w0.Write(tape, _v0); else tape.WriteAbsent();
            if (value.IgnoreBOM is bool _v1) _w1.Write(tape, _v1); else tape.WriteAbsent();
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema, _r1.Schema };
        }

        /// <summary>
        /// A flag missing on read leaves that property as constructed.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.TextDecoderStreamOptions ReadMembers(ref JSTapeReader reader)
        {
            var _v = new JalviVan.SpawnJS.JSObjects.TextDecoderStreamOptions();
            {
                var _m0 = _r0.Read(ref reader);
                if (_m0.HasValue) _v.Fatal = _m0;
            }
            {
                var _m1 = _r1.Read(ref reader);
                if (_m1.HasValue) _v.IgnoreBOM = _m1;
            }
            return _v;
        }
    }

    /// <summary>
    /// Codec for two int counts that are always present. Neither member can be absent, and every
    /// read result is assigned.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_EncodeIntoProgress : JSPocoCodec<JalviVan.SpawnJS.JSObjects.EncodeIntoProgress>
    {
        private readonly JSPocoMember<int> _w0 = new();
        private readonly JSPocoMember<int> _w1 = new();
        private readonly JSPocoMember<int> _r0 = new();
        private readonly JSPocoMember<int> _r1 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_EncodeIntoProgress()
            : base(
                new[] { "read", "written" },
                new[] { "read", "written" }) { }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.EncodeIntoProgress value)
        {
            // Both ints are written unconditionally; a value of 0 is written like any other.
            _w0.Write(tape, value.Read);
            // The property Wrtitten is paired with the name "written" only by its position.
            _w1.Write(tape, value.Wrtitten);
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema, _r1.Schema };
        }

        /// <summary>
        /// There is no presence check, because int cannot be null; whatever each Read returns is
        /// stored directly.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.EncodeIntoProgress ReadMembers(ref JSTapeReader reader)
        {
            var _v = new JalviVan.SpawnJS.JSObjects.EncodeIntoProgress();
            {
                var _m0 = _r0.Read(ref reader);
                _v.Read = _m0;
            }
            {
                var _m1 = _r1.Read(ref reader);
                _v.Wrtitten = _m1;
            }
            return _v;
        }
    }
}
