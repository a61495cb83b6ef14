#pragma warning disable
#nullable enable

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>
    /// A typed codec for <see cref="global::JalviVan.SpawnJS.JSObjects.DecodingConfiguration"/>. It writes the members
    /// .NET → JS and reads them back JS → .NET, in declaration order.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_DecodingConfiguration
        : global::JalviVan.SpawnJS.JSPocoCodec<
            global::JalviVan.SpawnJS.JSObjects.DecodingConfiguration>
    {
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.String> _w0 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.String> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.JSObjects.EncodingConfigurationAudio> _w1 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.JSObjects.EncodingConfigurationAudio> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.JSObjects.EncodingConfigurationVideo> _w2 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.JSObjects.EncodingConfigurationVideo> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.String> _r0 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.String> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.JSObjects.EncodingConfigurationAudio> _r1 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.JSObjects.EncodingConfigurationAudio> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.JSObjects.EncodingConfigurationVideo> _r2 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.JSObjects.EncodingConfigurationVideo> ();

        public Codec_JalviVan_SpawnJS_JSObjects_DecodingConfiguration ()
            : base (
                new global::System.String [] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Type" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Audio" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Video" ) },
                new global::System.String [] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Type" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Audio" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Video" ) } )
        {
        }

        /// <summary>Writes the members (everything but the container's braces) into <paramref name="tape"/>; a null member is written as absent.</summary>
        public override void WriteMembers (
            global::JalviVan.SpawnJS.JSTape tape,
            global::JalviVan.SpawnJS.JSObjects.DecodingConfiguration value)
        {
            {
                global::System.String memberValue = value . Type;
                if ( memberValue == null )
                {
                    tape . WriteAbsent ();
                }
                else
                {
                    _w0 . Write ( tape , memberValue );
                }
            }
            {
                global::JalviVan.SpawnJS.JSObjects.EncodingConfigurationAudio memberValue = value . Audio;
                if ( memberValue == null )
                {
                    tape . WriteAbsent ();
                }
                else
                {
                    _w1 . Write ( tape , memberValue );
                }
            }
            {
                global::JalviVan.SpawnJS.JSObjects.EncodingConfigurationVideo memberValue = value . Video;
                if ( memberValue == null )
                {
                    tape . WriteAbsent ();
                }
                else
                {
                    _w2 . Write ( tape , memberValue );
                }
            }
        }

        protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas ()
        {
            return new global::JalviVan.SpawnJS.JSSchema [] { _r0 . Schema , _r1 . Schema , _r2 . Schema };
        }

        /// <summary>Reads the members in declaration order; a null member leaves the property at its default.</summary>
        public override global::JalviVan.SpawnJS.JSObjects.DecodingConfiguration ReadMembers (
            ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            global::JalviVan.SpawnJS.JSObjects.DecodingConfiguration result = new global::JalviVan.SpawnJS.JSObjects.DecodingConfiguration ();
            {
                global::System.String memberValue = _r0 . Read ( ref reader );
                if ( memberValue != null )
                {
                    result . Type = memberValue;
                }
            }
            {
                global::JalviVan.SpawnJS.JSObjects.EncodingConfigurationAudio memberValue = _r1 . Read ( ref reader );
                if ( memberValue != null )
                {
                    result . Audio = memberValue;
                }
            }
            {
                global::JalviVan.SpawnJS.JSObjects.EncodingConfigurationVideo memberValue = _r2 . Read ( ref reader );
                if ( memberValue != null )
                {
                    result . Video = memberValue;
                }
            }
            return result;
        }
    }
}
