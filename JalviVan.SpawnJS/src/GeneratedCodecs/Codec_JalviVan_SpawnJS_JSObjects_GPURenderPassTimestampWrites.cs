/*
 * Converts a GPURenderPassTimestampWrites object to and from a tape of three members: querySet,
 * beginningOfPassWriteIndex and endOfPassWriteIndex, kept in that order by the name arrays,
 * WriteMembers, ReadMemberSchemas and ReadMembers alike. On write, a null query set becomes an
 * explicit null, while a missing index becomes absent. On read, only non-null values are assigned.
 */
using System;
using System.Text.Json;

#pragma warning disable CS0168, CS0618, CS8019, CS8073, IDE0060
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPURenderPassTimestampWrites : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.GPURenderPassTimestampWrites>
    {
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.GPUQuerySet> _w0 = new JSPocoMember<global::JalviVan.SpawnJS.JSObjects.GPUQuerySet>();
        /// <summary>
        /// Both indexes are handled as signed int?, so this class places no range limit on them. A
        /// negative value is passed to the writer unchanged.
        /// </summary>
        private readonly JSPocoMember<global::System.Nullable<global::System.Int32>> _w1 = new JSPocoMember<global::System.Nullable<global::System.Int32>>();
        private readonly JSPocoMember<global::System.Nullable<global::System.Int32>> _w2 = new JSPocoMember<global::System.Nullable<global::System.Int32>>();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.GPUQuerySet> _r0 = new JSPocoMember<global::JalviVan.SpawnJS.JSObjects.GPUQuerySet>();
        private readonly JSPocoMember<global::System.Nullable<global::System.Int32>> _r1 = new JSPocoMember<global::System.Nullable<global::System.Int32>>();
        private readonly JSPocoMember<global::System.Nullable<global::System.Int32>> _r2 = new JSPocoMember<global::System.Nullable<global::System.Int32>>();

        public Codec_JalviVan_SpawnJS_JSObjects_GPURenderPassTimestampWrites() : base(new string[] { "querySet", "beginningOfPassWriteIndex", "endOfPassWriteIndex" }, new string[] { "querySet", "beginningOfPassWriteIndex", "endOfPassWriteIndex" })
        {
        }

        public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, global::JalviVan.SpawnJS.JSObjects.GPURenderPassTimestampWrites value)
        {
            var v0 = value.QuerySet;
            // A null QuerySet is written with WriteNull instead of being dropped as absent, unlike
            // the two indexes.
            if (v0 is null)
            {
                tape.WriteNull();
            }
            else
            {
                _w0.Write(tape, v0);
            }

            var v1 = value.BeginningOfPassWriteIndex;
            // Tests HasValue on the int?. For example, an unset BeginningOfPassWriteIndex yields
            // WriteAbsent, while a value of 3 goes through _w1.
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
        /// Member handlers are called in the same order as in WriteMembers, each taking the reader
        /// by ref.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.GPURenderPassTimestampWrites ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            global::JalviVan.SpawnJS.JSObjects.GPURenderPassTimestampWrites result = new global::JalviVan.SpawnJS.JSObjects.GPURenderPassTimestampWrites();
            var m0 = _r0.Read(ref reader);
            // Skips assignment when the reader returns null, so the fresh object's own default
            // stays in place for that property.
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
