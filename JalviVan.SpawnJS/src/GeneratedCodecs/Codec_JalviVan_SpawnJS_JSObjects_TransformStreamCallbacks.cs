/*
 * Writes a TransformStreamCallbacks object to the tape as three Callback members, start, transform
 * and flush, each written as a value or marked absent when null. Only the write direction is
 * implemented here: the base constructor gets null for the second name list, and there is no
 * ReadMembers or ReadMemberSchemas override.
 */
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_TransformStreamCallbacks : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.TransformStreamCallbacks>
    {
        private readonly JSPocoMember<Callback> _w0 = new JSPocoMember<Callback>();
        private readonly JSPocoMember<Callback> _w1 = new JSPocoMember<Callback>();
        private readonly JSPocoMember<Callback> _w2 = new JSPocoMember<Callback>();

        public Codec_JalviVan_SpawnJS_JSObjects_TransformStreamCallbacks()
            : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Start"), JsonNamingPolicy.CamelCase.ConvertName("Transform"), JsonNamingPolicy.CamelCase.ConvertName("Flush") }, null)
        { }

        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.TransformStreamCallbacks value)
        {
            // Any subset of the three callbacks may be null; each null becomes one absent marker
            // at its position.
            var _v_Start = value.Start;
            if (_v_Start is null) { tape.WriteAbsent(); } else { _w0.Write(tape, _v_Start); }
            var _v_Transform = value.Transform;
            if (_v_Transform is null) { tape.WriteAbsent(); } else { _w1.Write(tape, _v_Transform); }
            var _v_Flush = value.Flush;
            if (_v_Flush is null) { tape.WriteAbsent(); } else { _w2.Write(tape, _v_Flush); }
        }
    }
}
