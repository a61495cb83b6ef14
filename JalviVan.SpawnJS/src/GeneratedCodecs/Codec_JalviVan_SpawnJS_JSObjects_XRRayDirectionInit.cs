/*
 * Moves the four double components of XRRayDirectionInit (X, Y, Z and W) to and from a JSTape in
 * that order. Unlike the other codecs, its members are plain doubles. Every slot therefore carries
 * a number, and nothing is written as null or absent.
 */
#pragma warning disable
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>Codec for <see cref="global::JalviVan.SpawnJS.JSObjects.XRRayDirectionInit"/>.</summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_XRRayDirectionInit : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.XRRayDirectionInit>
    {
        private readonly JSPocoMember<double> _w0 = new();
        private readonly JSPocoMember<double> _w1 = new();
        private readonly JSPocoMember<double> _w2 = new();
        private readonly JSPocoMember<double> _w3 = new();
        private readonly JSPocoMember<double> _r0 = new();
        private readonly JSPocoMember<double> _r1 = new();
        private readonly JSPocoMember<double> _r2 = new();
        private readonly JSPocoMember<double> _r3 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_XRRayDirectionInit() : base(
            new[] { JsonNamingPolicy.CamelCase.ConvertName("X"), JsonNamingPolicy.CamelCase.ConvertName("Y"), JsonNamingPolicy.CamelCase.ConvertName("Z"), JsonNamingPolicy.CamelCase.ConvertName("W") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("X"), JsonNamingPolicy.CamelCase.ConvertName("Y"), JsonNamingPolicy.CamelCase.ConvertName("Z"), JsonNamingPolicy.CamelCase.ConvertName("W") })
        { }

        public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, global::JalviVan.SpawnJS.JSObjects.XRRayDirectionInit value)
        {
            // The properties are non-nullable, so no null check is needed. A component of 0 is
            // written as 0, like any other number.
            _w0.Write(tape, value.X);
            _w1.Write(tape, value.Y);
            _w2.Write(tape, value.Z);
            _w3.Write(tape, value.W);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };

        public override global::JalviVan.SpawnJS.JSObjects.XRRayDirectionInit ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            var v = new global::JalviVan.SpawnJS.JSObjects.XRRayDirectionInit();
            // Each Read result is assigned directly with no null test. Every property is therefore
            // overwritten in X, Y, Z, W order, whatever the instance's starting values were.
            v.X = _r0.Read(ref reader);
            v.Y = _r1.Read(ref reader);
            v.Z = _r2.Read(ref reader);
            v.W = _r3.Read(ref reader);
            return v;
        }
    }
}
