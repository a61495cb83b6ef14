#pragma warning disable
#nullable enable

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>
    /// A typed codec for <see cref="global::JalviVan.SpawnJS.JSObjects.MediaCapabilitiesInfo"/>. It writes the members
    /// .NET → JS and reads them back JS → .NET, in declaration order.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MediaCapabilitiesInfo
        : global::JalviVan.SpawnJS.JSPocoCodec<
            global::JalviVan.SpawnJS.JSObjects.MediaCapabilitiesInfo>
    {
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.Boolean> _w0 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.Boolean> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.Boolean> _w1 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.Boolean> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.Boolean> _w2 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.Boolean> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.Boolean> _r0 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.Boolean> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.Boolean> _r1 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.Boolean> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.Boolean> _r2 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.Boolean> ();

        public Codec_JalviVan_SpawnJS_JSObjects_MediaCapabilitiesInfo ()
            : base (
                new global::System.String [] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Supported" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Smooth" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "PowerEfficient" ) },
                new global::System.String [] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Supported" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Smooth" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "PowerEfficient" ) } )
        {
        }

        /// <summary>Writes the members (everything but the container's braces) into <paramref name="tape"/>.</summary>
        public override void WriteMembers (
            global::JalviVan.SpawnJS.JSTape tape,
            global::JalviVan.SpawnJS.JSObjects.MediaCapabilitiesInfo value)
        {
            {
                global::System.Boolean memberValue = value . Supported;
                _w0 . Write ( tape , memberValue );
            }
            {
                global::System.Boolean memberValue = value . Smooth;
                _w1 . Write ( tape , memberValue );
            }
            {
                global::System.Boolean memberValue = value . PowerEfficient;
                _w2 . Write ( tape , memberValue );
            }
        }

        protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas ()
        {
            return new global::JalviVan.SpawnJS.JSSchema [] { _r0 . Schema , _r1 . Schema , _r2 . Schema };
        }

        /// <summary>Reads the members in declaration order.</summary>
        public override global::JalviVan.SpawnJS.JSObjects.MediaCapabilitiesInfo ReadMembers (
            ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            global::JalviVan.SpawnJS.JSObjects.MediaCapabilitiesInfo result = new global::JalviVan.SpawnJS.JSObjects.MediaCapabilitiesInfo ();
            {
                global::System.Boolean memberValue = _r0 . Read ( ref reader );
                result . Supported = memberValue;
            }
            {
                global::System.Boolean memberValue = _r1 . Read ( ref reader );
                result . Smooth = memberValue;
            }
            {
                global::System.Boolean memberValue = _r2 . Read ( ref reader );
                result . PowerEfficient = memberValue;
            }
            return result;
        }
    }
}
