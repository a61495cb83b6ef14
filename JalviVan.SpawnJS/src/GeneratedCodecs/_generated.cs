#pragma warning disable CS1591
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>
    /// Maps AttachShadowRootOptions through four slots: Mode, Clonable, DelegateFocus and
    /// SlotAssignment. Every one of them is optional on both the write side and the read side.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AttachShadowRootOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.AttachShadowRootOptions>
    {
        /// <summary>
        /// The _w0.._w3 writers follow the slot order Mode, Clonable, DelegateFocus,
        /// SlotAssignment. The _r0.._r3 fields mirror them for reading, and their Schema values
        /// form the reader schema list, so both sets must stay in the same order as the name lists.
        /// </summary>
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();
        private readonly JSPocoMember<bool?> _w1 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _w2 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<string> _w3 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();
        private readonly JSPocoMember<bool?> _r1 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _r2 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<string> _r3 = new JSPocoMember<string>();

        /// <summary>
        /// CamelCase.ConvertName lowers the leading capital, so "DelegateFocus" becomes
        /// "delegateFocus" and "SlotAssignment" becomes "slotAssignment". The same list is passed
        /// twice, so a member written into slot 2 is read back from slot 2.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_AttachShadowRootOptions()
            : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Mode"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Clonable"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("DelegateFocus"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("SlotAssignment") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Mode"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Clonable"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("DelegateFocus"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("SlotAssignment") })
        {
        }

        /// <summary>
        /// Writes exactly one entry per slot in name order, either a value or an absent marker.
        /// Skipping a slot would shift every later member into the wrong name.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.AttachShadowRootOptions value)
        {
            var s0 = value.Mode;
            // A null Mode still takes up slot 0 as an absent marker, so Clonable lands in slot 1
            // rather than slot 0.
            if (s0 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, s0);
            }

            var s1 = value.Clonable;
            // For a nullable bool, HasValue false means the option was never set, so it is
            // recorded as absent rather than as false.
            if (!s1.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w1.Write(tape, s1);
            }

            var s2 = value.DelegateFocus;
            if (!s2.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w2.Write(tape, s2);
            }

            // SlotAssignment is a string, so a null reference, not HasValue, marks it unset. An
            // empty string is not null and is written as a value.
            var s3 = value.SlotAssignment;
            if (s3 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w3.Write(tape, s3);
            }
        }

        /// <summary>
        /// The schemas must appear in the same order as the names and as ReadMembers consumes them,
        /// or each read would be checked against another member's schema.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };

        /// <summary>
        /// Builds a fresh object, then reads the four slots in order from the reader passed by ref,
        /// so each Read moves it on for the next. A null result skips the assignment and leaves the
        /// constructor's value.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.AttachShadowRootOptions ReadMembers(ref JSTapeReader reader)
        {
            var v = new JalviVan.SpawnJS.JSObjects.AttachShadowRootOptions();
            var m0 = _r0.Read(ref reader);
            if (m0 != null)
            {
                v.Mode = m0;
            }
            // Only a present Clonable is copied over. When HasValue is false, the property keeps
            // whatever the constructor set rather than being forced to null.
            var m1 = _r1.Read(ref reader);
            if (m1.HasValue)
            {
                v.Clonable = m1;
            }
            var m2 = _r2.Read(ref reader);
            if (m2.HasValue)
            {
                v.DelegateFocus = m2;
            }
            var m3 = _r3.Read(ref reader);
            if (m3 != null)
            {
                v.SlotAssignment = m3;
            }
            return v;
        }
    }

    /// <summary>
    /// Maps AddEventListenerOptions through Capture, Once, Passive and Signal. Capture is a plain
    /// bool, so it is the one member here without an absent case.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AddEventListenerOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.AddEventListenerOptions>
    {
        private readonly JSPocoMember<bool> _w0 = new JSPocoMember<bool>();
        private readonly JSPocoMember<bool?> _w1 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _w2 = new JSPocoMember<bool?>();
        /// <summary>
        /// Signal is an AbortSignal object handled by a JSPocoMember of that type, so how it
        /// crosses the tape depends on that member, not on this codec.
        /// </summary>
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.AbortSignal> _w3 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.AbortSignal>();
        private readonly JSPocoMember<bool> _r0 = new JSPocoMember<bool>();
        private readonly JSPocoMember<bool?> _r1 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _r2 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.AbortSignal> _r3 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.AbortSignal>();

        /// <summary>
        /// The camel-case names come out as "capture", "once", "passive" and "signal", in that slot
        /// order.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_AddEventListenerOptions()
            : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Capture"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Once"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Passive"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Signal") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Capture"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Once"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Passive"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Signal") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.AddEventListenerOptions value)
        {
            // Capture cannot be null, so it is always written, and false is sent as a real value
            // rather than as absent.
            var s0 = value.Capture;
            _w0.Write(tape, s0);
            var s1 = value.Once;
            // Once and Passive below follow the nullable pattern: unset means an absent marker,
            // and set means the true or false value.
            if (!s1.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w1.Write(tape, s1);
            }

            var s2 = value.Passive;
            if (!s2.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w2.Write(tape, s2);
            }

            var s3 = value.Signal;
            // A null Signal is written as absent, which still fills slot 3 even though it is the
            // last slot.
            if (s3 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w3.Write(tape, s3);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };

        public override JalviVan.SpawnJS.JSObjects.AddEventListenerOptions ReadMembers(ref JSTapeReader reader)
        {
            var v = new JalviVan.SpawnJS.JSObjects.AddEventListenerOptions();
            // Capture is assigned without a check because a bool read cannot be null. Whatever the
            // reader yields for slot 0 replaces the constructor's value.
            var m0 = _r0.Read(ref reader);
            v.Capture = m0;
            var m1 = _r1.Read(ref reader);
            if (m1.HasValue)
            {
                v.Once = m1;
            }
            var m2 = _r2.Read(ref reader);
            if (m2.HasValue)
            {
                v.Passive = m2;
            }
            // The Signal read is applied only when non-null, so a missing signal leaves the
            // property as constructed.
            var m3 = _r3.Read(ref reader);
            if (m3 != null)
            {
                v.Signal = m3;
            }
            return v;
        }
    }

    /// <summary>
    /// ImageBitmapRenderingContextSettings has no mapped members, so both name lists and the schema
    /// list are empty.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ImageBitmapRenderingContextSettings : JSPocoCodec<JalviVan.SpawnJS.JSObjects.ImageBitmapRenderingContextSettings>
    {

        public Codec_JalviVan_SpawnJS_JSObjects_ImageBitmapRenderingContextSettings()
            : base(new string[] { }, new string[] { })
        {
        }

        /// <summary>
        /// Writes nothing, because there are zero slots to fill.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.ImageBitmapRenderingContextSettings value)
        {
        }

        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { };

        /// <summary>
        /// Consumes nothing from the reader and returns a default instance, so a round trip keeps
        /// none of the object's state.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.ImageBitmapRenderingContextSettings ReadMembers(ref JSTapeReader reader)
        {
            return new JalviVan.SpawnJS.JSObjects.ImageBitmapRenderingContextSettings();
        }
    }

    /// <summary>
    /// Maps WebGLContextAttributes through ten slots. PowerPreference in slot 5 is the only string,
    /// and the other nine are nullable bools.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_WebGLContextAttributes : JSPocoCodec<JalviVan.SpawnJS.JSObjects.WebGLContextAttributes>
    {
        private readonly JSPocoMember<bool?> _w0 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _w1 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _w2 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _w3 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _w4 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<string> _w5 = new JSPocoMember<string>();
        private readonly JSPocoMember<bool?> _w6 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _w7 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _w8 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _w9 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _r0 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _r1 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _r2 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _r3 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _r4 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<string> _r5 = new JSPocoMember<string>();
        private readonly JSPocoMember<bool?> _r6 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _r7 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _r8 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _r9 = new JSPocoMember<bool?>();

        /// <summary>
        /// The names are given as literals instead of going through ConvertName. They must stay in
        /// the same order as the ten writes below: alpha, desynchronized, antialias, depth,
        /// failIfMajorPerformanceCaveat, powerPreference, premultipliedAlpha,
        /// preserveDrawingBuffer, stencil, xrCompatible.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_WebGLContextAttributes()
            : base(new[] { "alpha", "desynchronized", "antialias", "depth", "failIfMajorPerformanceCaveat", "powerPreference", "premultipliedAlpha", "preserveDrawingBuffer", "stencil", "xrCompatible" }, new[] { "alpha", "desynchronized", "antialias", "depth", "failIfMajorPerformanceCaveat", "powerPreference", "premultipliedAlpha", "preserveDrawingBuffer", "stencil", "xrCompatible" })
        {
        }

        /// <summary>
        /// Each of the ten properties is checked on its own. An unset flag sends an absent marker
        /// in its slot, so a context with only Alpha set still writes ten entries.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.WebGLContextAttributes value)
        {
            var s0 = value.Alpha;
            if (!s0.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, s0);
            }

            var s1 = value.Desynchronized;
            if (!s1.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w1.Write(tape, s1);
            }

            var s2 = value.Antialias;
            if (!s2.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w2.Write(tape, s2);
            }

            var s3 = value.Depth;
            if (!s3.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w3.Write(tape, s3);
            }

            var s4 = value.FailIfMajorPerformanceCaveat;
            if (!s4.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w4.Write(tape, s4);
            }

            // PowerPreference is the string slot, so null rather than HasValue decides whether it
            // is written as absent.
            var s5 = value.PowerPreference;
            if (s5 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w5.Write(tape, s5);
            }

            var s6 = value.PremultipliedAlpha;
            if (!s6.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w6.Write(tape, s6);
            }

            var s7 = value.PreserveDrawingBuffer;
            if (!s7.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w7.Write(tape, s7);
            }

            var s8 = value.Stencil;
            if (!s8.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w8.Write(tape, s8);
            }

            // XrCompatible fills slot 9, the last of the ten names, so adding a member means
            // adding a name, a writer, a reader, a schema and a read in matching positions.
            var s9 = value.XrCompatible;
            if (!s9.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w9.Write(tape, s9);
            }
        }

        /// <summary>
        /// Lists all ten reader schemas in slot order. The string schema from _r5 sits at index 5,
        /// matching "powerPreference".
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema, _r8.Schema, _r9.Schema };

        /// <summary>
        /// Reads the ten slots in the order they were written, assigning only the present values.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.WebGLContextAttributes ReadMembers(ref JSTapeReader reader)
        {
            var v = new JalviVan.SpawnJS.JSObjects.WebGLContextAttributes();
            var m0 = _r0.Read(ref reader);
            if (m0.HasValue)
            {
                v.Alpha = m0;
            }
            var m1 = _r1.Read(ref reader);
            if (m1.HasValue)
            {
                v.Desynchronized = m1;
            }
            var m2 = _r2.Read(ref reader);
            if (m2.HasValue)
            {
                v.Antialias = m2;
            }
            var m3 = _r3.Read(ref reader);
            if (m3.HasValue)
            {
                v.Depth = m3;
            }
            var m4 = _r4.Read(ref reader);
            if (m4.HasValue)
            {
                v.FailIfMajorPerformanceCaveat = m4;
            }
            // The string read for PowerPreference is checked for null rather than HasValue,
            // matching how slot 5 was written.
            var m5 = _r5.Read(ref reader);
            if (m5 != null)
            {
                v.PowerPreference = m5;
            }
            var m6 = _r6.Read(ref reader);
            if (m6.HasValue)
            {
                v.PremultipliedAlpha = m6;
            }
            var m7 = _r7.Read(ref reader);
            if (m7.HasValue)
            {
                v.PreserveDrawingBuffer = m7;
            }
            var m8 = _r8.Read(ref reader);
            if (m8.HasValue)
            {
                v.Stencil = m8;
            }
            var m9 = _r9.Read(ref reader);
            if (m9.HasValue)
            {
                v.XrCompatible = m9;
            }
            return v;
        }
    }

    /// <summary>
    /// Maps FocusOptions through two nullable bools, PreventScroll then FocusVisible, both optional
    /// in each direction.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_FocusOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.FocusOptions>
    {
        private readonly JSPocoMember<bool?> _w0 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _w1 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _r0 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _r1 = new JSPocoMember<bool?>();

        /// <summary>
        /// ConvertName gives "preventScroll" and "focusVisible" for slots 0 and 1.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_FocusOptions()
            : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("PreventScroll"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("FocusVisible") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("PreventScroll"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("FocusVisible") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.FocusOptions value)
        {
            var s0 = value.PreventScroll;
            if (!s0.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, s0);
            }

            var s1 = value.FocusVisible;
            if (!s1.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w1.Write(tape, s1);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };

        /// <summary>
        /// A missing flag leaves the property unset. For example, a tape with only focusVisible
        /// present yields PreventScroll as constructed and FocusVisible with the read value.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.FocusOptions ReadMembers(ref JSTapeReader reader)
        {
            var v = new JalviVan.SpawnJS.JSObjects.FocusOptions();
            var m0 = _r0.Read(ref reader);
            if (m0.HasValue)
            {
                v.PreventScroll = m0;
            }
            var m1 = _r1.Read(ref reader);
            if (m1.HasValue)
            {
                v.FocusVisible = m1;
            }
            return v;
        }
    }

    /// <summary>
    /// Maps ConvertToBlobOptions through a string Type and a nullable float Quality, both optional.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ConvertToBlobOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.ConvertToBlobOptions>
    {
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();
        private readonly JSPocoMember<float?> _w1 = new JSPocoMember<float?>();
        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();
        private readonly JSPocoMember<float?> _r1 = new JSPocoMember<float?>();

        public Codec_JalviVan_SpawnJS_JSObjects_ConvertToBlobOptions()
            : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Type"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Quality") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Type"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Quality") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.ConvertToBlobOptions value)
        {
            var s0 = value.Type;
            if (s0 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, s0);
            }

            // Quality is a float?, so HasValue false writes absent. A value of 0 is still sent as
            // a number, because only a missing value counts as unset.
            var s1 = value.Quality;
            if (!s1.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w1.Write(tape, s1);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };

        /// <summary>
        /// Type is applied when non-null and Quality when it has a value, so a partly filled tape
        /// gives a partly set object.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.ConvertToBlobOptions ReadMembers(ref JSTapeReader reader)
        {
            var v = new JalviVan.SpawnJS.JSObjects.ConvertToBlobOptions();
            var m0 = _r0.Read(ref reader);
            if (m0 != null)
            {
                v.Type = m0;
            }
            var m1 = _r1.Read(ref reader);
            if (m1.HasValue)
            {
                v.Quality = m1;
            }
            return v;
        }
    }

    /// <summary>
    /// Maps MediaError through an int Code and a string Message. Unlike the option classes, neither
    /// slot is ever written as absent.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MediaError : JSPocoCodec<JalviVan.SpawnJS.JSObjects.MediaError>
    {
        private readonly JSPocoMember<int> _w0 = new JSPocoMember<int>();
        private readonly JSPocoMember<string> _w1 = new JSPocoMember<string>();
        private readonly JSPocoMember<int> _r0 = new JSPocoMember<int>();
        private readonly JSPocoMember<string> _r1 = new JSPocoMember<string>();

        /// <summary>
        /// The camel-case names are "code" and "message".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_MediaError()
            : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Code"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Message") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Code"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Message") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.MediaError value)
        {
            // Code is an int, so it is always written, including 0.
            var s0 = value.Code;
            _w0.Write(tape, s0);
            var s1 = value.Message;
            // A null Message is written as an explicit null rather than an absent marker, so the
            // slot always carries the member, even when it has no text.
            if (s1 == null)
            {
                tape.WriteNull();
            }
            else
            {
                _w1.Write(tape, s1);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };

        public override JalviVan.SpawnJS.JSObjects.MediaError ReadMembers(ref JSTapeReader reader)
        {
            var v = new JalviVan.SpawnJS.JSObjects.MediaError();
            // Code is read straight into the property, with no presence check, because an int read
            // cannot be null.
            var m0 = _r0.Read(ref reader);
            v.Code = m0;
            // On reading, a null Message leaves the property as constructed. An explicit null on
            // the tape therefore has the same effect as a missing one.
            var m1 = _r1.Read(ref reader);
            if (m1 != null)
            {
                v.Message = m1;
            }
            return v;
        }
    }

    /// <summary>
    /// Maps GetRootNodeOptions through a single optional bool, Composed, held in slot 0.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GetRootNodeOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GetRootNodeOptions>
    {
        private readonly JSPocoMember<bool?> _w0 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _r0 = new JSPocoMember<bool?>();

        /// <summary>
        /// The literal "composed" is the same name ConvertName would produce for "Composed".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GetRootNodeOptions()
            : base(new[] { "composed" }, new[] { "composed" })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GetRootNodeOptions value)
        {
            // An unset Composed is written as absent rather than false.
            var s0 = value.Composed;
            if (!s0.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, s0);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema };

        public override JalviVan.SpawnJS.JSObjects.GetRootNodeOptions ReadMembers(ref JSTapeReader reader)
        {
            var v = new JalviVan.SpawnJS.JSObjects.GetRootNodeOptions();
            var m0 = _r0.Read(ref reader);
            if (m0.HasValue)
            {
                v.Composed = m0;
            }
            return v;
        }
    }

    /// <summary>
    /// Maps ErrorOptions through one optional slot holding an Error object, Cause.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ErrorOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.ErrorOptions>
    {
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.Error> _w0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.Error>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.Error> _r0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.Error>();

        public Codec_JalviVan_SpawnJS_JSObjects_ErrorOptions()
            : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Cause") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Cause") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.ErrorOptions value)
        {
            // A null Cause is written as absent. A non-null Cause is handed to the JSPocoMember
            // for Error, which decides how the object itself is encoded.
            var s0 = value.Cause;
            if (s0 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, s0);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema };

        /// <summary>
        /// The Cause read is applied only when non-null, so the constructor's value survives a
        /// missing slot.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.ErrorOptions ReadMembers(ref JSTapeReader reader)
        {
            var v = new JalviVan.SpawnJS.JSObjects.ErrorOptions();
            var m0 = _r0.Read(ref reader);
            if (m0 != null)
            {
                v.Cause = m0;
            }
            return v;
        }
    }

    /// <summary>
    /// Maps ColorSelectionResult through a single string slot, SRGBHex, which is written as null
    /// rather than absent when unset.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ColorSelectionResult : JSPocoCodec<JalviVan.SpawnJS.JSObjects.ColorSelectionResult>
    {
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();

        /// <summary>
        /// A literal is used because CamelCase.ConvertName would lower the whole leading capital
        /// run and give "srgbHex", not "sRGBHex".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_ColorSelectionResult()
            : base(new[] { "sRGBHex" }, new[] { "sRGBHex" })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.ColorSelectionResult value)
        {
            // A null SRGBHex is written with WriteNull, so the slot is present with a null value
            // instead of being marked absent.
            var s0 = value.SRGBHex;
            if (s0 == null)
            {
                tape.WriteNull();
            }
            else
            {
                _w0.Write(tape, s0);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema };

        /// <summary>
        /// Reading skips the assignment on null, so a null on the tape leaves SRGBHex as
        /// constructed.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.ColorSelectionResult ReadMembers(ref JSTapeReader reader)
        {
            var v = new JalviVan.SpawnJS.JSObjects.ColorSelectionResult();
            var m0 = _r0.Read(ref reader);
            if (m0 != null)
            {
                v.SRGBHex = m0;
            }
            return v;
        }
    }

    /// <summary>
    /// Maps EyeDropperOptions through a single optional AbortSignal slot named "signal".
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_EyeDropperOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.EyeDropperOptions>
    {
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.AbortSignal> _w0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.AbortSignal>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.AbortSignal> _r0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.AbortSignal>();

        public Codec_JalviVan_SpawnJS_JSObjects_EyeDropperOptions()
            : base(new[] { "signal" }, new[] { "signal" })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.EyeDropperOptions value)
        {
            // A null Signal is written as absent. Otherwise the AbortSignal member writes the
            // object.
            var s0 = value.Signal;
            if (s0 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, s0);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema };

        public override JalviVan.SpawnJS.JSObjects.EyeDropperOptions ReadMembers(ref JSTapeReader reader)
        {
            var v = new JalviVan.SpawnJS.JSObjects.EyeDropperOptions();
            var m0 = _r0.Read(ref reader);
            if (m0 != null)
            {
                v.Signal = m0;
            }
            return v;
        }
    }

    /// <summary>
    /// Maps FileOptions through Type, LastModified and Endings. The two strings and the nullable
    /// long are all optional.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_FileOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.FileOptions>
    {
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();
        private readonly JSPocoMember<long?> _w1 = new JSPocoMember<long?>();
        private readonly JSPocoMember<string> _w2 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();
        private readonly JSPocoMember<long?> _r1 = new JSPocoMember<long?>();
        private readonly JSPocoMember<string> _r2 = new JSPocoMember<string>();

        /// <summary>
        /// ConvertName gives "type", "lastModified" and "endings" for slots 0, 1 and 2.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_FileOptions()
            : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Type"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("LastModified"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Endings") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Type"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("LastModified"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Endings") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.FileOptions value)
        {
            var s0 = value.Type;
            if (s0 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, s0);
            }

            // LastModified is a long?, so only a missing value is absent. A value of 0 is written
            // as a number.
            var s1 = value.LastModified;
            if (!s1.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w1.Write(tape, s1);
            }

            var s2 = value.Endings;
            if (s2 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w2.Write(tape, s2);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema };

        /// <summary>
        /// Reads Type, LastModified and Endings in slot order, applying each only when present, so
        /// an all-absent tape returns an object as its constructor left it.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.FileOptions ReadMembers(ref JSTapeReader reader)
        {
            var v = new JalviVan.SpawnJS.JSObjects.FileOptions();
            var m0 = _r0.Read(ref reader);
            if (m0 != null)
            {
                v.Type = m0;
            }
            var m1 = _r1.Read(ref reader);
            if (m1.HasValue)
            {
                v.LastModified = m1;
            }
            var m2 = _r2.Read(ref reader);
            if (m2 != null)
            {
                v.Endings = m2;
            }
            return v;
        }
    }
}
#pragma warning restore CS1591
