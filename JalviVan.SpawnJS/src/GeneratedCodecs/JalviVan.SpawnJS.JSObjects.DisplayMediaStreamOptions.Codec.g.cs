#pragma warning disable
#nullable enable

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>
    /// A typed codec for <see cref="global::JalviVan.SpawnJS.JSObjects.DisplayMediaStreamOptions"/>. It writes the members
    /// .NET → JS and reads them back JS → .NET, in declaration order.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_DisplayMediaStreamOptions
        : global::JalviVan.SpawnJS.JSPocoCodec<
            global::JalviVan.SpawnJS.JSObjects.DisplayMediaStreamOptions>
    {
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.JSObjects.CaptureController> _w0 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.JSObjects.CaptureController> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.MonitorTypeSurfacesEnum>> _w1 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.MonitorTypeSurfacesEnum>> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SelfCapturePreferenceEnum>> _w2 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SelfCapturePreferenceEnum>> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SurfaceSwitchingPreferenceEnum>> _w3 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SurfaceSwitchingPreferenceEnum>> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SystemAudioPreferenceEnum>> _w4 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SystemAudioPreferenceEnum>> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.Boolean?> _w5 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.Boolean?> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints>> _w6 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints>> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints>> _w7 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints>> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.JSObjects.CaptureController> _r0 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.JSObjects.CaptureController> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.MonitorTypeSurfacesEnum>> _r1 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.MonitorTypeSurfacesEnum>> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SelfCapturePreferenceEnum>> _r2 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SelfCapturePreferenceEnum>> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SurfaceSwitchingPreferenceEnum>> _r3 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SurfaceSwitchingPreferenceEnum>> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SystemAudioPreferenceEnum>> _r4 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SystemAudioPreferenceEnum>> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::System.Boolean?> _r5 = new global::JalviVan.SpawnJS.JSPocoMember<global::System.Boolean?> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints>> _r6 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints>> ();
        private readonly global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints>> _r7 = new global::JalviVan.SpawnJS.JSPocoMember<global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints>> ();

        public Codec_JalviVan_SpawnJS_JSObjects_DisplayMediaStreamOptions ()
            : base (
                new global::System.String [] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Controller" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "MonitorTypeSurfaces" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "SelfBrowserSurface" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "SurfaceSwitching" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "SystemAudio" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "PreferCurrentTab" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Video" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Audio" ) },
                new global::System.String [] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Controller" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "MonitorTypeSurfaces" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "SelfBrowserSurface" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "SurfaceSwitching" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "SystemAudio" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "PreferCurrentTab" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Video" ) ,global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName ( "Audio" ) } )
        {
        }

        /// <summary>Writes the members (everything but the container's braces) into <paramref name="tape"/>; a null member is written as absent.</summary>
        public override void WriteMembers (
            global::JalviVan.SpawnJS.JSTape tape,
            global::JalviVan.SpawnJS.JSObjects.DisplayMediaStreamOptions value)
        {
            {
                global::JalviVan.SpawnJS.JSObjects.CaptureController memberValue = value . Controller;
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
                global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.MonitorTypeSurfacesEnum> memberValue = value . MonitorTypeSurfaces;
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
                global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SelfCapturePreferenceEnum> memberValue = value . SelfBrowserSurface;
                if ( memberValue == null )
                {
                    tape . WriteAbsent ();
                }
                else
                {
                    _w2 . Write ( tape , memberValue );
                }
            }
            {
                global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SurfaceSwitchingPreferenceEnum> memberValue = value . SurfaceSwitching;
                if ( memberValue == null )
                {
                    tape . WriteAbsent ();
                }
                else
                {
                    _w3 . Write ( tape , memberValue );
                }
            }
            {
                global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SystemAudioPreferenceEnum> memberValue = value . SystemAudio;
                if ( memberValue == null )
                {
                    tape . WriteAbsent ();
                }
                else
                {
                    _w4 . Write ( tape , memberValue );
                }
            }
            {
                global::System.Boolean? memberValue = value . PreferCurrentTab;
                if ( ! memberValue . HasValue )
                {
                    tape . WriteAbsent ();
                }
                else
                {
                    _w5 . Write ( tape , memberValue );
                }
            }
            {
                global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints> memberValue = value . Video;
                if ( memberValue == null )
                {
                    tape . WriteAbsent ();
                }
                else
                {
                    _w6 . Write ( tape , memberValue );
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
                    _w7 . Write ( tape , memberValue );
                }
            }
        }

        protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas ()
        {
            return new global::JalviVan.SpawnJS.JSSchema [] { _r0 . Schema , _r1 . Schema , _r2 . Schema , _r3 . Schema , _r4 . Schema , _r5 . Schema , _r6 . Schema , _r7 . Schema };
        }

        /// <summary>Reads the members in declaration order; a null member leaves the property at its default.</summary>
        public override global::JalviVan.SpawnJS.JSObjects.DisplayMediaStreamOptions ReadMembers (
            ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            global::JalviVan.SpawnJS.JSObjects.DisplayMediaStreamOptions result = new global::JalviVan.SpawnJS.JSObjects.DisplayMediaStreamOptions ();
            {
                global::JalviVan.SpawnJS.JSObjects.CaptureController memberValue = _r0 . Read ( ref reader );
                if ( memberValue != null )
                {
                    result . Controller = memberValue;
                }
            }
            {
                global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.MonitorTypeSurfacesEnum> memberValue = _r1 . Read ( ref reader );
                if ( memberValue != null )
                {
                    result . MonitorTypeSurfaces = memberValue;
                }
            }
            {
                global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SelfCapturePreferenceEnum> memberValue = _r2 . Read ( ref reader );
                if ( memberValue != null )
                {
                    result . SelfBrowserSurface = memberValue;
                }
            }
            {
                global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SurfaceSwitchingPreferenceEnum> memberValue = _r3 . Read ( ref reader );
                if ( memberValue != null )
                {
                    result . SurfaceSwitching = memberValue;
                }
            }
            {
                global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.SystemAudioPreferenceEnum> memberValue = _r4 . Read ( ref reader );
                if ( memberValue != null )
                {
                    result . SystemAudio = memberValue;
                }
            }
            {
                global::System.Boolean? memberValue = _r5 . Read ( ref reader );
                if ( memberValue . HasValue )
                {
                    result . PreferCurrentTab = memberValue;
                }
            }
            {
                global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints> memberValue = _r6 . Read ( ref reader );
                if ( memberValue != null )
                {
                    result . Video = memberValue;
                }
            }
            {
                global::JalviVan.SpawnJS.Union<global::System.Boolean,global::JalviVan.SpawnJS.JSObjects.MediaTrackConstraints> memberValue = _r7 . Read ( ref reader );
                if ( memberValue != null )
                {
                    result . Audio = memberValue;
                }
            }
            return result;
        }
    }
}
