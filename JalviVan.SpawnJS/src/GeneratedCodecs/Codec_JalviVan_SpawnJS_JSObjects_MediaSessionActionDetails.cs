/*
 * Carries MediaSessionActionDetails across a JSTape as four ordered slots: action, seekOffset,
 * seekTime and fastSeek. It has separate write and read handlers per slot and name arrays in slot
 * order, like the other member codecs. On the write side, though, it treats the Action string
 * differently from the three optional members.
 */
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MediaSessionActionDetails : JSPocoCodec<JalviVan.SpawnJS.JSObjects.MediaSessionActionDetails>
    {
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();
        private readonly JSPocoMember<System.Nullable<double>> _w1 = new JSPocoMember<System.Nullable<double>>();
        private readonly JSPocoMember<System.Nullable<double>> _w2 = new JSPocoMember<System.Nullable<double>>();
        private readonly JSPocoMember<System.Nullable<bool>> _w3 = new JSPocoMember<System.Nullable<bool>>();
        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();
        private readonly JSPocoMember<System.Nullable<double>> _r1 = new JSPocoMember<System.Nullable<double>>();
        private readonly JSPocoMember<System.Nullable<double>> _r2 = new JSPocoMember<System.Nullable<double>>();
        private readonly JSPocoMember<System.Nullable<bool>> _r3 = new JSPocoMember<System.Nullable<bool>>();

        public Codec_JalviVan_SpawnJS_JSObjects_MediaSessionActionDetails() : base(
            new string[] { "action", "seekOffset", "seekTime", "fastSeek" },
            new string[] { "action", "seekOffset", "seekTime", "fastSeek" })
        { }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.MediaSessionActionDetails value)
        {
            var _v0_0 = value.Action;
            // Unlike the three members below, a null Action is written with WriteNull rather than
            // WriteAbsent. The read side makes no such distinction and skips the assignment for
            // any null result.
            if (_v0_0 is null) tape.WriteNull(); else _w0.Write(tape, _v0_0);
            var _v1_0 = value.SeekOffset;
            if (_v1_0 is null) tape.WriteAbsent(); else _w1.Write(tape, _v1_0);
            var _v2_0 = value.SeekTime;
            if (_v2_0 is null) tape.WriteAbsent(); else _w2.Write(tape, _v2_0);
            var _v3_0 = value.FastSeek;
            // FastSeek is a nullable bool: false has a value and is written, and only an unset
            // value goes out as absent.
            if (_v3_0 is null) tape.WriteAbsent(); else _w3.Write(tape, _v3_0);
        }

        protected override JSSchema[] ReadMemberSchemas()
            => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };

        /// <summary>
        /// Reads the four slots in write order into a fresh instance, setting each property only
        /// when its result is non-null, Action included.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.MediaSessionActionDetails ReadMembers(ref JSTapeReader reader)
        {
            var __result = new JalviVan.SpawnJS.JSObjects.MediaSessionActionDetails();
            var _m0 = _r0.Read(ref reader); if (_m0 is not null) __result.Action = _m0;
            var _m1 = _r1.Read(ref reader); if (_m1 is not null) __result.SeekOffset = _m1;
            var _m2 = _r2.Read(ref reader); if (_m2 is not null) __result.SeekTime = _m2;
            var _m3 = _r3.Read(ref reader); if (_m3 is not null) __result.FastSeek = _m3;
            return __result;
        }
    }
}
