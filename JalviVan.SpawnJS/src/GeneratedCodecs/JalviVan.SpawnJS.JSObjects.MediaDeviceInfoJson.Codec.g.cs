#pragma warning disable
#nullable enable

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>
    /// A typed codec for <see cref="global::JalviVan.SpawnJS.JSObjects.MediaDeviceInfoJson"/>. It writes the members
    /// .NET → JS and reads them back JS → .NET, in declaration order.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MediaDeviceInfoJson
        : global::JalviVan.SpawnJS.JSPocoCodec<
            global::JalviVan.SpawnJS.JSObjects.MediaDeviceInfoJson>
    {
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.String> _w0 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.String> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.String> _w1 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.String> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.String> _w2 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.String> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.String> _w3 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.String> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.VideoFacingModeEnum>> _w4 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.VideoFacingModeEnum>> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.String> _r0 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.String> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.String> _r1 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.String> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.String> _r2 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.String> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.String> _r3 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.String> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.VideoFacingModeEnum>> _r4 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.VideoFacingModeEnum>> ();

        public Codec_JalviVan_SpawnJS_JSObjects_MediaDeviceInfoJson ()
            : base (
                new global::System.String [] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "DeviceId" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Kind" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Label" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "GroupId" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Facing" ) },
                new global::System.String [] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "DeviceId" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Kind" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Label" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "GroupId" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Facing" ) } )
        {
        }

        /// <summary>Writes the members (everything but the container's braces) into <paramref name="tape"/>; a null member is written as null.</summary>
        public override void WriteMembers (
            global::JalviVan.SpawnJS.JSTape tape,
            global::JalviVan.SpawnJS.JSObjects.MediaDeviceInfoJson value)
        {
            {
                global::System.String memberValue = value . DeviceId;
                if ( memberValue == null )
                {
                    tape . WriteNull ();
                }
                else
                {
                    _w0 . Write ( tape , memberValue );
                }
            }
            {
                global::System.String memberValue = value . Kind;
                if ( memberValue == null )
                {
                    tape . WriteNull ();
                }
                else
                {
                    _w1 . Write ( tape , memberValue );
                }
            }
            {
                global::System.String memberValue = value . Label;
                if ( memberValue == null )
                {
                    tape . WriteNull ();
                }
                else
                {
                    _w2 . Write ( tape , memberValue );
                }
            }
            {
                global::System.String memberValue = value . GroupId;
                if ( memberValue == null )
                {
                    tape . WriteNull ();
                }
                else
                {
                    _w3 . Write ( tape , memberValue );
                }
            }
            {
                global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.VideoFacingModeEnum> memberValue = value . Facing;
                if ( memberValue == null )
                {
                    tape . WriteNull ();
                }
                else
                {
                    _w4 . Write ( tape , memberValue );
                }
            }
        }

        protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas ()
        {
            return new global::JalviVan.SpawnJS.JSSchema [] { _r0 . Schema , _r1 . Schema , _r2 . Schema , _r3 . Schema , _r4 . Schema };
        }

        /// <summary>Reads the members in declaration order; a null member leaves the property at its default.</summary>
        public override global::JalviVan.SpawnJS.JSObjects.MediaDeviceInfoJson ReadMembers (
            ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            global::JalviVan.SpawnJS.JSObjects.MediaDeviceInfoJson result = new global::JalviVan.SpawnJS.JSObjects.MediaDeviceInfoJson ();
            {
                global::System.String memberValue = _r0 . Read ( ref reader );
                if ( memberValue != null )
                {
                    result . DeviceId = memberValue;
                }
            }
            {
                global::System.String memberValue = _r1 . Read ( ref reader );
                if ( memberValue != null )
                {
                    result . Kind = memberValue;
                }
            }
            {
                global::System.String memberValue = _r2 . Read ( ref reader );
                if ( memberValue != null )
                {
                    result . Label = memberValue;
                }
            }
            {
                global::System.String memberValue = _r3 . Read ( ref reader );
                if ( memberValue != null )
                {
                    result . GroupId = memberValue;
                }
            }
            {
                global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.VideoFacingModeEnum> memberValue = _r4 . Read ( ref reader );
                if ( memberValue != null )
                {
                    result . Facing = memberValue;
                }
            }
            return result;
        }
    }
}
