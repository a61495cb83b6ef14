using System.Text.Json;
using JalviVan.SpawnJS.JSObjects;


// ============================================================================================
// POCO CODECS (auto-generated) - DO NOT EDIT BELOW THIS POINT
// ============================================================================================
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    sealed class Codec_JalviVan_SpawnJS_JSObjects_DeviceMotionXYZ : JSPocoCodec<JalviVan.SpawnJS.JSObjects.DeviceMotionXYZ>
    {
        private readonly JSPocoMember<double> _w0 = new();
        private readonly JSPocoMember<double> _w1 = new();
        private readonly JSPocoMember<double> _w2 = new();
        private readonly JSPocoMember<double> _r0 = new();
        private readonly JSPocoMember<double> _r1 = new();
        private readonly JSPocoMember<double> _r2 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_DeviceMotionXYZ()
            : base(
                new[] { JsonNamingPolicy.CamelCase.ConvertName("X"), JsonNamingPolicy.CamelCase.ConvertName("Y"), JsonNamingPolicy.CamelCase.ConvertName("Z") },
                new[] { JsonNamingPolicy.CamelCase.ConvertName("X"), JsonNamingPolicy.CamelCase.ConvertName("Y"), JsonNamingPolicy.CamelCase.ConvertName("Z") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.DeviceMotionXYZ value)
        {
            double tmp0 = value.X;
            _w0.Write(tape, tmp0);
            double tmp1 = value.Y;
            _w1.Write(tape, tmp1);
            double tmp2 = value.Z;
            _w2.Write(tape, tmp2);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema };

        public override JalviVan.SpawnJS.JSObjects.DeviceMotionXYZ ReadMembers(ref JSTapeReader reader)
        {
            var obj = new JalviVan.SpawnJS.JSObjects.DeviceMotionXYZ();
            double tmp0 = _r0.Read(ref reader);
            obj.X = tmp0;
            double tmp1 = _r1.Read(ref reader);
            obj.Y = tmp1;
            double tmp2 = _r2.Read(ref reader);
            obj.Z = tmp2;
            return obj;
        }
    }

    sealed class Codec_JalviVan_SpawnJS_JSObjects_DeviceMotionAlphaBetaGamma : JSPocoCodec<JalviVan.SpawnJS.JSObjects.DeviceMotionAlphaBetaGamma>
    {
        private readonly JSPocoMember<double> _w0 = new();
        private readonly JSPocoMember<double> _w1 = new();
        private readonly JSPocoMember<double> _w2 = new();
        private readonly JSPocoMember<double> _r0 = new();
        private readonly JSPocoMember<double> _r1 = new();
        private readonly JSPocoMember<double> _r2 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_DeviceMotionAlphaBetaGamma()
            : base(
                new[] { JsonNamingPolicy.CamelCase.ConvertName("Alpha"), JsonNamingPolicy.CamelCase.ConvertName("Beta"), JsonNamingPolicy.CamelCase.ConvertName("Gamma") },
                new[] { JsonNamingPolicy.CamelCase.ConvertName("Alpha"), JsonNamingPolicy.CamelCase.ConvertName("Beta"), JsonNamingPolicy.CamelCase.ConvertName("Gamma") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.DeviceMotionAlphaBetaGamma value)
        {
            double tmp0 = value.Alpha;
            _w0.Write(tape, tmp0);
            double tmp1 = value.Beta;
            _w1.Write(tape, tmp1);
            double tmp2 = value.Gamma;
            _w2.Write(tape, tmp2);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema };

        public override JalviVan.SpawnJS.JSObjects.DeviceMotionAlphaBetaGamma ReadMembers(ref JSTapeReader reader)
        {
            var obj = new JalviVan.SpawnJS.JSObjects.DeviceMotionAlphaBetaGamma();
            double tmp0 = _r0.Read(ref reader);
            obj.Alpha = tmp0;
            double tmp1 = _r1.Read(ref reader);
            obj.Beta = tmp1;
            double tmp2 = _r2.Read(ref reader);
            obj.Gamma = tmp2;
            return obj;
        }
    }

    sealed class Codec_JalviVan_SpawnJS_JSObjects_CustomElementOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.CustomElementOptions>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _r0 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_CustomElementOptions()
            : base(
                new[] { JsonNamingPolicy.CamelCase.ConvertName("Extends") },
                new[] { JsonNamingPolicy.CamelCase.ConvertName("Extends") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.CustomElementOptions value)
        {
            string? tmp0 = value.Extends;
            if (tmp0 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, tmp0);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema };

        public override JalviVan.SpawnJS.JSObjects.CustomElementOptions ReadMembers(ref JSTapeReader reader)
        {
            var obj = new JalviVan.SpawnJS.JSObjects.CustomElementOptions();
            string? tmp0 = _r0.Read(ref reader);
            if (tmp0 is not null)
            {
                obj.Extends = tmp0;
            }
            return obj;
        }
    }

    sealed class Codec_JalviVan_SpawnJS_JSObjects_CustomEventOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.CustomEventOptions>
    {
        private readonly JSPocoMember<object?> _w0 = new();
        private readonly JSPocoMember<object?> _r0 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_CustomEventOptions()
            : base(
                new[] { JsonNamingPolicy.CamelCase.ConvertName("Detail") },
                new[] { JsonNamingPolicy.CamelCase.ConvertName("Detail") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.CustomEventOptions value)
        {
            object? tmp0 = value.Detail;
            if (tmp0 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, tmp0);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema };

        public override JalviVan.SpawnJS.JSObjects.CustomEventOptions ReadMembers(ref JSTapeReader reader)
        {
            var obj = new JalviVan.SpawnJS.JSObjects.CustomEventOptions();
            object? tmp0 = _r0.Read(ref reader);
            if (tmp0 is not null)
            {
                obj.Detail = tmp0;
            }
            return obj;
        }
    }

    sealed class Codec_JalviVan_SpawnJS_JSObjects_ElementCreationOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.ElementCreationOptions>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _r0 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_ElementCreationOptions()
            : base(
                new[] { JsonNamingPolicy.CamelCase.ConvertName("Is") },
                new[] { JsonNamingPolicy.CamelCase.ConvertName("Is") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.ElementCreationOptions value)
        {
            string? tmp0 = value.Is;
            if (tmp0 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, tmp0);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema };

        public override JalviVan.SpawnJS.JSObjects.ElementCreationOptions ReadMembers(ref JSTapeReader reader)
        {
            var obj = new JalviVan.SpawnJS.JSObjects.ElementCreationOptions();
            string? tmp0 = _r0.Read(ref reader);
            if (tmp0 is not null)
            {
                obj.Is = tmp0;
            }
            return obj;
        }
    }

    sealed class Codec_JalviVan_SpawnJS_JSObjects_PIPRequestWindowOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.PIPRequestWindowOptions>
    {
        private readonly JSPocoMember<int> _w0 = new();
        private readonly JSPocoMember<int> _w1 = new();
        private readonly JSPocoMember<int> _r0 = new();
        private readonly JSPocoMember<int> _r1 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_PIPRequestWindowOptions()
            : base(
                new[] { JsonNamingPolicy.CamelCase.ConvertName("Width"), JsonNamingPolicy.CamelCase.ConvertName("Height") },
                new[] { JsonNamingPolicy.CamelCase.ConvertName("Width"), JsonNamingPolicy.CamelCase.ConvertName("Height") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.PIPRequestWindowOptions value)
        {
            int tmp0 = value.Width;
            _w0.Write(tape, tmp0);
            int tmp1 = value.Height;
            _w1.Write(tape, tmp1);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };

        public override JalviVan.SpawnJS.JSObjects.PIPRequestWindowOptions ReadMembers(ref JSTapeReader reader)
        {
            var obj = new JalviVan.SpawnJS.JSObjects.PIPRequestWindowOptions();
            int tmp0 = _r0.Read(ref reader);
            obj.Width = tmp0;
            int tmp1 = _r1.Read(ref reader);
            obj.Height = tmp1;
            return obj;
        }
    }

    sealed class Codec_DocumentTimelineOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.DocumentTimelineOptions>
    {
        private readonly JSPocoMember<float?> _w0 = new();
        private readonly JSPocoMember<float?> _r0 = new();

        public Codec_DocumentTimelineOptions()
            : base(
                new[] { JsonNamingPolicy.CamelCase.ConvertName("OriginTime") },
                new[] { JsonNamingPolicy.CamelCase.ConvertName("OriginTime") })
        {
        }

        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.DocumentTimelineOptions value)
        {
            float? tmp0 = value.OriginTime;
            if (tmp0 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, tmp0);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema };

        public override global::JalviVan.SpawnJS.JSObjects.DocumentTimelineOptions ReadMembers(ref JSTapeReader reader)
        {
            var obj = new global::JalviVan.SpawnJS.JSObjects.DocumentTimelineOptions();
            float? tmp0 = _r0.Read(ref reader);
            if (tmp0 is not null)
            {
                obj.OriginTime = tmp0;
            }
            return obj;
        }
    }

    sealed class Codec_JalviVan_SpawnJS_JSObjects_DOMMatrixInit : JSPocoCodec<JalviVan.SpawnJS.JSObjects.DOMMatrixInit>
    {
        private readonly JSPocoMember<double> _w0 = new();
        private readonly JSPocoMember<double> _w1 = new();
        private readonly JSPocoMember<double> _w2 = new();
        private readonly JSPocoMember<double> _w3 = new();
        private readonly JSPocoMember<double> _w4 = new();
        private readonly JSPocoMember<double> _w5 = new();
        private readonly JSPocoMember<double> _w6 = new();
        private readonly JSPocoMember<double> _w7 = new();
        private readonly JSPocoMember<double> _w8 = new();
        private readonly JSPocoMember<double> _w9 = new();
        private readonly JSPocoMember<double> _w10 = new();
        private readonly JSPocoMember<double> _w11 = new();
        private readonly JSPocoMember<double> _w12 = new();
        private readonly JSPocoMember<double> _w13 = new();
        private readonly JSPocoMember<double> _w14 = new();
        private readonly JSPocoMember<double> _w15 = new();
        private readonly JSPocoMember<bool> _w16 = new();
        private readonly JSPocoMember<double> _r0 = new();
        private readonly JSPocoMember<double> _r1 = new();
        private readonly JSPocoMember<double> _r2 = new();
        private readonly JSPocoMember<double> _r3 = new();
        private readonly JSPocoMember<double> _r4 = new();
        private readonly JSPocoMember<double> _r5 = new();
        private readonly JSPocoMember<double> _r6 = new();
        private readonly JSPocoMember<double> _r7 = new();
        private readonly JSPocoMember<double> _r8 = new();
        private readonly JSPocoMember<double> _r9 = new();
        private readonly JSPocoMember<double> _r10 = new();
        private readonly JSPocoMember<double> _r11 = new();
        private readonly JSPocoMember<double> _r12 = new();
        private readonly JSPocoMember<double> _r13 = new();
        private readonly JSPocoMember<double> _r14 = new();
        private readonly JSPocoMember<double> _r15 = new();
        private readonly JSPocoMember<bool> _r16 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_DOMMatrixInit()
            : base(
                new[] { JsonNamingPolicy.CamelCase.ConvertName("M11"), JsonNamingPolicy.CamelCase.ConvertName("M12"), JsonNamingPolicy.CamelCase.ConvertName("M13"), JsonNamingPolicy.CamelCase.ConvertName("M14"), JsonNamingPolicy.CamelCase.ConvertName("M21"), JsonNamingPolicy.CamelCase.ConvertName("M22"), JsonNamingPolicy.CamelCase.ConvertName("M23"), JsonNamingPolicy.CamelCase.ConvertName("M24"), JsonNamingPolicy.CamelCase.ConvertName("M31"), JsonNamingPolicy.CamelCase.ConvertName("M32"), JsonNamingPolicy.CamelCase.ConvertName("M33"), JsonNamingPolicy.CamelCase.ConvertName("M34"), JsonNamingPolicy.CamelCase.ConvertName("M41"), JsonNamingPolicy.CamelCase.ConvertName("M42"), JsonNamingPolicy.CamelCase.ConvertName("M43"), JsonNamingPolicy.CamelCase.ConvertName("M44"), JsonNamingPolicy.CamelCase.ConvertName("Is2D") },
                new[] { JsonNamingPolicy.CamelCase.ConvertName("M11"), JsonNamingPolicy.CamelCase.ConvertName("M12"), JsonNamingPolicy.CamelCase.ConvertName("M13"), JsonNamingPolicy.CamelCase.ConvertName("M14"), JsonNamingPolicy.CamelCase.ConvertName("M21"), JsonNamingPolicy.CamelCase.ConvertName("M22"), JsonNamingPolicy.CamelCase.ConvertName("M23"), JsonNamingPolicy.CamelCase.ConvertName("M24"), JsonNamingPolicy.CamelCase.ConvertName("M31"), JsonNamingPolicy.CamelCase.ConvertName("M32"), JsonNamingPolicy.CamelCase.ConvertName("M33"), JsonNamingPolicy.CamelCase.ConvertName("M34"), JsonNamingPolicy.CamelCase.ConvertName("M41"), JsonNamingPolicy.CamelCase.ConvertName("M42"), JsonNamingPolicy.CamelCase.ConvertName("M43"), JsonNamingPolicy.CamelCase.ConvertName("M44"), JsonNamingPolicy.CamelCase.ConvertName("Is2D") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.DOMMatrixInit value)
        {
            double tmp0 = value.M11;
            _w0.Write(tape, tmp0);
            double tmp1 = value.M12;
            _w1.Write(tape, tmp1);
            double tmp2 = value.M13;
            _w2.Write(tape, tmp2);
            double tmp3 = value.M14;
            _w3.Write(tape, tmp3);
            double tmp4 = value.M21;
            _w4.Write(tape, tmp4);
            double tmp5 = value.M22;
            _w5.Write(tape, tmp5);
            double tmp6 = value.M23;
            _w6.Write(tape, tmp6);
            double tmp7 = value.M24;
            _w7.Write(tape, tmp7);
            double tmp8 = value.M31;
            _w8.Write(tape, tmp8);
            double tmp9 = value.M32;
            _w9.Write(tape, tmp9);
            double tmp10 = value.M33;
            _w10.Write(tape, tmp10);
            double tmp11 = value.M34;
            _w11.Write(tape, tmp11);
            double tmp12 = value.M41;
            _w12.Write(tape, tmp12);
            double tmp13 = value.M42;
            _w13.Write(tape, tmp13);
            double tmp14 = value.M43;
            _w14.Write(tape, tmp14);
            double tmp15 = value.M44;
            _w15.Write(tape, tmp15);
            bool tmp16 = value.Is2D;
            _w16.Write(tape, tmp16);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema, _r8.Schema, _r9.Schema, _r10.Schema, _r11.Schema, _r12.Schema, _r13.Schema, _r14.Schema, _r15.Schema, _r16.Schema };

        public override JalviVan.SpawnJS.JSObjects.DOMMatrixInit ReadMembers(ref JSTapeReader reader)
        {
            var obj = new JalviVan.SpawnJS.JSObjects.DOMMatrixInit();
            double tmp0 = _r0.Read(ref reader);
            obj.M11 = tmp0;
            double tmp1 = _r1.Read(ref reader);
            obj.M12 = tmp1;
            double tmp2 = _r2.Read(ref reader);
            obj.M13 = tmp2;
            double tmp3 = _r3.Read(ref reader);
            obj.M14 = tmp3;
            double tmp4 = _r4.Read(ref reader);
            obj.M21 = tmp4;
            double tmp5 = _r5.Read(ref reader);
            obj.M22 = tmp5;
            double tmp6 = _r6.Read(ref reader);
            obj.M23 = tmp6;
            double tmp7 = _r7.Read(ref reader);
            obj.M24 = tmp7;
            double tmp8 = _r8.Read(ref reader);
            obj.M31 = tmp8;
            double tmp9 = _r9.Read(ref reader);
            obj.M32 = tmp9;
            double tmp10 = _r10.Read(ref reader);
            obj.M33 = tmp10;
            double tmp11 = _r11.Read(ref reader);
            obj.M34 = tmp11;
            double tmp12 = _r12.Read(ref reader);
            obj.M41 = tmp12;
            double tmp13 = _r13.Read(ref reader);
            obj.M42 = tmp13;
            double tmp14 = _r14.Read(ref reader);
            obj.M43 = tmp14;
            double tmp15 = _r15.Read(ref reader);
            obj.M44 = tmp15;
            bool tmp16 = _r16.Read(ref reader);
            obj.Is2D = tmp16;
            return obj;
        }
    }

    sealed class Codec_JalviVan_SpawnJS_JSObjects_DOMPointInit : JSPocoCodec<JalviVan.SpawnJS.JSObjects.DOMPointInit>
    {
        private readonly JSPocoMember<double> _w0 = new();
        private readonly JSPocoMember<double> _w1 = new();
        private readonly JSPocoMember<double> _w2 = new();
        private readonly JSPocoMember<double> _w3 = new();
        private readonly JSPocoMember<double> _r0 = new();
        private readonly JSPocoMember<double> _r1 = new();
        private readonly JSPocoMember<double> _r2 = new();
        private readonly JSPocoMember<double> _r3 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_DOMPointInit()
            : base(
                new[] { JsonNamingPolicy.CamelCase.ConvertName("X"), JsonNamingPolicy.CamelCase.ConvertName("Y"), JsonNamingPolicy.CamelCase.ConvertName("Z"), JsonNamingPolicy.CamelCase.ConvertName("W") },
                new[] { JsonNamingPolicy.CamelCase.ConvertName("X"), JsonNamingPolicy.CamelCase.ConvertName("Y"), JsonNamingPolicy.CamelCase.ConvertName("Z"), JsonNamingPolicy.CamelCase.ConvertName("W") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.DOMPointInit value)
        {
            double tmp0 = value.X;
            _w0.Write(tape, tmp0);
            double tmp1 = value.Y;
            _w1.Write(tape, tmp1);
            double tmp2 = value.Z;
            _w2.Write(tape, tmp2);
            double tmp3 = value.W;
            _w3.Write(tape, tmp3);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };

        public override JalviVan.SpawnJS.JSObjects.DOMPointInit ReadMembers(ref JSTapeReader reader)
        {
            var obj = new JalviVan.SpawnJS.JSObjects.DOMPointInit();
            double tmp0 = _r0.Read(ref reader);
            obj.X = tmp0;
            double tmp1 = _r1.Read(ref reader);
            obj.Y = tmp1;
            double tmp2 = _r2.Read(ref reader);
            obj.Z = tmp2;
            double tmp3 = _r3.Read(ref reader);
            obj.W = tmp3;
            return obj;
        }
    }

    sealed class Codec_JalviVan_SpawnJS_JSObjects_CheckVisibilityOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.CheckVisibilityOptions>
    {
        private readonly JSPocoMember<bool?> _w0 = new();
        private readonly JSPocoMember<bool?> _w1 = new();
        private readonly JSPocoMember<bool?> _w2 = new();
        private readonly JSPocoMember<bool?> _r0 = new();
        private readonly JSPocoMember<bool?> _r1 = new();
        private readonly JSPocoMember<bool?> _r2 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_CheckVisibilityOptions()
            : base(
                new[] { JsonNamingPolicy.CamelCase.ConvertName("ContentVisibilityAuto"), JsonNamingPolicy.CamelCase.ConvertName("OpacityProperty"), JsonNamingPolicy.CamelCase.ConvertName("VisibilityProperty") },
                new[] { JsonNamingPolicy.CamelCase.ConvertName("ContentVisibilityAuto"), JsonNamingPolicy.CamelCase.ConvertName("OpacityProperty"), JsonNamingPolicy.CamelCase.ConvertName("VisibilityProperty") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.CheckVisibilityOptions value)
        {
            bool? tmp0 = value.ContentVisibilityAuto;
            if (tmp0 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, tmp0);
            }
            bool? tmp1 = value.OpacityProperty;
            if (tmp1 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w1.Write(tape, tmp1);
            }
            bool? tmp2 = value.VisibilityProperty;
            if (tmp2 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w2.Write(tape, tmp2);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema };

        public override JalviVan.SpawnJS.JSObjects.CheckVisibilityOptions ReadMembers(ref JSTapeReader reader)
        {
            var obj = new JalviVan.SpawnJS.JSObjects.CheckVisibilityOptions();
            bool? tmp0 = _r0.Read(ref reader);
            if (tmp0 is not null)
            {
                obj.ContentVisibilityAuto = tmp0;
            }
            bool? tmp1 = _r1.Read(ref reader);
            if (tmp1 is not null)
            {
                obj.OpacityProperty = tmp1;
            }
            bool? tmp2 = _r2.Read(ref reader);
            if (tmp2 is not null)
            {
                obj.VisibilityProperty = tmp2;
            }
            return obj;
        }
    }

    sealed class Codec_JalviVan_SpawnJS_JSObjects_RequestFullscreenOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.RequestFullscreenOptions>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _r0 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_RequestFullscreenOptions()
            : base(
                new[] { JsonNamingPolicy.CamelCase.ConvertName("NavigationUI") },
                new[] { JsonNamingPolicy.CamelCase.ConvertName("NavigationUI") })
        {
        }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.RequestFullscreenOptions value)
        {
            string? tmp0 = value.NavigationUI;
            if (tmp0 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, tmp0);
            }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema };

        public override JalviVan.SpawnJS.JSObjects.RequestFullscreenOptions ReadMembers(ref JSTapeReader reader)
        {
            var obj = new JalviVan.SpawnJS.JSObjects.RequestFullscreenOptions();
            string? tmp0 = _r0.Read(ref reader);
            if (tmp0 is not null)
            {
                obj.NavigationUI = tmp0;
            }
            return obj;
        }
    }
}
