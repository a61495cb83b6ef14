/*
 * Converts a GPURenderPassDepthStencilAttachment to and from a JavaScript object through the
 * JSPocoCodec base. WriteMembers puts one entry per field on a JSTape. A missing view becomes an
 * explicit null, and any other null field becomes an absent marker. ReadMembers pulls entries back
 * from a JSTapeReader in the same sequence and fills a freshly constructed object.
 * ReadMemberSchemas hands the base one schema per field for reading. Nothing here ties a name to a
 * value except position, so the nine names, writes, schemas and reads must stay in step.
 */
using System;
using System.Text.Json;

#pragma warning disable CS0168, CS0618, CS8019, CS8073, IDE0060
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>
    /// Has nine fields, and only the view is required. The other eight are optional and are left
    /// off the JavaScript object when null.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPURenderPassDepthStencilAttachment : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.GPURenderPassDepthStencilAttachment>
    {
        /// <summary>
        /// Each field has a writer member (_w) and a separate reader member (_r) with the same
        /// index. The index matches that field's place in the constructor's name arrays, and the
        /// two lists declare identical types index by index.
        /// </summary>
        private readonly JSPocoMember<global::JalviVan.SpawnJS.Union<global::JalviVan.SpawnJS.JSObjects.GPUTextureView, global::JalviVan.SpawnJS.JSObjects.GPUTexture>> _w0 = new JSPocoMember<global::JalviVan.SpawnJS.Union<global::JalviVan.SpawnJS.JSObjects.GPUTextureView, global::JalviVan.SpawnJS.JSObjects.GPUTexture>>();
        /// <summary>
        /// The depth clear value is a nullable single-precision float, so a fractional value such
        /// as 0.5 is written unchanged.
        /// </summary>
        private readonly JSPocoMember<global::System.Nullable<global::System.Single>> _w1 = new JSPocoMember<global::System.Nullable<global::System.Single>>();
        private readonly JSPocoMember<global::System.String> _w2 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _w3 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.Nullable<global::System.UInt32>> _w4 = new JSPocoMember<global::System.Nullable<global::System.UInt32>>();
        private readonly JSPocoMember<global::System.String> _w5 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _w6 = new JSPocoMember<global::System.String>();
        /// <summary>
        /// The read-only flags are nullable booleans with three states. Null is left off, and true
        /// and false are each written.
        /// </summary>
        private readonly JSPocoMember<global::System.Nullable<global::System.Boolean>> _w7 = new JSPocoMember<global::System.Nullable<global::System.Boolean>>();
        private readonly JSPocoMember<global::System.Nullable<global::System.Boolean>> _w8 = new JSPocoMember<global::System.Nullable<global::System.Boolean>>();
        /// <summary>
        /// The reader members are distinct instances from the writers, and ReadMemberSchemas takes
        /// its schemas from these _r members only.
        /// </summary>
        private readonly JSPocoMember<global::JalviVan.SpawnJS.Union<global::JalviVan.SpawnJS.JSObjects.GPUTextureView, global::JalviVan.SpawnJS.JSObjects.GPUTexture>> _r0 = new JSPocoMember<global::JalviVan.SpawnJS.Union<global::JalviVan.SpawnJS.JSObjects.GPUTextureView, global::JalviVan.SpawnJS.JSObjects.GPUTexture>>();
        private readonly JSPocoMember<global::System.Nullable<global::System.Single>> _r1 = new JSPocoMember<global::System.Nullable<global::System.Single>>();
        private readonly JSPocoMember<global::System.String> _r2 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _r3 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.Nullable<global::System.UInt32>> _r4 = new JSPocoMember<global::System.Nullable<global::System.UInt32>>();
        private readonly JSPocoMember<global::System.String> _r5 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _r6 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.Nullable<global::System.Boolean>> _r7 = new JSPocoMember<global::System.Nullable<global::System.Boolean>>();
        private readonly JSPocoMember<global::System.Nullable<global::System.Boolean>> _r8 = new JSPocoMember<global::System.Nullable<global::System.Boolean>>();

        /// <summary>
        /// The names are literal and in the same order as the writes, the schemas and the reads,
        /// with view first.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPURenderPassDepthStencilAttachment() : base(new string[] { "view", "depthClearValue", "depthLoadOp", "depthStoreOp", "stencilClearValue", "stencilLoadOp", "stencilStoreOp", "depthReadOnly", "stencilReadOnly" }, new string[] { "view", "depthClearValue", "depthLoadOp", "depthStoreOp", "stencilClearValue", "stencilLoadOp", "stencilStoreOp", "depthReadOnly", "stencilReadOnly" })
        {
        }

        /// <summary>
        /// A missing view is written as an explicit null instead of being omitted. Every other
        /// field is written as absent when null.
        /// </summary>
        public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, global::JalviVan.SpawnJS.JSObjects.GPURenderPassDepthStencilAttachment value)
        {
            // The view is a union of GPUTextureView and GPUTexture and is written as a single
            // member.
            var v0 = value.View;
            if (v0 is null)
            {
                // The explicit null still fills the view's slot, so depthClearValue stays the
                // second entry on the tape.
                tape.WriteNull();
            }
            else
            {
                _w0.Write(tape, v0);
            }

            // Only null is omitted. A clear value of 0 and a read-only flag of false are real
            // values and are written.
            var v1 = value.DepthClearValue;
            if (v1 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w1.Write(tape, v1);
            }

            // The load and store ops are plain strings. An empty string is not null, so it is
            // written as is rather than omitted.
            var v2 = value.DepthLoadOp;
            if (v2 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w2.Write(tape, v2);
            }

            var v3 = value.DepthStoreOp;
            if (v3 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w3.Write(tape, v3);
            }

            // The stencil clear value is an unsigned 32-bit integer, while the depth clear value
            // is a single-precision float.
            var v4 = value.StencilClearValue;
            if (v4 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w4.Write(tape, v4);
            }

            var v5 = value.StencilLoadOp;
            if (v5 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w5.Write(tape, v5);
            }

            var v6 = value.StencilStoreOp;
            if (v6 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w6.Write(tape, v6);
            }

            var v7 = value.DepthReadOnly;
            if (v7 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w7.Write(tape, v7);
            }

            var v8 = value.StencilReadOnly;
            if (v8 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w8.Write(tape, v8);
            }

        }

        /// <summary>
        /// There are nine schemas, one per name in the constructor, in the same order.
        /// </summary>
        protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas() => new global::JalviVan.SpawnJS.JSSchema[]
        {
            _r0.Schema,
            _r1.Schema,
            _r2.Schema,
            _r3.Schema,
            _r4.Schema,
            _r5.Schema,
            _r6.Schema,
            _r7.Schema,
            _r8.Schema,
        };

        /// <summary>
        /// Null reads leave the constructor's values in place, and that includes the view. No check
        /// here rejects a missing view.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.GPURenderPassDepthStencilAttachment ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            // A new object is created on every call, and only non-null reads overwrite its
            // properties. For example, if the view and a depthClearValue of 0.5 come back non-null
            // and the other seven read as null, only View and DepthClearValue are assigned. The
            // remaining seven keep whatever the parameterless constructor gave them.
            global::JalviVan.SpawnJS.JSObjects.GPURenderPassDepthStencilAttachment result = new global::JalviVan.SpawnJS.JSObjects.GPURenderPassDepthStencilAttachment();
            // Each Read is passed the same reader by ref, one after another, so the reads must
            // follow the constructor's name order. Swapping two reads would give one field's value
            // to the other.
            var m0 = _r0.Read(ref reader);
            if (m0 is not null)
            {
                result.View = m0;
            }

            // A depth clear value of 0 is not null, so it is assigned. Only a null read leaves the
            // constructed value.
            var m1 = _r1.Read(ref reader);
            if (m1 is not null)
            {
                result.DepthClearValue = m1;
            }

            var m2 = _r2.Read(ref reader);
            if (m2 is not null)
            {
                result.DepthLoadOp = m2;
            }

            var m3 = _r3.Read(ref reader);
            if (m3 is not null)
            {
                result.DepthStoreOp = m3;
            }

            // The stencil clear value is read as a nullable unsigned 32-bit integer, the same type
            // that _w4 writes.
            var m4 = _r4.Read(ref reader);
            if (m4 is not null)
            {
                result.StencilClearValue = m4;
            }

            var m5 = _r5.Read(ref reader);
            if (m5 is not null)
            {
                result.StencilLoadOp = m5;
            }

            var m6 = _r6.Read(ref reader);
            if (m6 is not null)
            {
                result.StencilStoreOp = m6;
            }

            // A read-only flag of false is a non-null value, so it replaces the constructed value
            // just as true does.
            var m7 = _r7.Read(ref reader);
            if (m7 is not null)
            {
                result.DepthReadOnly = m7;
            }

            var m8 = _r8.Read(ref reader);
            if (m8 is not null)
            {
                result.StencilReadOnly = m8;
            }

            return result;
        }
    }
}
#pragma warning restore CS0168, CS0618, CS8019, CS8073, IDE0060
