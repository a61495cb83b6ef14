/*
 * Maps MediaMetadataInit's Title, Artist, Album and Artwork onto four positional tape slots and
 * back, using the JSPocoCodec base. The name arrays, the _w and _r handler fields, WriteMembers,
 * ReadMemberSchemas and ReadMembers all follow the order title, artist, album, artwork. That means
 * slot i names the same member everywhere. Null properties are written as absent, and a null read
 * leaves the new instance's property untouched.
 */
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MediaMetadataInit : JSPocoCodec<JalviVan.SpawnJS.JSObjects.MediaMetadataInit>
    {
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _w1 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _w2 = new JSPocoMember<string>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.MediaImage[]> _w3 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.MediaImage[]>();
        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r1 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r2 = new JSPocoMember<string>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.MediaImage[]> _r3 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.MediaImage[]>();

        /// <summary>
        /// The names are written out literally in their camelCase forms rather than converted at
        /// run time. Both arrays must keep the slot order used by the methods below.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_MediaMetadataInit() : base(
            new string[] { "title", "artist", "album", "artwork" },
            new string[] { "title", "artist", "album", "artwork" })
        { }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.MediaMetadataInit value)
        {
            var _v0_0 = value.Title;
            if (_v0_0 is null) tape.WriteAbsent(); else _w0.Write(tape, _v0_0);
            var _v1_0 = value.Artist;
            if (_v1_0 is null) tape.WriteAbsent(); else _w1.Write(tape, _v1_0);
            var _v2_0 = value.Album;
            if (_v2_0 is null) tape.WriteAbsent(); else _w2.Write(tape, _v2_0);
            var _v3_0 = value.Artwork;
            // Artwork is a MediaImage array: a null array goes out as absent, while an empty array
            // is not null and is still passed to _w3.
            if (_v3_0 is null) tape.WriteAbsent(); else _w3.Write(tape, _v3_0);
        }

        protected override JSSchema[] ReadMemberSchemas()
            => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };

        /// <summary>
        /// Reads the four slots in write order, assigning each property only when its read result
        /// is non-null.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.MediaMetadataInit ReadMembers(ref JSTapeReader reader)
        {
            var __result = new JalviVan.SpawnJS.JSObjects.MediaMetadataInit();
            var _m0 = _r0.Read(ref reader); if (_m0 is not null) __result.Title = _m0;
            var _m1 = _r1.Read(ref reader); if (_m1 is not null) __result.Artist = _m1;
            var _m2 = _r2.Read(ref reader); if (_m2 is not null) __result.Album = _m2;
            var _m3 = _r3.Read(ref reader); if (_m3 is not null) __result.Artwork = _m3;
            return __result;
        }
    }
}
