using System.Text.Json;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUBlendComponent : JSPocoCodec<GPUBlendComponent>
    {
        private readonly JSPocoMember<EnumString<GPUBlendOperation>> _w0 = new();
        private readonly JSPocoMember<EnumString<GPUBlendFactor>> _w1 = new();
        private readonly JSPocoMember<EnumString<GPUBlendFactor>> _w2 = new();
        private readonly JSPocoMember<EnumString<GPUBlendOperation>> _r0 = new();
        private readonly JSPocoMember<EnumString<GPUBlendFactor>> _r1 = new();
        private readonly JSPocoMember<EnumString<GPUBlendFactor>> _r2 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_GPUBlendComponent()
            : base(
                new string[] {
                    JsonNamingPolicy.CamelCase.ConvertName("Operation"),
                    JsonNamingPolicy.CamelCase.ConvertName("SrcFactor"),
                    JsonNamingPolicy.CamelCase.ConvertName("DstFactor"),
                },
                new string[] {
                    JsonNamingPolicy.CamelCase.ConvertName("Operation"),
                    JsonNamingPolicy.CamelCase.ConvertName("SrcFactor"),
                    JsonNamingPolicy.CamelCase.ConvertName("DstFactor"),
                })
        { }

        public override void WriteMembers(JSTape tape, GPUBlendComponent value)
        {
            var __v0 = value.Operation;
            if (__v0 is null) tape.WriteAbsent(); else _w0.Write(tape, __v0);
            var __v1 = value.SrcFactor;
            if (__v1 is null) tape.WriteAbsent(); else _w1.Write(tape, __v1);
            var __v2 = value.DstFactor;
            if (__v2 is null) tape.WriteAbsent(); else _w2.Write(tape, __v2);
        }

        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[]
        {
            _r0.Schema,
            _r1.Schema,
            _r2.Schema,
        };

        public override GPUBlendComponent ReadMembers(ref JSTapeReader reader)
        {
            var __p = new GPUBlendComponent();
            { var __m = _r0.Read(ref reader); if (__m is not null) __p.Operation = __m; }
            { var __m = _r1.Read(ref reader); if (__m is not null) __p.SrcFactor = __m; }
            { var __m = _r2.Read(ref reader); if (__m is not null) __p.DstFactor = __m; }
            return __p;
        }
    }
}
