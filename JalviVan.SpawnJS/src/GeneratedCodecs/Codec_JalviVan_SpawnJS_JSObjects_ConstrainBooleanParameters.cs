/*
 * Converts ConstrainBooleanParameters, which has two nullable bool members, exact then ideal. Each
 * is written as a value or as an absent marker, and each is read back into a new object. The names
 * are fixed literals rather than passed through the naming policy, and they appear in the same
 * order as the members are written and read.
 */
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ConstrainBooleanParameters : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.ConstrainBooleanParameters>
    {
        private readonly JSPocoMember<bool?> _w0 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _w1 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _r0 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _r1 = new JSPocoMember<bool?>();

        public Codec_JalviVan_SpawnJS_JSObjects_ConstrainBooleanParameters()
            : base(new[] { "exact", "ideal" }, new[] { "exact", "ideal" })
        { }

        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.ConstrainBooleanParameters value)
        {
            var _v_Exact = value.Exact;
            if (_v_Exact is null) { tape.WriteAbsent(); } else { _w0.Write(tape, _v_Exact); }
            var _v_Ideal = value.Ideal;
            if (_v_Ideal is null) { tape.WriteAbsent(); } else { _w1.Write(tape, _v_Ideal); }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };

        public override global::JalviVan.SpawnJS.JSObjects.ConstrainBooleanParameters ReadMembers(ref JSTapeReader reader)
        {
            var target = new global::JalviVan.SpawnJS.JSObjects.ConstrainBooleanParameters();
            var _f0 = _r0.Read(ref reader);
            // A false read is not null, so it is assigned; only a null read leaves Exact
            // untouched.
            if (_f0 is not null) { target.Exact = _f0; }
            var _f1 = _r1.Read(ref reader);
            if (_f1 is not null) { target.Ideal = _f1; }
            return target;
        }
    }
}
