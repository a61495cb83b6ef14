/*
 * Converts a GPUVertexState object to and from a tape of four members: buffers, module, entryPoint
 * and constants, in that fixed order across the name arrays, WriteMembers, ReadMemberSchemas and
 * ReadMembers. WriteMembers sends each non-null property to its writer. A null Module is written
 * as an explicit null, and a null value of any of the other three is written as absent.
 * ReadMembers builds a fresh GPUVertexState and assigns only the values that come back non-null.
 */
using System;
using System.Text.Json;

#pragma warning disable CS0168, CS0618, CS8019, CS8073, IDE0060
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUVertexState : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.GPUVertexState>
    {
        /// <summary>
        /// Buffers is carried as an IEnumerable of GPUVertexBufferLayout and Constants as a
        /// string-to-object dictionary. This class passes each whole to its JSPocoMember handler
        /// and does no per-element work itself.
        /// </summary>
        private readonly JSPocoMember<global::System.Collections.Generic.IEnumerable<global::JalviVan.SpawnJS.JSObjects.GPUVertexBufferLayout>> _w0 = new JSPocoMember<global::System.Collections.Generic.IEnumerable<global::JalviVan.SpawnJS.JSObjects.GPUVertexBufferLayout>>();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.GPUShaderModule> _w1 = new JSPocoMember<global::JalviVan.SpawnJS.JSObjects.GPUShaderModule>();
        private readonly JSPocoMember<global::System.String> _w2 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.Collections.Generic.Dictionary<global::System.String, global::System.Object>> _w3 = new JSPocoMember<global::System.Collections.Generic.Dictionary<global::System.String, global::System.Object>>();
        private readonly JSPocoMember<global::System.Collections.Generic.IEnumerable<global::JalviVan.SpawnJS.JSObjects.GPUVertexBufferLayout>> _r0 = new JSPocoMember<global::System.Collections.Generic.IEnumerable<global::JalviVan.SpawnJS.JSObjects.GPUVertexBufferLayout>>();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.GPUShaderModule> _r1 = new JSPocoMember<global::JalviVan.SpawnJS.JSObjects.GPUShaderModule>();
        private readonly JSPocoMember<global::System.String> _r2 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.Collections.Generic.Dictionary<global::System.String, global::System.Object>> _r3 = new JSPocoMember<global::System.Collections.Generic.Dictionary<global::System.String, global::System.Object>>();

        public Codec_JalviVan_SpawnJS_JSObjects_GPUVertexState() : base(new string[] { "buffers", "module", "entryPoint", "constants" }, new string[] { "buffers", "module", "entryPoint", "constants" })
        {
        }

        public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, global::JalviVan.SpawnJS.JSObjects.GPUVertexState value)
        {
            var v0 = value.Buffers;
            // Only a null Buffers is marked absent. An empty sequence is non-null and is still
            // handed to _w0.
            if (v0 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, v0);
            }

            var v1 = value.Module;
            // Module is the one member here that becomes WriteNull rather than WriteAbsent when
            // missing.
            if (v1 is null)
            {
                tape.WriteNull();
            }
            else
            {
                _w1.Write(tape, v1);
            }

            var v2 = value.EntryPoint;
            // A null EntryPoint is marked absent. A non-null string, empty or not, is written
            // through _w2.
            if (v2 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w2.Write(tape, v2);
            }

            var v3 = value.Constants;
            // A null Constants dictionary is marked absent. A dictionary with zero entries still
            // goes through _w3.
            if (v3 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w3.Write(tape, v3);
            }

        }

        /// <summary>
        /// Returns the reader schemas in index order (buffers, module, entryPoint, constants),
        /// built as a new array per call.
        /// </summary>
        protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas() => new global::JalviVan.SpawnJS.JSSchema[]
        {
            _r0.Schema,
            _r1.Schema,
            _r2.Schema,
            _r3.Schema,
        };

        /// <summary>
        /// Reads the four members in write order, passing the reader by ref to each handler in
        /// turn.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.GPUVertexState ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            global::JalviVan.SpawnJS.JSObjects.GPUVertexState result = new global::JalviVan.SpawnJS.JSObjects.GPUVertexState();
            var m0 = _r0.Read(ref reader);
            // Only a non-null result replaces the constructor's value. This rule applies to every
            // member below.
            if (m0 is not null)
            {
                result.Buffers = m0;
            }

            var m1 = _r1.Read(ref reader);
            if (m1 is not null)
            {
                result.Module = m1;
            }

            var m2 = _r2.Read(ref reader);
            if (m2 is not null)
            {
                result.EntryPoint = m2;
            }

            var m3 = _r3.Read(ref reader);
            // An absent constants entry leaves Constants as the constructor set it, rather than
            // overwriting it with null.
            if (m3 is not null)
            {
                result.Constants = m3;
            }

            return result;
        }
    }
}
#pragma warning restore CS0168, CS0618, CS8019, CS8073, IDE0060
