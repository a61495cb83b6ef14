using System.Text.Json;
using JalviVan.SpawnJS.JSObjects;

#nullable enable

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_CacheMatchOptions : JSPocoCodec<CacheMatchOptions>
    {
        private readonly JSPocoMember<bool?> _w0 = new();
        private readonly JSPocoMember<bool?> _w1 = new();
        private readonly JSPocoMember<bool?> _w2 = new();
        private readonly JSPocoMember<string?> _w3 = new();
        private readonly JSPocoMember<bool?> _r0 = new();
        private readonly JSPocoMember<bool?> _r1 = new();
        private readonly JSPocoMember<bool?> _r2 = new();
        private readonly JSPocoMember<string?> _r3 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_CacheMatchOptions() : base(new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("IgnoreSearch"),
            JsonNamingPolicy.CamelCase.ConvertName("IgnoreMethod"),
            JsonNamingPolicy.CamelCase.ConvertName("IgnoreVary"),
            JsonNamingPolicy.CamelCase.ConvertName("CacheName")
        }, new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("IgnoreSearch"),
            JsonNamingPolicy.CamelCase.ConvertName("IgnoreMethod"),
            JsonNamingPolicy.CamelCase.ConvertName("IgnoreVary"),
            JsonNamingPolicy.CamelCase.ConvertName("CacheName")
        }) { }

        public override void WriteMembers(JSTape tape, CacheMatchOptions value)
        {
            var _tmp0 = value.IgnoreSearch;
            if (_tmp0 is null) tape.WriteAbsent();
            else _w0.Write(tape, _tmp0.Value);
            var _tmp1 = value.IgnoreMethod;
            if (_tmp1 is null) tape.WriteAbsent();
            else _w1.Write(tape, _tmp1.Value);
            var _tmp2 = value.IgnoreVary;
            if (_tmp2 is null) tape.WriteAbsent();
            else _w2.Write(tape, _tmp2.Value);
            var _tmp3 = value.CacheName;
            if (_tmp3 is null) tape.WriteAbsent();
            else _w3.Write(tape, _tmp3);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };

        public override CacheMatchOptions ReadMembers(ref JSTapeReader reader)
        {
            var _obj = new CacheMatchOptions();
            var _tmp0 = _r0.Read(ref reader);
            if (_tmp0 is not null) { _obj.IgnoreSearch = _tmp0; }
            var _tmp1 = _r1.Read(ref reader);
            if (_tmp1 is not null) { _obj.IgnoreMethod = _tmp1; }
            var _tmp2 = _r2.Read(ref reader);
            if (_tmp2 is not null) { _obj.IgnoreVary = _tmp2; }
            var _tmp3 = _r3.Read(ref reader);
            if (_tmp3 is not null) { _obj.CacheName = _tmp3; }
            return _obj;
        }
    }
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ImageDataSettings : JSPocoCodec<ImageDataSettings>
    {
        private readonly JSPocoMember<string?> _w0 = new();
        private readonly JSPocoMember<string?> _w1 = new();
        private readonly JSPocoMember<string?> _r0 = new();
        private readonly JSPocoMember<string?> _r1 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_ImageDataSettings() : base(new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("ColorSpace"),
            JsonNamingPolicy.CamelCase.ConvertName("PixelFormat")
        }, new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("ColorSpace"),
            JsonNamingPolicy.CamelCase.ConvertName("PixelFormat")
        }) { }

        public override void WriteMembers(JSTape tape, ImageDataSettings value)
        {
            var _tmp0 = value.ColorSpace;
            if (_tmp0 is null) tape.WriteAbsent();
            else _w0.Write(tape, _tmp0);
            var _tmp1 = value.PixelFormat;
            if (_tmp1 is null) tape.WriteAbsent();
            else _w1.Write(tape, _tmp1);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };

        public override ImageDataSettings ReadMembers(ref JSTapeReader reader)
        {
            var _obj = new ImageDataSettings();
            var _tmp0 = _r0.Read(ref reader);
            if (_tmp0 is not null) { _obj.ColorSpace = _tmp0; }
            var _tmp1 = _r1.Read(ref reader);
            if (_tmp1 is not null) { _obj.PixelFormat = _tmp1; }
            return _obj;
        }
    }
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_CanvasRenderingContext2DSettings : JSPocoCodec<CanvasRenderingContext2DSettings>
    {
        private readonly JSPocoMember<bool?> _w0 = new();
        private readonly JSPocoMember<bool?> _w1 = new();
        private readonly JSPocoMember<bool?> _w2 = new();
        private readonly JSPocoMember<string?> _w3 = new();
        private readonly JSPocoMember<bool?> _r0 = new();
        private readonly JSPocoMember<bool?> _r1 = new();
        private readonly JSPocoMember<bool?> _r2 = new();
        private readonly JSPocoMember<string?> _r3 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_CanvasRenderingContext2DSettings() : base(new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("Alpha"),
            JsonNamingPolicy.CamelCase.ConvertName("Desynchronized"),
            JsonNamingPolicy.CamelCase.ConvertName("WillReadFrequently"),
            JsonNamingPolicy.CamelCase.ConvertName("ColorSpace")
        }, new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("Alpha"),
            JsonNamingPolicy.CamelCase.ConvertName("Desynchronized"),
            JsonNamingPolicy.CamelCase.ConvertName("WillReadFrequently"),
            JsonNamingPolicy.CamelCase.ConvertName("ColorSpace")
        }) { }

        public override void WriteMembers(JSTape tape, CanvasRenderingContext2DSettings value)
        {
            var _tmp0 = value.Alpha;
            if (_tmp0 is null) tape.WriteAbsent();
            else _w0.Write(tape, _tmp0.Value);
            var _tmp1 = value.Desynchronized;
            if (_tmp1 is null) tape.WriteAbsent();
            else _w1.Write(tape, _tmp1.Value);
            var _tmp2 = value.WillReadFrequently;
            if (_tmp2 is null) tape.WriteAbsent();
            else _w2.Write(tape, _tmp2.Value);
            var _tmp3 = value.ColorSpace;
            if (_tmp3 is null) tape.WriteAbsent();
            else _w3.Write(tape, _tmp3);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };

        public override CanvasRenderingContext2DSettings ReadMembers(ref JSTapeReader reader)
        {
            var _obj = new CanvasRenderingContext2DSettings();
            var _tmp0 = _r0.Read(ref reader);
            if (_tmp0 is not null) { _obj.Alpha = _tmp0; }
            var _tmp1 = _r1.Read(ref reader);
            if (_tmp1 is not null) { _obj.Desynchronized = _tmp1; }
            var _tmp2 = _r2.Read(ref reader);
            if (_tmp2 is not null) { _obj.WillReadFrequently = _tmp2; }
            var _tmp3 = _r3.Read(ref reader);
            if (_tmp3 is not null) { _obj.ColorSpace = _tmp3; }
            return _obj;
        }
    }
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ClientsMatchAllOptions : JSPocoCodec<ClientsMatchAllOptions>
    {
        private readonly JSPocoMember<bool?> _w0 = new();
        private readonly JSPocoMember<string?> _w1 = new();
        private readonly JSPocoMember<bool?> _r0 = new();
        private readonly JSPocoMember<string?> _r1 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_ClientsMatchAllOptions() : base(new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("IncludeUncontrolled"),
            JsonNamingPolicy.CamelCase.ConvertName("Type")
        }, new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("IncludeUncontrolled"),
            JsonNamingPolicy.CamelCase.ConvertName("Type")
        }) { }

        public override void WriteMembers(JSTape tape, ClientsMatchAllOptions value)
        {
            var _tmp0 = value.IncludeUncontrolled;
            if (_tmp0 is null) tape.WriteAbsent();
            else _w0.Write(tape, _tmp0.Value);
            var _tmp1 = value.Type;
            if (_tmp1 is null) tape.WriteAbsent();
            else _w1.Write(tape, _tmp1);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };

        public override ClientsMatchAllOptions ReadMembers(ref JSTapeReader reader)
        {
            var _obj = new ClientsMatchAllOptions();
            var _tmp0 = _r0.Read(ref reader);
            if (_tmp0 is not null) { _obj.IncludeUncontrolled = _tmp0; }
            var _tmp1 = _r1.Read(ref reader);
            if (_tmp1 is not null) { _obj.Type = _tmp1; }
            return _obj;
        }
    }
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ClipboardItemOptions : JSPocoCodec<ClipboardItemOptions>
    {
        private readonly JSPocoMember<string?> _w0 = new();
        private readonly JSPocoMember<string?> _r0 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_ClipboardItemOptions() : base(new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("PresentationStyle")
        }, new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("PresentationStyle")
        }) { }

        public override void WriteMembers(JSTape tape, ClipboardItemOptions value)
        {
            var _tmp0 = value.PresentationStyle;
            if (_tmp0 is null) tape.WriteAbsent();
            else _w0.Write(tape, _tmp0);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema };

        public override ClipboardItemOptions ReadMembers(ref JSTapeReader reader)
        {
            var _obj = new ClipboardItemOptions();
            var _tmp0 = _r0.Read(ref reader);
            if (_tmp0 is not null) { _obj.PresentationStyle = _tmp0; }
            return _obj;
        }
    }
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_CookieSelectOptions : JSPocoCodec<CookieSelectOptions>
    {
        private readonly JSPocoMember<string?> _w0 = new();
        private readonly JSPocoMember<string?> _w1 = new();
        private readonly JSPocoMember<string?> _w2 = new();
        private readonly JSPocoMember<bool?> _w3 = new();
        private readonly JSPocoMember<string?> _r0 = new();
        private readonly JSPocoMember<string?> _r1 = new();
        private readonly JSPocoMember<string?> _r2 = new();
        private readonly JSPocoMember<bool?> _r3 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_CookieSelectOptions() : base(new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("Name"),
            JsonNamingPolicy.CamelCase.ConvertName("Domain"),
            JsonNamingPolicy.CamelCase.ConvertName("Path"),
            JsonNamingPolicy.CamelCase.ConvertName("Partitioned")
        }, new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("Name"),
            JsonNamingPolicy.CamelCase.ConvertName("Domain"),
            JsonNamingPolicy.CamelCase.ConvertName("Path"),
            JsonNamingPolicy.CamelCase.ConvertName("Partitioned")
        }) { }

        public override void WriteMembers(JSTape tape, CookieSelectOptions value)
        {
            var _tmp0 = value.Name;
            if (_tmp0 is null) tape.WriteNull();
            else _w0.Write(tape, _tmp0);
            var _tmp1 = value.Domain;
            if (_tmp1 is null) tape.WriteNull();
            else _w1.Write(tape, _tmp1);
            var _tmp2 = value.Path;
            if (_tmp2 is null) tape.WriteAbsent();
            else _w2.Write(tape, _tmp2);
            var _tmp3 = value.Partitioned;
            if (_tmp3 is null) tape.WriteNull();
            else _w3.Write(tape, _tmp3.Value);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };

        public override CookieSelectOptions ReadMembers(ref JSTapeReader reader)
        {
            var _obj = new CookieSelectOptions();
            var _tmp0 = _r0.Read(ref reader);
            if (_tmp0 is not null) { _obj.Name = _tmp0; }
            var _tmp1 = _r1.Read(ref reader);
            if (_tmp1 is not null) { _obj.Domain = _tmp1; }
            var _tmp2 = _r2.Read(ref reader);
            if (_tmp2 is not null) { _obj.Path = _tmp2; }
            var _tmp3 = _r3.Read(ref reader);
            if (_tmp3 is not null) { _obj.Partitioned = _tmp3; }
            return _obj;
        }
    }
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_Cookie : JSPocoCodec<Cookie>
    {
        private readonly JSPocoMember<string?> _w0 = new();
        private readonly JSPocoMember<EpochDateTime?> _w1 = new();
        private readonly JSPocoMember<string?> _w2 = new();
        private readonly JSPocoMember<bool?> _w3 = new();
        private readonly JSPocoMember<string?> _w4 = new();
        private readonly JSPocoMember<string?> _w5 = new();
        private readonly JSPocoMember<bool?> _w6 = new();
        private readonly JSPocoMember<string?> _w7 = new();
        private readonly JSPocoMember<string?> _r0 = new();
        private readonly JSPocoMember<EpochDateTime?> _r1 = new();
        private readonly JSPocoMember<string?> _r2 = new();
        private readonly JSPocoMember<bool?> _r3 = new();
        private readonly JSPocoMember<string?> _r4 = new();
        private readonly JSPocoMember<string?> _r5 = new();
        private readonly JSPocoMember<bool?> _r6 = new();
        private readonly JSPocoMember<string?> _r7 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_Cookie() : base(new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("Domain"),
            JsonNamingPolicy.CamelCase.ConvertName("Expires"),
            JsonNamingPolicy.CamelCase.ConvertName("Name"),
            JsonNamingPolicy.CamelCase.ConvertName("Partitioned"),
            JsonNamingPolicy.CamelCase.ConvertName("Path"),
            JsonNamingPolicy.CamelCase.ConvertName("SameSite"),
            JsonNamingPolicy.CamelCase.ConvertName("Secure"),
            JsonNamingPolicy.CamelCase.ConvertName("Value")
        }, new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("Domain"),
            JsonNamingPolicy.CamelCase.ConvertName("Expires"),
            JsonNamingPolicy.CamelCase.ConvertName("Name"),
            JsonNamingPolicy.CamelCase.ConvertName("Partitioned"),
            JsonNamingPolicy.CamelCase.ConvertName("Path"),
            JsonNamingPolicy.CamelCase.ConvertName("SameSite"),
            JsonNamingPolicy.CamelCase.ConvertName("Secure"),
            JsonNamingPolicy.CamelCase.ConvertName("Value")
        }) { }

        public override void WriteMembers(JSTape tape, Cookie value)
        {
            var _tmp0 = value.Domain;
            if (_tmp0 is null) tape.WriteAbsent();
            else _w0.Write(tape, _tmp0);
            var _tmp1 = value.Expires;
            if (_tmp1 is null) tape.WriteAbsent();
            else _w1.Write(tape, _tmp1);
            var _tmp2 = value.Name;
            if (_tmp2 is null) tape.WriteNull();
            else _w2.Write(tape, _tmp2);
            var _tmp3 = value.Partitioned;
            if (_tmp3 is null) tape.WriteAbsent();
            else _w3.Write(tape, _tmp3.Value);
            var _tmp4 = value.Path;
            if (_tmp4 is null) tape.WriteAbsent();
            else _w4.Write(tape, _tmp4);
            var _tmp5 = value.SameSite;
            if (_tmp5 is null) tape.WriteAbsent();
            else _w5.Write(tape, _tmp5);
            var _tmp6 = value.Secure;
            if (_tmp6 is null) tape.WriteAbsent();
            else _w6.Write(tape, _tmp6.Value);
            var _tmp7 = value.Value;
            if (_tmp7 is null) tape.WriteAbsent();
            else _w7.Write(tape, _tmp7);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema };

        public override Cookie ReadMembers(ref JSTapeReader reader)
        {
            var _obj = new Cookie();
            var _tmp0 = _r0.Read(ref reader);
            if (_tmp0 is not null) { _obj.Domain = _tmp0; }
            var _tmp1 = _r1.Read(ref reader);
            if (_tmp1 is not null) { _obj.Expires = _tmp1; }
            var _tmp2 = _r2.Read(ref reader);
            if (_tmp2 is not null) { _obj.Name = _tmp2; }
            var _tmp3 = _r3.Read(ref reader);
            if (_tmp3 is not null) { _obj.Partitioned = _tmp3; }
            var _tmp4 = _r4.Read(ref reader);
            if (_tmp4 is not null) { _obj.Path = _tmp4; }
            var _tmp5 = _r5.Read(ref reader);
            if (_tmp5 is not null) { _obj.SameSite = _tmp5; }
            var _tmp6 = _r6.Read(ref reader);
            if (_tmp6 is not null) { _obj.Secure = _tmp6; }
            var _tmp7 = _r7.Read(ref reader);
            if (_tmp7 is not null) { _obj.Value = _tmp7; }
            return _obj;
        }
    }
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_CountQueuingStrategyOptions : JSPocoCodec<CountQueuingStrategyOptions>
    {
        private readonly JSPocoMember<int> _w0 = new();
        private readonly JSPocoMember<int> _r0 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_CountQueuingStrategyOptions() : base(new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("HighWaterMark")
        }, new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("HighWaterMark")
        }) { }

        public override void WriteMembers(JSTape tape, CountQueuingStrategyOptions value)
        {
            var _tmp0 = value.HighWaterMark;
            _w0.Write(tape, _tmp0);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema };

        public override CountQueuingStrategyOptions ReadMembers(ref JSTapeReader reader)
        {
            var _obj = new CountQueuingStrategyOptions();
            int _tmp0 = _r0.Read(ref reader);
            _obj.HighWaterMark = _tmp0!;
            return _obj;
        }
    }
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_CredentialCreatePublicKeyOptions : JSPocoCodec<CredentialCreatePublicKeyOptions>
    {
        private readonly JSPocoMember<CredentialCreatePublicKey?> _w0 = new();
        private readonly JSPocoMember<AbortSignal?> _w1 = new();
        private readonly JSPocoMember<CredentialCreatePublicKey?> _r0 = new();
        private readonly JSPocoMember<AbortSignal?> _r1 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_CredentialCreatePublicKeyOptions() : base(new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("PublicKey"),
            JsonNamingPolicy.CamelCase.ConvertName("Signal")
        }, new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("PublicKey"),
            JsonNamingPolicy.CamelCase.ConvertName("Signal")
        }) { }

        public override void WriteMembers(JSTape tape, CredentialCreatePublicKeyOptions value)
        {
            var _tmp0 = value.PublicKey;
            if (_tmp0 is null) tape.WriteNull();
            else _w0.Write(tape, _tmp0);
            var _tmp1 = value.Signal;
            if (_tmp1 is null) tape.WriteAbsent();
            else _w1.Write(tape, _tmp1);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };

        public override CredentialCreatePublicKeyOptions ReadMembers(ref JSTapeReader reader)
        {
            var _obj = new CredentialCreatePublicKeyOptions();
            var _tmp0 = _r0.Read(ref reader);
            if (_tmp0 is not null) { _obj.PublicKey = _tmp0; }
            var _tmp1 = _r1.Read(ref reader);
            if (_tmp1 is not null) { _obj.Signal = _tmp1; }
            return _obj;
        }
    }
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_CredentialGetPublicKeyOptions : JSPocoCodec<CredentialGetPublicKeyOptions>
    {
        private readonly JSPocoMember<CredentialGetPublicKey?> _w0 = new();
        private readonly JSPocoMember<AbortSignal?> _w1 = new();
        private readonly JSPocoMember<string?> _w2 = new();
        private readonly JSPocoMember<CredentialGetPublicKey?> _r0 = new();
        private readonly JSPocoMember<AbortSignal?> _r1 = new();
        private readonly JSPocoMember<string?> _r2 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_CredentialGetPublicKeyOptions() : base(new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("PublicKey"),
            JsonNamingPolicy.CamelCase.ConvertName("Signal"),
            JsonNamingPolicy.CamelCase.ConvertName("Mediation")
        }, new[]
        {
            JsonNamingPolicy.CamelCase.ConvertName("PublicKey"),
            JsonNamingPolicy.CamelCase.ConvertName("Signal"),
            JsonNamingPolicy.CamelCase.ConvertName("Mediation")
        }) { }

        public override void WriteMembers(JSTape tape, CredentialGetPublicKeyOptions value)
        {
            var _tmp0 = value.PublicKey;
            if (_tmp0 is null) tape.WriteNull();
            else _w0.Write(tape, _tmp0);
            var _tmp1 = value.Signal;
            if (_tmp1 is null) tape.WriteAbsent();
            else _w1.Write(tape, _tmp1);
            var _tmp2 = value.Mediation;
            if (_tmp2 is null) tape.WriteAbsent();
            else _w2.Write(tape, _tmp2);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema };

        public override CredentialGetPublicKeyOptions ReadMembers(ref JSTapeReader reader)
        {
            var _obj = new CredentialGetPublicKeyOptions();
            var _tmp0 = _r0.Read(ref reader);
            if (_tmp0 is not null) { _obj.PublicKey = _tmp0; }
            var _tmp1 = _r1.Read(ref reader);
            if (_tmp1 is not null) { _obj.Signal = _tmp1; }
            var _tmp2 = _r2.Read(ref reader);
            if (_tmp2 is not null) { _obj.Mediation = _tmp2; }
            return _obj;
        }
    }
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_KeyGenParams : JSPocoCodec<KeyGenParams>
    {
        [System.Runtime.CompilerServices.UnsafeAccessor(System.Runtime.CompilerServices.UnsafeAccessorKind.Constructor)]
        private static extern KeyGenParams Construct();

        private readonly JSPocoMember<string?> _w0 = new();
        private readonly JSPocoMember<string?> _r0 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_KeyGenParams() : base(new[]
        {
            "name"
        }, new[]
        {
            "name"
        }) { }

        public override void WriteMembers(JSTape tape, KeyGenParams value)
        {
            var _tmp0 = value.Name;
            if (_tmp0 is null) tape.WriteNull();
            else _w0.Write(tape, _tmp0);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema };

        public override KeyGenParams ReadMembers(ref JSTapeReader reader)
        {
            var _obj = Construct();
            var _tmp0 = _r0.Read(ref reader);
            if (_tmp0 is not null) { _obj.Name = _tmp0; }
            return _obj;
        }
    }
}
