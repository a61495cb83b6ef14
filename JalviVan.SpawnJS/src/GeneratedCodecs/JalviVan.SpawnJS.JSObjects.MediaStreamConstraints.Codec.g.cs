#pragma warning disable
#nullable enable

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>
    /// A typed codec for <see cref="global::JalviVan.SpawnJS.JSObjects.MediaStreamConstraints"/>. It writes the members
    /// .NET → JS and reads them back JS → .NET, in declaration order.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MediaStreamConstraints
        : global::JalviVan.SpawnJS.JSPocoCodec<
            global::JalviVan.SpawnJS.JSObjects.MediaStreamConstraints>
    {
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints>> _w0 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints>> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints>> _w1 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints>> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints>> _r0 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints>> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints>> _r1 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints>> ();

        public Codec_JalviVan_SpawnJS_JSObjects_MediaStreamConstraints ()
            : base (
                new global::System.String [] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Video" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Audio" ) },
                new global::System.String [] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Video" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Audio" ) } )
        {
        }

        /// <summary>Writes the members (everything but the container's braces) into <paramref name="tape"/>; a null member is written as absent.</summary>
        public override void WriteMembers (
            global::JalviVan.SpawnJS.JSTape tape,
            global::JalviVan.SpawnJS.JSObjects.MediaStreamConstraints value)
        {
            {
                global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints> memberValue = value . Video;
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
                global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints> memberValue = value . Audio;
                if ( memberValue == null )
                {
                    tape . WriteAbsent ();
                }
                else
                {
                    _w1 . Write ( tape , memberValue );
                }
            }
        }

        protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas ()
        {
            return new global::JalviVan.SpawnJS.JSSchema [] { _r0 . Schema , _r1 . Schema };
        }

        /// <summary>Reads the members in declaration order; a null member leaves the property at its default.</summary>
        public override global::JalviVan.SpawnJS.JSObjects.MediaStreamConstraints ReadMembers (
            ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            global::JalviVan.SpawnJS.JSObjects.MediaStreamConstraints result = new global::JalviVan.SpawnJS.JSObjects.MediaStreamConstraints ();
            {
                global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints> memberValue = _r0 . Read ( ref reader );
                if ( memberValue != null )
                {
                    result . Video = memberValue;
                }
            }
            {
                global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints> memberValue = _r1 . Read ( ref reader );
                if ( memberValue != null )
                {
                    result . Audio = memberValue;
                }
            }
            return result;
        }
    }
}
