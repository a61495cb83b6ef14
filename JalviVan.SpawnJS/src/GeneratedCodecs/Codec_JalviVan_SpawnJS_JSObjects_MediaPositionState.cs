/*
 * Moves MediaPositionState's three optional numbers, Duration, PlaybackRate and Position, between
 * the object and a JSTape in a fixed slot order. Writing and reading each use their own set of
 * three nullable-double handlers. The name arrays list the same members in the same order.
 */
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MediaPositionState : JSPocoCodec<JalviVan.SpawnJS.JSObjects.MediaPositionState>
    {
        private readonly JSPocoMember<System.Nullable<double>> _w0 = new JSPocoMember<System.Nullable<double>>();
        private readonly JSPocoMember<System.Nullable<double>> _w1 = new JSPocoMember<System.Nullable<double>>();
        private readonly JSPocoMember<System.Nullable<double>> _w2 = new JSPocoMember<System.Nullable<double>>();
        private readonly JSPocoMember<System.Nullable<double>> _r0 = new JSPocoMember<System.Nullable<double>>();
        private readonly JSPocoMember<System.Nullable<double>> _r1 = new JSPocoMember<System.Nullable<double>>();
        private readonly JSPocoMember<System.Nullable<double>> _r2 = new JSPocoMember<System.Nullable<double>>();

        public Codec_JalviVan_SpawnJS_JSObjects_MediaPositionState() : base(
            new string[] { "duration", "playbackRate", "position" },
            new string[] { "duration", "playbackRate", "position" })
        { }

        /// <summary>
        /// A nullable double with no value counts as null, so an unset Duration calls WriteAbsent.
        /// A Duration of 0.0 has a value and is written through _w0.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.MediaPositionState value)
        {
            var _v0_0 = value.Duration;
            if (_v0_0 is null) tape.WriteAbsent(); else _w0.Write(tape, _v0_0);
            var _v1_0 = value.PlaybackRate;
            if (_v1_0 is null) tape.WriteAbsent(); else _w1.Write(tape, _v1_0);
            var _v2_0 = value.Position;
            if (_v2_0 is null) tape.WriteAbsent(); else _w2.Write(tape, _v2_0);
        }

        /// <summary>
        /// Schemas come from the read handlers only, in the same order as the name arrays.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas()
            => new[] { _r0.Schema, _r1.Schema, _r2.Schema };

        /// <summary>
        /// Only slots that read back with a value are assigned. For instance, a PlaybackRate read
        /// as 1.5 sets the property, while a null read leaves it as the new instance had it.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.MediaPositionState ReadMembers(ref JSTapeReader reader)
        {
            var __result = new JalviVan.SpawnJS.JSObjects.MediaPositionState();
            var _m0 = _r0.Read(ref reader); if (_m0 is not null) __result.Duration = _m0;
            var _m1 = _r1.Read(ref reader); if (_m1 is not null) __result.PlaybackRate = _m1;
            var _m2 = _r2.Read(ref reader); if (_m2 is not null) __result.Position = _m2;
            return __result;
        }
    }
}
