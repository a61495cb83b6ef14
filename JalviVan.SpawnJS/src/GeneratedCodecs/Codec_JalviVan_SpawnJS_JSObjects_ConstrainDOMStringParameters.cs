/*
 * Converts ConstrainDOMStringParameters, whose exact and ideal members are nullable strings, to
 * and from the tape. WriteMembers sends each as a string or as an absent marker. ReadMembers
 * builds a new object and assigns only the strings that come back non-null. The names are given as
 * literals in write and read order.
 */
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ConstrainDOMStringParameters : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.ConstrainDOMStringParameters>
    {
        /// <summary>
        /// The _w and _r members are separate instances of the same string member type, one set for
        /// each direction.
        /// </summary>
        private readonly JSPocoMember<string?> _w0 = new JSPocoMember<string?>();
        private readonly JSPocoMember<string?> _w1 = new JSPocoMember<string?>();
        private readonly JSPocoMember<string?> _r0 = new JSPocoMember<string?>();
        private readonly JSPocoMember<string?> _r1 = new JSPocoMember<string?>();

        public Codec_JalviVan_SpawnJS_JSObjects_ConstrainDOMStringParameters()
            : base(new[] { "exact", "ideal" }, new[] { "exact", "ideal" })
        { }

        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.ConstrainDOMStringParameters value)
        {
            var _v_Exact = value.Exact;
            if (_v_Exact is null) { tape.WriteAbsent(); } else { _w0.Write(tape, _v_Exact); }
            var _v_Ideal = value.Ideal;
            if (_v_Ideal is null) { tape.WriteAbsent(); } else { _w1.Write(tape, _v_Ideal); }
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };

        public override global::JalviVan.SpawnJS.JSObjects.ConstrainDOMStringParameters ReadMembers(ref JSTapeReader reader)
        {
            var target = new global::JalviVan.SpawnJS.JSObjects.ConstrainDOMStringParameters();
            var _f0 = _r0.Read(ref reader);
            // The check is only a null test, so every non-null string the reader returns is stored
            // in Exact.
            if (_f0 is not null) { target.Exact = _f0; }
            var _f1 = _r1.Read(ref reader);
            if (_f1 is not null) { target.Ideal = _f1; }
            return target;
        }
    }
}
