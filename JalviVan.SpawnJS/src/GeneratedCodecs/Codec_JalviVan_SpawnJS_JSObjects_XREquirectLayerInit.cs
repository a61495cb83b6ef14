// SpawnJS — Codec_JalviVan_SpawnJS_JSObjects_XREquirectLayerInit
#nullable enable
#pragma warning disable CS8618

using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;
using JalviVan.SpawnJS.GeneratedCodecs;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    using System.Text.Json.Serialization;

    /// <summary>
    /// Encodes and decodes XREquirectLayerInit as fourteen members matched by position. They mix
    /// float?, string, XRRigidTransform, XRSpace, int, uint?, bool? and int? slots, and each _wi
    /// shares its type with _ri. Names are camelCased from the property names, for example
    /// "CentralHorizontalAngle" becomes "centralHorizontalAngle". Entry i of the name arrays
    /// matches slot i and the i-th write and read, so the arrays, the slots and both methods must
    /// keep one order.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_XREquirectLayerInit : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.XREquirectLayerInit>
    {
        // value slots in original-schema order
        private readonly JSPocoMember<float?> _w0 = new();
        private readonly JSPocoMember<float?> _w1 = new();
        private readonly JSPocoMember<float?> _w2 = new();
        private readonly JSPocoMember<float?> _w3 = new();
        private readonly JSPocoMember<string> _w4 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRRigidTransform> _w5 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRSpace> _w6 = new();
        private readonly JSPocoMember<int> _w7 = new();
        private readonly JSPocoMember<int> _w8 = new();
        private readonly JSPocoMember<uint?> _w9 = new();
        private readonly JSPocoMember<uint?> _w10 = new();
        private readonly JSPocoMember<bool?> _w11 = new();
        private readonly JSPocoMember<string> _w12 = new();
        private readonly JSPocoMember<int?> _w13 = new();

        // schema readers in original-schema order
        private readonly JSPocoMember<float?> _r0 = new();
        private readonly JSPocoMember<float?> _r1 = new();
        private readonly JSPocoMember<float?> _r2 = new();
        private readonly JSPocoMember<float?> _r3 = new();
        private readonly JSPocoMember<string> _r4 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRRigidTransform> _r5 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRSpace> _r6 = new();
        private readonly JSPocoMember<int> _r7 = new();
        private readonly JSPocoMember<int> _r8 = new();
        private readonly JSPocoMember<uint?> _r9 = new();
        private readonly JSPocoMember<uint?> _r10 = new();
        private readonly JSPocoMember<bool?> _r11 = new();
        private readonly JSPocoMember<string> _r12 = new();
        private readonly JSPocoMember<int?> _r13 = new();

        /// <summary>
        /// Fourteen names, identical in both arrays. Index 6 is "space" and indexes 7 and 8 are
        /// "viewPixelWidth" and "viewPixelHeight", which are the members handled differently below.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_XREquirectLayerInit() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("CentralHorizontalAngle"), JsonNamingPolicy.CamelCase.ConvertName("LowerVerticalAngle"), JsonNamingPolicy.CamelCase.ConvertName("AspectRatio"), JsonNamingPolicy.CamelCase.ConvertName("Radius"), JsonNamingPolicy.CamelCase.ConvertName("TextureType"), JsonNamingPolicy.CamelCase.ConvertName("Transform"), JsonNamingPolicy.CamelCase.ConvertName("Space"), JsonNamingPolicy.CamelCase.ConvertName("ViewPixelWidth"), JsonNamingPolicy.CamelCase.ConvertName("ViewPixelHeight"), JsonNamingPolicy.CamelCase.ConvertName("ColorFormat"), JsonNamingPolicy.CamelCase.ConvertName("DepthFormat"), JsonNamingPolicy.CamelCase.ConvertName("IsStatic"), JsonNamingPolicy.CamelCase.ConvertName("Layout"), JsonNamingPolicy.CamelCase.ConvertName("MipLevels") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("CentralHorizontalAngle"), JsonNamingPolicy.CamelCase.ConvertName("LowerVerticalAngle"), JsonNamingPolicy.CamelCase.ConvertName("AspectRatio"), JsonNamingPolicy.CamelCase.ConvertName("Radius"), JsonNamingPolicy.CamelCase.ConvertName("TextureType"), JsonNamingPolicy.CamelCase.ConvertName("Transform"), JsonNamingPolicy.CamelCase.ConvertName("Space"), JsonNamingPolicy.CamelCase.ConvertName("ViewPixelWidth"), JsonNamingPolicy.CamelCase.ConvertName("ViewPixelHeight"), JsonNamingPolicy.CamelCase.ConvertName("ColorFormat"), JsonNamingPolicy.CamelCase.ConvertName("DepthFormat"), JsonNamingPolicy.CamelCase.ConvertName("IsStatic"), JsonNamingPolicy.CamelCase.ConvertName("Layout"), JsonNamingPolicy.CamelCase.ConvertName("MipLevels") })
        {
        }

        /// <summary>
        /// Writes fourteen entries in name order, choosing one of three forms for each. Nullable
        /// and reference members write WriteAbsent when empty, except Space, which writes
        /// WriteNull. The two plain int members are always written.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.XREquirectLayerInit value)
        {
            var __v0 = value.CentralHorizontalAngle;
            if (!__v0.HasValue) tape.WriteAbsent(); else _w0.Write(tape, __v0);
            var __v1 = value.LowerVerticalAngle;
            if (!__v1.HasValue) tape.WriteAbsent(); else _w1.Write(tape, __v1);
            var __v2 = value.AspectRatio;
            if (!__v2.HasValue) tape.WriteAbsent(); else _w2.Write(tape, __v2);
            var __v3 = value.Radius;
            if (!__v3.HasValue) tape.WriteAbsent(); else _w3.Write(tape, __v3);
            var __v4 = value.TextureType;
            if (__v4 is null) tape.WriteAbsent(); else _w4.Write(tape, __v4);
            var __v5 = value.Transform;
            // A null Transform is absent, like the strings and nullable numbers, not null.
            if (__v5 is null) tape.WriteAbsent(); else _w5.Write(tape, __v5);
            var __v6 = value.Space;
            // Space is the only member in this codec whose null is written with WriteNull instead
            // of WriteAbsent, so a missing Space goes on the tape as an explicit null.
            if (__v6 is null) tape.WriteNull(); else _w6.Write(tape, __v6);
            var __v7 = value.ViewPixelWidth;
            // ViewPixelWidth and ViewPixelHeight are non-nullable ints with no absence check. A
            // width of 0 is written as the value 0, never as absent.
            _w7.Write(tape, __v7);
            var __v8 = value.ViewPixelHeight;
            _w8.Write(tape, __v8);
            var __v9 = value.ColorFormat;
            // ColorFormat and DepthFormat are uint?, so without a value they are absent. With a
            // value they go through the uint? slot unchanged.
            if (!__v9.HasValue) tape.WriteAbsent(); else _w9.Write(tape, __v9);
            var __v10 = value.DepthFormat;
            if (!__v10.HasValue) tape.WriteAbsent(); else _w10.Write(tape, __v10);
            var __v11 = value.IsStatic;
            // IsStatic is bool?: false is written as a value, and only a missing value becomes
            // absent.
            if (!__v11.HasValue) tape.WriteAbsent(); else _w11.Write(tape, __v11);
            var __v12 = value.Layout;
            if (__v12 is null) tape.WriteAbsent(); else _w12.Write(tape, __v12);
            var __v13 = value.MipLevels;
            if (!__v13.HasValue) tape.WriteAbsent(); else _w13.Write(tape, __v13);
        }

        /// <summary>
        /// Fourteen reader schemas, in the same order as the names and the writes.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema, _r8.Schema, _r9.Schema, _r10.Schema, _r11.Schema, _r12.Schema, _r13.Schema };

        /// <summary>
        /// Reads all fourteen members in write order into a freshly constructed
        /// XREquirectLayerInit.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.XREquirectLayerInit ReadMembers(ref JSTapeReader reader)
        {
            // Members read as null or with no value keep the constructor's defaults, including
            // Space when its read yields null. ViewPixelWidth and ViewPixelHeight are assigned
            // whatever their int reads return, so a read of 0 replaces any default.
            var value = new global::JalviVan.SpawnJS.JSObjects.XREquirectLayerInit();
            { var __v = _r0.Read(ref reader); if (__v.HasValue) value.CentralHorizontalAngle = __v.Value; }
            { var __v = _r1.Read(ref reader); if (__v.HasValue) value.LowerVerticalAngle = __v.Value; }
            { var __v = _r2.Read(ref reader); if (__v.HasValue) value.AspectRatio = __v.Value; }
            { var __v = _r3.Read(ref reader); if (__v.HasValue) value.Radius = __v.Value; }
            { var __v = _r4.Read(ref reader); if (__v is not null) value.TextureType = __v; }
            { var __v = _r5.Read(ref reader); if (__v is not null) value.Transform = __v; }
            { var __v = _r6.Read(ref reader); if (__v is not null) value.Space = __v; }
            { var __v = _r7.Read(ref reader); value.ViewPixelWidth = __v; }
            { var __v = _r8.Read(ref reader); value.ViewPixelHeight = __v; }
            { var __v = _r9.Read(ref reader); if (__v.HasValue) value.ColorFormat = __v.Value; }
            { var __v = _r10.Read(ref reader); if (__v.HasValue) value.DepthFormat = __v.Value; }
            { var __v = _r11.Read(ref reader); if (__v.HasValue) value.IsStatic = __v.Value; }
            { var __v = _r12.Read(ref reader); if (__v is not null) value.Layout = __v; }
            { var __v = _r13.Read(ref reader); if (__v.HasValue) value.MipLevels = __v.Value; }
            return value;
        }
    }
}
