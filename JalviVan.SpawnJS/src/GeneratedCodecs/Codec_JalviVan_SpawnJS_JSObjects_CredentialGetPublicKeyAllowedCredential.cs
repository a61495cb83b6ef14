/*
 * Converts a CredentialGetPublicKeyAllowedCredential to and from a JSTape record with members id,
 * transports and type, written and read in that order. The read side builds the instance through
 * Construct. It then assigns only the members that came back non-null.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Runtime.CompilerServices;

namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed unsafe class Codec_JalviVan_SpawnJS_JSObjects_CredentialGetPublicKeyAllowedCredential : JSPocoCodec<CredentialGetPublicKeyAllowedCredential>
{
    /// <summary>
    /// Binds to the type's parameterless constructor through UnsafeAccessor, so ReadMembers can
    /// create instances even when that constructor is not accessible from here.
    /// </summary>
    [UnsafeAccessor(UnsafeAccessorKind.Constructor)]
    private static extern CredentialGetPublicKeyAllowedCredential Construct();

    private readonly JSPocoMember<Union<ArrayBuffer, TypedArray, DataView, byte[]>> _w0 = new();
    private readonly JSPocoMember<System.Collections.Generic.List<string>> _w1 = new();
    private readonly JSPocoMember<string> _w2 = new();

    private readonly JSPocoMember<Union<ArrayBuffer, TypedArray, DataView, byte[]>> _r0 = new();
    private readonly JSPocoMember<System.Collections.Generic.List<string>> _r1 = new();
    private readonly JSPocoMember<string> _r2 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_CredentialGetPublicKeyAllowedCredential()
        : base(new[] { "id", "transports", "type" }, 
               new[] { "id", "transports", "type" })
    {
    }

    public override void WriteMembers(JSTape tape, CredentialGetPublicKeyAllowedCredential value)
    {
            var id = value.Id;
            // When id or type is missing it is written as null, whereas a missing transports list
            // is written as absent.
            if (id is null) tape.WriteNull();
            else _w0.Write(tape, id);
            var transports = value.Transports;
            if (transports is null) tape.WriteAbsent();
            else _w1.Write(tape, transports);
            var type = value.Type;
            if (type is null) tape.WriteNull();
            else _w2.Write(tape, type);
    }

    protected override JSSchema[] ReadMemberSchemas() => new JSSchema[]
    {
        _r0.Schema,
        _r1.Schema,
        _r2.Schema,
    };

    public override CredentialGetPublicKeyAllowedCredential ReadMembers(ref JSTapeReader reader)
    {
        var instance = Construct();
        var id = _r0.Read(ref reader);
        // Each member is assigned only when the read returned non-null; otherwise the value left
        // by Construct stays in place.
        if (id is not null) instance.Id = id;
        var transports = _r1.Read(ref reader);
        if (transports is not null) instance.Transports = transports;
        var type = _r2.Read(ref reader);
        if (type is not null) instance.Type = type;
        return instance;
    }
}
