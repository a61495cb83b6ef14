/*
 * Converts ConstrainULongRange, whose five members are nullable uint values, in the order exact,
 * ideal, max, min, step. Each write is either the value or an absent marker. Each read builds a
 * fresh object that only receives the values that arrive non-null.
 */
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ConstrainULongRange : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.ConstrainULongRange>
    {
        /// <summary>
        /// All ten members use uint?, so values run from 0 to 4294967295 in C#. The writers and
        /// readers are separate instances for each member.
        /// </summary>
        private readonly JSPocoMember<uint?> _w0 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<uint?> _w1 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<uint?> _w2 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<uint?> _w3 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<uint?> _w4 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<uint?> _r0 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<uint?> _r1 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<uint?> _r2 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<uint?> _r3 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<uint?> _r4 = new JSPocoMember<uint?>();

        public Codec_JalviVan_SpawnJS_JSObjects_ConstrainULongRange()
            : base(new[] { "exact", "ideal", "max", "min", "step" }, new[] { "exact", "ideal", "max", "min", "step" })
        { }

        /// <summary>
        /// A Step of 0 is not null and is written as a value; only null turns into an absent
        /// marker.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.ConstrainULongRange value)
        {
            var _v_Exact = value.Exact;
            if (_v_Exact is null) { tape.WriteAbsent(); } else { _w0.Write(tape, _v_Exact); }
            var _v_Ideal = value.Ideal;
            if (_v_Ideal is null) { tape.WriteAbsent(); } else { _w1.Write(tape, _v_Ideal); }
            var _v_Max = value.Max;
            if (_v_Max is null) { tape.WriteAbsent(); } else { _w2.Write(tape, _v_Max); }
            var _v_Min = value.Min;
            if (_v_Min is null) { tape.WriteAbsent(); } else { _w3.Write(tape, _v_Min); }
            var _v_Step = value.Step;
            if (_v_Step is null) { tape.WriteAbsent(); } else { _w4.Write(tape, _v_Step); }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema };

        /// <summary>
        /// The reads run in the same order as the writes and the base names, so the fourth read is
        /// min and lands in target.Min.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.ConstrainULongRange ReadMembers(ref JSTapeReader reader)
        {
            var target = new global::JalviVan.SpawnJS.JSObjects.ConstrainULongRange();
            var _f0 = _r0.Read(ref reader);
            if (_f0 is not null) { target.Exact = _f0; }
            var _f1 = _r1.Read(ref reader);
            if (_f1 is not null) { target.Ideal = _f1; }
            var _f2 = _r2.Read(ref reader);
            if (_f2 is not null) { target.Max = _f2; }
            var _f3 = _r3.Read(ref reader);
            if (_f3 is not null) { target.Min = _f3; }
            var _f4 = _r4.Read(ref reader);
            // Step is the last member read; a null here leaves Step at its constructor value.
            if (_f4 is not null) { target.Step = _f4; }
            return target;
        }
    }
}
