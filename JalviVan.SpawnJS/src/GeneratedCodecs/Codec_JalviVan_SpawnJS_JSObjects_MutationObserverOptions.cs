/*
 * Converts a MutationObserverOptions object to and from a JSTape through seven optional members.
 * Six of them are bool? flags, and attributeFilter is a sequence of strings. The names are passed
 * as literal camelCase strings instead of going through JsonNamingPolicy. Position k in the name
 * arrays matches _wk, _rk, schema k and the k-th block of WriteMembers and ReadMembers. A null
 * member is written as absent, and a null read leaves the property at its constructor value.
 */
using System.Collections.Generic;
using System.Numerics;
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;
using System.Runtime.CompilerServices;

namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MutationObserverOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.MutationObserverOptions>
{
    private readonly JSPocoMember<bool?> _w0 = new();
    private readonly JSPocoMember<bool?> _w1 = new();
    private readonly JSPocoMember<bool?> _w2 = new();
    private readonly JSPocoMember<IEnumerable<string>> _w3 = new();
    private readonly JSPocoMember<bool?> _w4 = new();
    private readonly JSPocoMember<bool?> _w5 = new();
    private readonly JSPocoMember<bool?> _w6 = new();

    private readonly JSPocoMember<bool?> _r0 = new();
    private readonly JSPocoMember<bool?> _r1 = new();
    private readonly JSPocoMember<bool?> _r2 = new();
    private readonly JSPocoMember<IEnumerable<string>> _r3 = new();
    private readonly JSPocoMember<bool?> _r4 = new();
    private readonly JSPocoMember<bool?> _r5 = new();
    private readonly JSPocoMember<bool?> _r6 = new();

    /// <summary>
    /// The two arrays are identical and list the names in the same order as the fields. Subtree is
    /// at index 0, and attributeFilter is at index 3, where it pairs with the
    /// IEnumerable&lt;string&gt; members _w3 and _r3.
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_MutationObserverOptions() : base(
        new[] { "subtree", "childList", "attributes", "attributeFilter", "attributeOldValue", "characterData", "characterDataOldValue" },
        new[] { "subtree", "childList", "attributes", "attributeFilter", "attributeOldValue", "characterData", "characterDataOldValue" })
    {
    }

    public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.MutationObserverOptions value)
    {
        {
            bool? v = value.Subtree;
            if (v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, v); }
        }
        {
            bool? v = value.ChildList;
            if (v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, v); }
        }
        {
            bool? v = value.Attributes;
            if (v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, v); }
        }
        {
            // Only a null AttributeFilter is skipped with WriteAbsent. An empty sequence is not
            // null, so it is still handed to _w3 and written.
            IEnumerable<string> v = value.AttributeFilter;
            if (v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, v); }
        }
        {
            bool? v = value.AttributeOldValue;
            if (v is null) { tape.WriteAbsent(); } else { _w4.Write(tape, v); }
        }
        {
            bool? v = value.CharacterData;
            if (v is null) { tape.WriteAbsent(); } else { _w5.Write(tape, v); }
        }
        {
            bool? v = value.CharacterDataOldValue;
            if (v is null) { tape.WriteAbsent(); } else { _w6.Write(tape, v); }
        }
    }

    /// <summary>
    /// Returns the seven reader schemas in index order, so schema 3 belongs to attributeFilter.
    /// </summary>
    protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema };

    public override global::JalviVan.SpawnJS.JSObjects.MutationObserverOptions ReadMembers(ref JSTapeReader reader)
    {
        // Reads the seven members in the same order they were written, because the reader advances
        // with each Read.
        var value = new global::JalviVan.SpawnJS.JSObjects.MutationObserverOptions();
        {
            var v = _r0.Read(ref reader);
            if (v is not null) value.Subtree = (bool?)v;
        }
        {
            var v = _r1.Read(ref reader);
            if (v is not null) value.ChildList = (bool?)v;
        }
        {
            var v = _r2.Read(ref reader);
            if (v is not null) value.Attributes = (bool?)v;
        }
        {
            var v = _r3.Read(ref reader);
            // The cast back to IEnumerable<string> matches _r3. A null result leaves
            // AttributeFilter as the constructor left it.
            if (v is not null) value.AttributeFilter = (IEnumerable<string>)v;
        }
        {
            var v = _r4.Read(ref reader);
            if (v is not null) value.AttributeOldValue = (bool?)v;
        }
        {
            var v = _r5.Read(ref reader);
            if (v is not null) value.CharacterData = (bool?)v;
        }
        {
            var v = _r6.Read(ref reader);
            if (v is not null) value.CharacterDataOldValue = (bool?)v;
        }
        return value;
    }

}
