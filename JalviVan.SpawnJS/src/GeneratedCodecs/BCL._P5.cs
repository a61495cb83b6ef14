/*
 * Converts a set of GPU descriptor objects to and from a tape, with one sealed JSPocoCodec
 * subclass per type. Each codec pairs a writer member and a reader member with every property, and
 * gives its base two identical arrays of property names. Some arrays are literal camelCase strings
 * and others are PascalCase names passed through JsonNamingPolicy.CamelCase. WriteMembers visits
 * the properties in one fixed order and makes exactly one tape call per property: WriteNull,
 * WriteAbsent, or the property's writer. ReadMembers builds a new instance, reads the same slots
 * in the same order, and assigns only non-null results. ReadMemberSchemas lists the reader schemas
 * in that same order, so name index, writer, reader and schema slot must stay aligned.
 */
using System;
using System.Buffers;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.JavaScript;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    // Codec for JalviVan.SpawnJS.JSObjects.GPUDeviceDescriptor.
    // Property order here is the wire order.
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUDeviceDescriptor : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GPUDeviceDescriptor>
    {
        // Per-property encoders, one per declared property.
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUQueue> _w0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUQueue>();
        /// <summary>
        /// Writer for Label; it sits at index 1, matching "label" in the constructor's name arrays
        /// and the second call in WriteMembers.
        /// </summary>
        private readonly JSPocoMember<string> _w1 = new JSPocoMember<string>();
        private readonly JSPocoMember<System.Collections.Generic.List<string>> _w2 = new JSPocoMember<System.Collections.Generic.List<string>>();
        /// <summary>
        /// RequiredLimits is typed as object, so this writer receives whatever runtime value the
        /// descriptor holds, boxed as object.
        /// </summary>
        private readonly JSPocoMember<object> _w3 = new JSPocoMember<object>();

        // Per-property decoders, with their wire schemas, mirroring the
        // writer pairing above.
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUQueue> _r0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUQueue>();
        /// <summary>
        /// Each reader mirrors the writer of the same index; renumbering one without the other
        /// would decode a slot with the wrong member type.
        /// </summary>
        private readonly JSPocoMember<string> _r1 = new JSPocoMember<string>();
        private readonly JSPocoMember<System.Collections.Generic.List<string>> _r2 = new JSPocoMember<System.Collections.Generic.List<string>>();
        private readonly JSPocoMember<object> _r3 = new JSPocoMember<object>();

        /// <summary>
        /// Both arrays hold the same four literal names, and index i names the property handled by
        /// _wi and _ri. Adding or moving a property means editing both arrays, both field lists and
        /// all three member methods together.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUDeviceDescriptor() : base(new[] { "defaultQueue", "label", "requiredFeatures", "requiredLimits" }, new[] { "defaultQueue", "label", "requiredFeatures", "requiredLimits" })
        {
        }

        /// <summary>
        /// Every property here is optional, so a null one becomes an absent entry instead of a
        /// null. Because each property still makes one tape call, the four sequential reads in
        /// ReadMembers stay in step with what was written.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GPUDeviceDescriptor value)
        {
            var v0 = value.DefaultQueue;
            // Example: with only Label set, the tape receives absent, the label, absent, absent,
            // in that order.
            if (v0 == null) { tape.WriteAbsent(); } else { _w0.Write(tape, v0); }
            var v1 = value.Label;
            if (v1 == null) { tape.WriteAbsent(); } else { _w1.Write(tape, v1); }
            var v2 = value.RequiredFeatures;
            // An empty RequiredFeatures list is not null, so it goes to _w2 and is written rather
            // than treated as absent.
            if (v2 == null) { tape.WriteAbsent(); } else { _w2.Write(tape, v2); }
            var v3 = value.RequiredLimits;
            if (v3 == null) { tape.WriteAbsent(); } else { _w3.Write(tape, v3); }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            // The schemas must come in the same order as the name arrays and the reads below; slot
            // 2 is the schema of the List<string> reader.
            return new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        }

        public override JalviVan.SpawnJS.JSObjects.GPUDeviceDescriptor ReadMembers(ref JSTapeReader reader)
        {
            // Starting from a new instance means that a null read leaves the property at whatever
            // value the parameterless constructor gives it.
            var value = new JalviVan.SpawnJS.JSObjects.GPUDeviceDescriptor();
            { var v0 = _r0.Read(ref reader); if (v0 != null) { value.DefaultQueue = v0; } }
            { var v1 = _r1.Read(ref reader); if (v1 != null) { value.Label = v1; } }
            { var v2 = _r2.Read(ref reader); if (v2 != null) { value.RequiredFeatures = v2; } }
            { var v3 = _r3.Read(ref reader); if (v3 != null) { value.RequiredLimits = v3; } }
            // Each call returns a fresh object, so nothing decoded here is shared with earlier
            // reads.
            return value;
        }
    }

    // Codec for JalviVan.SpawnJS.JSObjects.GPUCanvasConfiguration.
    // Property order here is the wire order.
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUCanvasConfiguration : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GPUCanvasConfiguration>
    {
        // Per-property encoders, one per declared property.
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUDevice> _w0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUDevice>();
        private readonly JSPocoMember<string> _w1 = new JSPocoMember<string>();
        /// <summary>
        /// Usage is a nullable uint, so unset and zero can be told apart: only an unset Usage takes
        /// the absent branch.
        /// </summary>
        private readonly JSPocoMember<uint?> _w2 = new JSPocoMember<uint?>();
        /// <summary>
        /// ViewFormats is an array here, whereas RequiredFeatures above is a List&lt;string&gt;;
        /// each writer and reader pair is typed to match its property exactly.
        /// </summary>
        private readonly JSPocoMember<string[]> _w3 = new JSPocoMember<string[]>();
        private readonly JSPocoMember<string> _w4 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _w5 = new JSPocoMember<string>();

        // Per-property decoders, with their wire schemas, mirroring the
        // writer pairing above.
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUDevice> _r0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUDevice>();
        private readonly JSPocoMember<string> _r1 = new JSPocoMember<string>();
        private readonly JSPocoMember<uint?> _r2 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<string[]> _r3 = new JSPocoMember<string[]>();
        private readonly JSPocoMember<string> _r4 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r5 = new JSPocoMember<string>();

        /// <summary>
        /// CamelCase.ConvertName lowers the leading capital, so "ViewFormats" becomes "viewFormats"
        /// and "AlphaMode" becomes "alphaMode". The conversion runs twelve times each time this
        /// codec is constructed, six per array.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUCanvasConfiguration() : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Device"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Format"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Usage"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("ViewFormats"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("ColorSpace"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("AlphaMode") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Device"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Format"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Usage"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("ViewFormats"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("ColorSpace"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("AlphaMode") })
        {
        }

        /// <summary>
        /// Device and Format send an explicit null when unset, while the other four send an absent
        /// entry. On the tape, a missing device is therefore recorded as null and not as an omitted
        /// property.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GPUCanvasConfiguration value)
        {
            var v0 = value.Device;
            if (v0 == null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
            var v1 = value.Format;
            if (v1 == null) { tape.WriteNull(); } else { _w1.Write(tape, v1); }
            var v2 = value.Usage;
            // For the nullable uint, the null test checks HasValue. A usage of 16 goes to _w2,
            // while a usage of 0 is still written because it is a value and not null.
            if (v2 == null) { tape.WriteAbsent(); } else { _w2.Write(tape, v2); }
            var v3 = value.ViewFormats;
            // An empty ViewFormats array is non-null and is written as an array with no elements,
            // not as absent.
            if (v3 == null) { tape.WriteAbsent(); } else { _w3.Write(tape, v3); }
            var v4 = value.ColorSpace;
            if (v4 == null) { tape.WriteAbsent(); } else { _w4.Write(tape, v4); }
            var v5 = value.AlphaMode;
            if (v5 == null) { tape.WriteAbsent(); } else { _w5.Write(tape, v5); }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            // There are six schemas in the same order as the six names and six reads; slot 2 is
            // the uint? reader.
            return new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema };
        }

        public override JalviVan.SpawnJS.JSObjects.GPUCanvasConfiguration ReadMembers(ref JSTapeReader reader)
        {
            // The reads skip a null result for every property alike, so the explicit nulls written
            // for Device and Format leave those properties as constructed, exactly as absence
            // would.
            var value = new JalviVan.SpawnJS.JSObjects.GPUCanvasConfiguration();
            { var v0 = _r0.Read(ref reader); if (v0 != null) { value.Device = v0; } }
            { var v1 = _r1.Read(ref reader); if (v1 != null) { value.Format = v1; } }
            { var v2 = _r2.Read(ref reader); if (v2 != null) { value.Usage = v2; } }
            { var v3 = _r3.Read(ref reader); if (v3 != null) { value.ViewFormats = v3; } }
            { var v4 = _r4.Read(ref reader); if (v4 != null) { value.ColorSpace = v4; } }
            { var v5 = _r5.Read(ref reader); if (v5 != null) { value.AlphaMode = v5; } }
            // The returned configuration carries only the values the reads produced as non-null.
            return value;
        }
    }

    // Codec for JalviVan.SpawnJS.JSObjects.GPURenderPassDescriptor.
    // Property order here is the wire order.
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPURenderPassDescriptor : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GPURenderPassDescriptor>
    {
        // Per-property encoders, one per declared property.
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPURenderPassColorAttachment[]> _w0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPURenderPassColorAttachment[]>();
        /// <summary>
        /// DepthStencilAttachment, QuerySet and TimestampWrites are nested object types, each with
        /// its own typed writer and reader pair.
        /// </summary>
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPURenderPassDepthStencilAttachment> _w1 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPURenderPassDepthStencilAttachment>();
        /// <summary>
        /// MaxDrawCount is a nullable ulong, so a draw count of 0 is still written; only an unset
        /// count becomes absent.
        /// </summary>
        private readonly JSPocoMember<ulong?> _w2 = new JSPocoMember<ulong?>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUQuerySet> _w3 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUQuerySet>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPURenderPassTimestampWrites> _w4 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPURenderPassTimestampWrites>();
        private readonly JSPocoMember<string> _w5 = new JSPocoMember<string>();

        // Per-property decoders, with their wire schemas, mirroring the
        // writer pairing above.
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPURenderPassColorAttachment[]> _r0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPURenderPassColorAttachment[]>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPURenderPassDepthStencilAttachment> _r1 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPURenderPassDepthStencilAttachment>();
        private readonly JSPocoMember<ulong?> _r2 = new JSPocoMember<ulong?>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUQuerySet> _r3 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUQuerySet>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPURenderPassTimestampWrites> _r4 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPURenderPassTimestampWrites>();
        private readonly JSPocoMember<string> _r5 = new JSPocoMember<string>();

        /// <summary>
        /// Label comes last in this type's arrays but first in others, so wire order belongs to
        /// each type and cannot be assumed from a shared pattern.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPURenderPassDescriptor() : base(new[] { "colorAttachments", "depthStencilAttachment", "maxDrawCount", "occlusionQuerySet", "timestampWrites", "label" }, new[] { "colorAttachments", "depthStencilAttachment", "maxDrawCount", "occlusionQuerySet", "timestampWrites", "label" })
        {
        }

        /// <summary>
        /// Only ColorAttachments writes an explicit null when unset; the five properties after it
        /// write absent entries.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GPURenderPassDescriptor value)
        {
            var v0 = value.ColorAttachments;
            // An empty ColorAttachments array is non-null and reaches _w0 as a zero-length array,
            // not the null branch.
            if (v0 == null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
            var v1 = value.DepthStencilAttachment;
            if (v1 == null) { tape.WriteAbsent(); } else { _w1.Write(tape, v1); }
            var v2 = value.MaxDrawCount;
            if (v2 == null) { tape.WriteAbsent(); } else { _w2.Write(tape, v2); }
            var v3 = value.OcclusionQuerySet;
            if (v3 == null) { tape.WriteAbsent(); } else { _w3.Write(tape, v3); }
            var v4 = value.TimestampWrites;
            if (v4 == null) { tape.WriteAbsent(); } else { _w4.Write(tape, v4); }
            var v5 = value.Label;
            if (v5 == null) { tape.WriteAbsent(); } else { _w5.Write(tape, v5); }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            // Slot 0 is the color attachment array reader and slot 5 is the label reader, matching
            // the order of the names.
            return new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema };
        }

        public override JalviVan.SpawnJS.JSObjects.GPURenderPassDescriptor ReadMembers(ref JSTapeReader reader)
        {
            // Any of the six properties read as null keeps its constructed value. ColorAttachments
            // included, so a decoded descriptor may still lack attachments.
            var value = new JalviVan.SpawnJS.JSObjects.GPURenderPassDescriptor();
            { var v0 = _r0.Read(ref reader); if (v0 != null) { value.ColorAttachments = v0; } }
            { var v1 = _r1.Read(ref reader); if (v1 != null) { value.DepthStencilAttachment = v1; } }
            { var v2 = _r2.Read(ref reader); if (v2 != null) { value.MaxDrawCount = v2; } }
            { var v3 = _r3.Read(ref reader); if (v3 != null) { value.OcclusionQuerySet = v3; } }
            { var v4 = _r4.Read(ref reader); if (v4 != null) { value.TimestampWrites = v4; } }
            { var v5 = _r5.Read(ref reader); if (v5 != null) { value.Label = v5; } }
            // The result reflects exactly the six slots read, in the order they were written.
            return value;
        }
    }

    // Codec for JalviVan.SpawnJS.JSObjects.GPUCommandBufferDescriptor.
    // Property order here is the wire order.
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUCommandBufferDescriptor : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GPUCommandBufferDescriptor>
    {
        // Per-property encoders, one per declared property.
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();

        // Per-property decoders, with their wire schemas, mirroring the
        // writer pairing above.
        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();

        /// <summary>
        /// This descriptor has a single wire property, so index 0 of both arrays, _w0, _r0 and the
        /// only schema all refer to Label.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUCommandBufferDescriptor() : base(new[] { "label" }, new[] { "label" })
        {
        }

        /// <summary>
        /// A null Label is written as absent, so an unlabelled descriptor still produces exactly
        /// one tape entry.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GPUCommandBufferDescriptor value)
        {
            var v0 = value.Label;
            if (v0 == null) { tape.WriteAbsent(); } else { _w0.Write(tape, v0); }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            // The one-element schema array lines up with the single read in ReadMembers.
            return new[] { _r0.Schema };
        }

        public override JalviVan.SpawnJS.JSObjects.GPUCommandBufferDescriptor ReadMembers(ref JSTapeReader reader)
        {
            // A null label read leaves Label as constructed instead of overwriting it with null.
            var value = new JalviVan.SpawnJS.JSObjects.GPUCommandBufferDescriptor();
            { var v0 = _r0.Read(ref reader); if (v0 != null) { value.Label = v0; } }
            // The returned descriptor carries only the label, if one was present.
            return value;
        }
    }

    // Codec for JalviVan.SpawnJS.JSObjects.GPUExtent3DDict.
    // Property order here is the wire order.
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUExtent3DDict : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GPUExtent3DDict>
    {
        // Per-property encoders, one per declared property.
        private readonly JSPocoMember<uint> _w0 = new JSPocoMember<uint>();
        /// <summary>
        /// Height and DepthOrArrayLayers are nullable while Width is not, so only the last two can
        /// be left out on the tape.
        /// </summary>
        private readonly JSPocoMember<uint?> _w1 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<uint?> _w2 = new JSPocoMember<uint?>();

        // Per-property decoders, with their wire schemas, mirroring the
        // writer pairing above.
        private readonly JSPocoMember<uint> _r0 = new JSPocoMember<uint>();
        private readonly JSPocoMember<uint?> _r1 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<uint?> _r2 = new JSPocoMember<uint?>();

        /// <summary>
        /// The converted names are "width", "height" and "depthOrArrayLayers", since CamelCase
        /// changes only the leading capital of each.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUExtent3DDict() : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Width"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Height"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("DepthOrArrayLayers") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Width"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Height"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("DepthOrArrayLayers") })
        {
        }

        /// <summary>
        /// Width is always written, while the other two are written only when set. A 640-by-unset
        /// extent therefore writes 640, absent, absent.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GPUExtent3DDict value)
        {
            var v0 = value.Width;
            // Width is a plain uint with no null branch, so a width of 0 is written like any other
            // value.
            _w0.Write(tape, v0);
            var v1 = value.Height;
            // Height of 0 is a value and is written; only a null Height takes the absent branch.
            if (v1 == null) { tape.WriteAbsent(); } else { _w1.Write(tape, v1); }
            var v2 = value.DepthOrArrayLayers;
            if (v2 == null) { tape.WriteAbsent(); } else { _w2.Write(tape, v2); }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            // Slot 0 describes a non-nullable uint reader and slots 1 and 2 nullable ones,
            // matching the fields above.
            return new[] { _r0.Schema, _r1.Schema, _r2.Schema };
        }

        public override JalviVan.SpawnJS.JSObjects.GPUExtent3DDict ReadMembers(ref JSTapeReader reader)
        {
            // Width is assigned unconditionally, so the read value, even 0, always replaces the
            // constructed width. Height and DepthOrArrayLayers are assigned only when their reads
            // are non-null.
            var value = new JalviVan.SpawnJS.JSObjects.GPUExtent3DDict();
            { var v0 = _r0.Read(ref reader); value.Width = v0; }
            { var v1 = _r1.Read(ref reader); if (v1 != null) { value.Height = v1; } }
            { var v2 = _r2.Read(ref reader); if (v2 != null) { value.DepthOrArrayLayers = v2; } }
            // Example: reading 640, absent, absent yields Width 640, with Height and
            // DepthOrArrayLayers left as constructed.
            return value;
        }
    }

    // Codec for JalviVan.SpawnJS.JSObjects.GPUTexelCopyBufferInfo.
    // Property order here is the wire order.
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUTexelCopyBufferInfo : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GPUTexelCopyBufferInfo>
    {
        // Per-property encoders, one per declared property.
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUBuffer> _w0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUBuffer>();
        /// <summary>
        /// Offset is a non-nullable ulong, so it has no absent or null form on the tape.
        /// </summary>
        private readonly JSPocoMember<ulong> _w1 = new JSPocoMember<ulong>();
        private readonly JSPocoMember<uint?> _w2 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<uint?> _w3 = new JSPocoMember<uint?>();

        // Per-property decoders, with their wire schemas, mirroring the
        // writer pairing above.
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUBuffer> _r0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUBuffer>();
        private readonly JSPocoMember<ulong> _r1 = new JSPocoMember<ulong>();
        private readonly JSPocoMember<uint?> _r2 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<uint?> _r3 = new JSPocoMember<uint?>();

        /// <summary>
        /// The converted names are "buffer", "offset", "bytesPerRow" and "rowsPerImage", in that
        /// wire order.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUTexelCopyBufferInfo() : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Buffer"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Offset"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("BytesPerRow"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("RowsPerImage") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Buffer"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Offset"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("BytesPerRow"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("RowsPerImage") })
        {
        }

        /// <summary>
        /// Buffer writes an explicit null when unset, Offset is always written, and the two row
        /// counts write absent when unset.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GPUTexelCopyBufferInfo value)
        {
            var v0 = value.Buffer;
            if (v0 == null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
            var v1 = value.Offset;
            // With no null test, an offset of 0 is written the same way as any larger value.
            _w1.Write(tape, v1);
            var v2 = value.BytesPerRow;
            // A BytesPerRow of 256 is written through _w2, while an unset one becomes absent;
            // RowsPerImage on the next lines follows the same rule.
            if (v2 == null) { tape.WriteAbsent(); } else { _w2.Write(tape, v2); }
            var v3 = value.RowsPerImage;
            if (v3 == null) { tape.WriteAbsent(); } else { _w3.Write(tape, v3); }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            // Slot 1 is the non-nullable ulong reader, so its schema differs from the nullable
            // uint schemas in slots 2 and 3.
            return new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        }

        public override JalviVan.SpawnJS.JSObjects.GPUTexelCopyBufferInfo ReadMembers(ref JSTapeReader reader)
        {
            // Offset is assigned whatever its reader returns, while Buffer and the two row counts
            // are assigned only when non-null.
            var value = new JalviVan.SpawnJS.JSObjects.GPUTexelCopyBufferInfo();
            { var v0 = _r0.Read(ref reader); if (v0 != null) { value.Buffer = v0; } }
            { var v1 = _r1.Read(ref reader); value.Offset = v1; }
            { var v2 = _r2.Read(ref reader); if (v2 != null) { value.BytesPerRow = v2; } }
            { var v3 = _r3.Read(ref reader); if (v3 != null) { value.RowsPerImage = v3; } }
            // The returned info always has Offset taken from the tape, since that assignment is
            // unconditional.
            return value;
        }
    }

    // Codec for JalviVan.SpawnJS.JSObjects.GPUTexelCopyTextureInfo.
    // Property order here is the wire order.
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUTexelCopyTextureInfo : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GPUTexelCopyTextureInfo>
    {
        // Per-property encoders, one per declared property.
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUTexture> _w0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUTexture>();
        private readonly JSPocoMember<uint?> _w1 = new JSPocoMember<uint?>();
        /// <summary>
        /// Origin is a Union of a uint sequence and a GPUOrigin3DDict, so one writer handles
        /// whichever form the property holds.
        /// </summary>
        private readonly JSPocoMember<Union<System.Collections.Generic.IEnumerable<uint>, JalviVan.SpawnJS.JSObjects.GPUOrigin3DDict>> _w2 = new JSPocoMember<Union<System.Collections.Generic.IEnumerable<uint>, JalviVan.SpawnJS.JSObjects.GPUOrigin3DDict>>();
        /// <summary>
        /// Aspect is wrapped in EnumString over GPUTextureAspect, so this writer receives the
        /// wrapper and not the bare enum.
        /// </summary>
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUTextureAspect>> _w3 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUTextureAspect>>();

        // Per-property decoders, with their wire schemas, mirroring the
        // writer pairing above.
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUTexture> _r0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUTexture>();
        private readonly JSPocoMember<uint?> _r1 = new JSPocoMember<uint?>();
        /// <summary>
        /// The Union reader must stay at index 2 to match the "origin" name and the third write in
        /// WriteMembers.
        /// </summary>
        private readonly JSPocoMember<Union<System.Collections.Generic.IEnumerable<uint>, JalviVan.SpawnJS.JSObjects.GPUOrigin3DDict>> _r2 = new JSPocoMember<Union<System.Collections.Generic.IEnumerable<uint>, JalviVan.SpawnJS.JSObjects.GPUOrigin3DDict>>();
        private readonly JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUTextureAspect>> _r3 = new JSPocoMember<EnumString<JalviVan.SpawnJS.JSObjects.GPUTextureAspect>>();

        /// <summary>
        /// The converted names are "texture", "mipLevel", "origin" and "aspect", in that wire
        /// order.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUTexelCopyTextureInfo() : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Texture"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("MipLevel"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Origin"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Aspect") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Texture"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("MipLevel"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Origin"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Aspect") })
        {
        }

        /// <summary>
        /// Texture writes an explicit null when unset, and the other three properties write absent
        /// entries when null.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GPUTexelCopyTextureInfo value)
        {
            var v0 = value.Texture;
            if (v0 == null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
            var v1 = value.MipLevel;
            // A MipLevel of 0 is a value, not null, so it is written through _w1 and not dropped
            // as absent.
            if (v1 == null) { tape.WriteAbsent(); } else { _w1.Write(tape, v1); }
            var v2 = value.Origin;
            // The null test is on the whole Union value; whichever form it holds, a non-null union
            // goes to _w2 unchanged.
            if (v2 == null) { tape.WriteAbsent(); } else { _w2.Write(tape, v2); }
            var v3 = value.Aspect;
            if (v3 == null) { tape.WriteAbsent(); } else { _w3.Write(tape, v3); }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            // The schemas come in the same order as the names, with slot 2 for the Union reader
            // and slot 3 for the EnumString reader.
            return new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        }

        public override JalviVan.SpawnJS.JSObjects.GPUTexelCopyTextureInfo ReadMembers(ref JSTapeReader reader)
        {
            // Each of the four properties keeps its constructed value when its read comes back
            // null.
            var value = new JalviVan.SpawnJS.JSObjects.GPUTexelCopyTextureInfo();
            { var v0 = _r0.Read(ref reader); if (v0 != null) { value.Texture = v0; } }
            { var v1 = _r1.Read(ref reader); if (v1 != null) { value.MipLevel = v1; } }
            { var v2 = _r2.Read(ref reader); if (v2 != null) { value.Origin = v2; } }
            { var v3 = _r3.Read(ref reader); if (v3 != null) { value.Aspect = v3; } }
            // The returned info holds only the properties whose reads produced non-null values.
            return value;
        }
    }

    // Codec for JalviVan.SpawnJS.JSObjects.GPUComputePassDescriptor.
    // Property order here is the wire order.
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUComputePassDescriptor : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GPUComputePassDescriptor>
    {
        // Per-property encoders, one per declared property.
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUComputePassTimestampWrites> _w0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUComputePassTimestampWrites>();
        /// <summary>
        /// Writer for Label, paired with "label" at index 1, which follows "timestampWrites" in
        /// this type's arrays.
        /// </summary>
        private readonly JSPocoMember<string> _w1 = new JSPocoMember<string>();

        // Per-property decoders, with their wire schemas, mirroring the
        // writer pairing above.
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUComputePassTimestampWrites> _r0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUComputePassTimestampWrites>();
        private readonly JSPocoMember<string> _r1 = new JSPocoMember<string>();

        /// <summary>
        /// Label sits after TimestampWrites here, the same relative order used for the render pass
        /// descriptor above.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUComputePassDescriptor() : base(new[] { "timestampWrites", "label" }, new[] { "timestampWrites", "label" })
        {
        }

        /// <summary>
        /// Both properties are optional and write absent entries when null, so an empty descriptor
        /// still writes two tape entries.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GPUComputePassDescriptor value)
        {
            var v0 = value.TimestampWrites;
            if (v0 == null) { tape.WriteAbsent(); } else { _w0.Write(tape, v0); }
            var v1 = value.Label;
            if (v1 == null) { tape.WriteAbsent(); } else { _w1.Write(tape, v1); }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            // Two schemas, in the order timestampWrites then label.
            return new[] { _r0.Schema, _r1.Schema };
        }

        public override JalviVan.SpawnJS.JSObjects.GPUComputePassDescriptor ReadMembers(ref JSTapeReader reader)
        {
            // The new instance keeps its constructed TimestampWrites and Label whenever the
            // matching read is null.
            var value = new JalviVan.SpawnJS.JSObjects.GPUComputePassDescriptor();
            { var v0 = _r0.Read(ref reader); if (v0 != null) { value.TimestampWrites = v0; } }
            { var v1 = _r1.Read(ref reader); if (v1 != null) { value.Label = v1; } }
            // The returned descriptor is always a new object built from the two reads.
            return value;
        }
    }

    // Codec for JalviVan.SpawnJS.JSObjects.GPUDeviceLostInfo.
    // Property order here is the wire order.
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUDeviceLostInfo : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GPUDeviceLostInfo>
    {
        // Per-property encoders, one per declared property.
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();
        /// <summary>
        /// Both properties are strings, so the two writer members share a type and differ only by
        /// position.
        /// </summary>
        private readonly JSPocoMember<string> _w1 = new JSPocoMember<string>();

        // Per-property decoders, with their wire schemas, mirroring the
        // writer pairing above.
        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r1 = new JSPocoMember<string>();

        /// <summary>
        /// The converted names are "message" and "reason"; swapping them in either array would
        /// exchange the two strings on the tape.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUDeviceLostInfo() : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Message"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Reason") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Message"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Reason") })
        {
        }

        /// <summary>
        /// Unlike the descriptors above, both properties write an explicit null when unset, so
        /// neither is ever written as absent.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GPUDeviceLostInfo value)
        {
            var v0 = value.Message;
            // A null Message writes WriteNull, while an empty string is non-null and goes to _w0.
            if (v0 == null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
            var v1 = value.Reason;
            // Reason follows the same rule as Message, writing an explicit null when unset.
            if (v1 == null) { tape.WriteNull(); } else { _w1.Write(tape, v1); }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            // Two string-reader schemas, in the same order as the message and reason names.
            return new[] { _r0.Schema, _r1.Schema };
        }

        public override JalviVan.SpawnJS.JSObjects.GPUDeviceLostInfo ReadMembers(ref JSTapeReader reader)
        {
            // Although the writer sends explicit nulls, the read side assigns only non-null
            // strings, so a null message leaves Message as constructed.
            var value = new JalviVan.SpawnJS.JSObjects.GPUDeviceLostInfo();
            { var v0 = _r0.Read(ref reader); if (v0 != null) { value.Message = v0; } }
            { var v1 = _r1.Read(ref reader); if (v1 != null) { value.Reason = v1; } }
            // The returned info holds whichever of the two strings were read as non-null.
            return value;
        }
    }
}
