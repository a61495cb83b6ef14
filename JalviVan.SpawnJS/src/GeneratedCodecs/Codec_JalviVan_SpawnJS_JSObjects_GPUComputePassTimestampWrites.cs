/*
 * Converts a GPUComputePassTimestampWrites object to and from a tape of three members: querySet,
 * beginningOfPassWriteIndex and endOfPassWriteIndex. WriteMembers, ReadMemberSchemas and
 * ReadMembers all walk these in that order, so index n means the same member everywhere. On write,
 * a missing query set and a missing index are marked differently on the tape.
 */
using System;
using System.Text.Json;

#pragma warning disable CS0168, CS0618, CS8019, CS8073, IDE0060
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUComputePassTimestampWrites : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.GPUComputePassTimestampWrites>
    {
        /// <summary>
        /// The two indexes use uint? handlers, so "no value" is represented by the nullable itself
        /// rather than by a sentinel number.
        /// </summary>
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.GPUQuerySet> _w0 = new JSPocoMember<global::JalviVan.SpawnJS.JSObjects.GPUQuerySet>();
        private readonly JSPocoMember<global::System.Nullable<global::System.UInt32>> _w1 = new JSPocoMember<global::System.Nullable<global::System.UInt32>>();
        private readonly JSPocoMember<global::System.Nullable<global::System.UInt32>> _w2 = new JSPocoMember<global::System.Nullable<global::System.UInt32>>();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.GPUQuerySet> _r0 = new JSPocoMember<global::JalviVan.SpawnJS.JSObjects.GPUQuerySet>();
        private readonly JSPocoMember<global::System.Nullable<global::System.UInt32>> _r1 = new JSPocoMember<global::System.Nullable<global::System.UInt32>>();
        private readonly JSPocoMember<global::System.Nullable<global::System.UInt32>> _r2 = new JSPocoMember<global::System.Nullable<global::System.UInt32>>();

        public Codec_JalviVan_SpawnJS_JSObjects_GPUComputePassTimestampWrites() : base(new string[] { "querySet", "beginningOfPassWriteIndex", "endOfPassWriteIndex" }, new string[] { "querySet", "beginningOfPassWriteIndex", "endOfPassWriteIndex" })
        {
        }

        public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, global::JalviVan.SpawnJS.JSObjects.GPUComputePassTimestampWrites value)
        {
            var v0 = value.QuerySet;
            // A null QuerySet is written with WriteNull, an explicit null. The two indexes below
            // use WriteAbsent when they have no value.
            if (v0 is null)
            {
                tape.WriteNull();
            }
            else
            {
                _w0.Write(tape, v0);
            }

            var v1 = value.BeginningOfPassWriteIndex;
            // For a uint? the null test checks HasValue. An unset index goes out as absent, while
            // 0 is a real value and is written through _w1.
            if (v1 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w1.Write(tape, v1);
            }

            var v2 = value.EndOfPassWriteIndex;
            if (v2 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w2.Write(tape, v2);
            }

        }

        protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas() => new global::JalviVan.SpawnJS.JSSchema[]
        {
            _r0.Schema,
            _r1.Schema,
            _r2.Schema,
        };

        /// <summary>
        /// Reads into a fresh object in write order, passing the reader by ref to each member
        /// handler in turn.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.GPUComputePassTimestampWrites ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            global::JalviVan.SpawnJS.JSObjects.GPUComputePassTimestampWrites result = new global::JalviVan.SpawnJS.JSObjects.GPUComputePassTimestampWrites();
            var m0 = _r0.Read(ref reader);
            // Only a non-null result is copied across, so a missing member keeps the constructor's
            // value. For the uint? readers, null is skipped but a read of 0 is assigned.
            if (m0 is not null)
            {
                result.QuerySet = m0;
            }

            var m1 = _r1.Read(ref reader);
            if (m1 is not null)
            {
                result.BeginningOfPassWriteIndex = m1;
            }

            var m2 = _r2.Read(ref reader);
            if (m2 is not null)
            {
                result.EndOfPassWriteIndex = m2;
            }

            return result;
        }
    }
}
#pragma warning restore CS0168, CS0618, CS8019, CS8073, IDE0060
