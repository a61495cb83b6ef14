/*
 * Converts ConstrainDoubleRange, which has five nullable double members, in the fixed order exact,
 * ideal, max, min, step. Writing emits an absent marker for each null member. Reading creates a
 * new object and copies in only the non-null results. For example, an object with only Min set is
 * written as absent, absent, absent, a value, absent. The literal names on the base call list the
 * same order.
 */
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ConstrainDoubleRange : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.ConstrainDoubleRange>
    {
        private readonly JSPocoMember<double?> _w0 = new JSPocoMember<double?>();
        private readonly JSPocoMember<double?> _w1 = new JSPocoMember<double?>();
        private readonly JSPocoMember<double?> _w2 = new JSPocoMember<double?>();
        private readonly JSPocoMember<double?> _w3 = new JSPocoMember<double?>();
        private readonly JSPocoMember<double?> _w4 = new JSPocoMember<double?>();
        private readonly JSPocoMember<double?> _r0 = new JSPocoMember<double?>();
        private readonly JSPocoMember<double?> _r1 = new JSPocoMember<double?>();
        private readonly JSPocoMember<double?> _r2 = new JSPocoMember<double?>();
        private readonly JSPocoMember<double?> _r3 = new JSPocoMember<double?>();
        private readonly JSPocoMember<double?> _r4 = new JSPocoMember<double?>();

        /// <summary>
        /// The literals are already camel-case, so they equal what the naming policy would produce.
        /// Max comes before min here, matching the write and read order rather than a min-to-max
        /// order.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_ConstrainDoubleRange()
            : base(new[] { "exact", "ideal", "max", "min", "step" }, new[] { "exact", "ideal", "max", "min", "step" })
        { }

        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.ConstrainDoubleRange value)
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

        /// <summary>
        /// Five schemas, one per reader, at the same indices as the names passed to the base
        /// constructor.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema };

        public override global::JalviVan.SpawnJS.JSObjects.ConstrainDoubleRange ReadMembers(ref JSTapeReader reader)
        {
            var target = new global::JalviVan.SpawnJS.JSObjects.ConstrainDoubleRange();
            var _f0 = _r0.Read(ref reader);
            if (_f0 is not null) { target.Exact = _f0; }
            var _f1 = _r1.Read(ref reader);
            if (_f1 is not null) { target.Ideal = _f1; }
            var _f2 = _r2.Read(ref reader);
            // Max and Min are assigned independently; nothing here compares them, so each is kept
            // exactly as read.
            if (_f2 is not null) { target.Max = _f2; }
            var _f3 = _r3.Read(ref reader);
            if (_f3 is not null) { target.Min = _f3; }
            var _f4 = _r4.Read(ref reader);
            if (_f4 is not null) { target.Step = _f4; }
            return target;
        }
    }
}
