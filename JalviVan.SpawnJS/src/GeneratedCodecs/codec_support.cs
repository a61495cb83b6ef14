/*
 * Converts seven option and data classes between .NET objects and a positional tape, with one
 * sealed codec class per type, each deriving from JSPocoCodec. Every codec passes its base
 * constructor two arrays of camelCase property names, and it keeps one JSPocoMember per property
 * for writing and a second set for reading. WriteMembers walks the properties in name order and
 * makes one tape or member call for each. ReadMembers consumes the reader in the same order, and
 * ReadMemberSchemas lists the read members' schemas in that order too. So when a property is
 * added, removed or reordered, the name arrays, write calls, schema array and read calls must all
 * change together.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.InteropServices.JavaScript;
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>
    /// Primary-constructor POCO codec for JalviVan.SpawnJS.JSObjects.ShareOptions. Read uses JSTapeReader; the JS object is built on-demand in <see cref="JSPocoCodec{T}.ToJS"/> only.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ShareOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.ShareOptions>
    {
        /// <summary>
        /// Writers for Url, Text, Title and Files, used in that order by WriteMembers. Index N of
        /// this set pairs with the Nth name passed to the base constructor.
        /// </summary>
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _w2 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.File[]> _w3 = new();

        /// <summary>
        /// Readers for the same four properties, in the same order. Their Schema values feed
        /// ReadMemberSchemas, and their Read calls must consume the reader in exactly this
        /// sequence.
        /// </summary>
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<string> _r2 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.File[]> _r3 = new();

        /// <summary>
        /// Both arrays hold the camelCase form of each property name, so "Url" becomes "url" and
        /// "Files" becomes "files". The two arrays are identical here, and their order sets the
        /// slot each property occupies.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_ShareOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Url"), JsonNamingPolicy.CamelCase.ConvertName("Text"), JsonNamingPolicy.CamelCase.ConvertName("Title"), JsonNamingPolicy.CamelCase.ConvertName("Files") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("Url"), JsonNamingPolicy.CamelCase.ConvertName("Text"), JsonNamingPolicy.CamelCase.ConvertName("Title"), JsonNamingPolicy.CamelCase.ConvertName("Files") })
        {
        }

        /// <summary>
        /// The attribute suppresses trimming warning IL2067 for this method alone. Below it, each
        /// of the four properties makes exactly one call: WriteAbsent when the property is null, or
        /// the matching writer otherwise. Positions therefore stay aligned with the name arrays
        /// even when some options are unset.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage("AOT", "IL2067", Justification = "Writes only primitive string/number/bool property values.")]
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.ShareOptions value)
        {
            { var __v = value.Url; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Text; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.Title; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.Files; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
        }

        /// <summary>
        /// Returns one schema per property, four in all, in the same order that ReadMembers reads
        /// them.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };

        /// <summary>
        /// Starts from a new ShareOptions and reads Url, Text, Title and Files in turn. A null read
        /// result is not assigned, so that property keeps whatever the parameterless constructor
        /// gave it.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.ShareOptions ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.ShareOptions();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Url = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Text = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.Title = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.Files = __raw; } }
            return value;
        }
    }

    /// <summary>
    /// Primary-constructor POCO codec for JalviVan.SpawnJS.JSObjects.MIDIAccessOptions. Read uses JSTapeReader; the JS object is built on-demand in <see cref="JSPocoCodec{T}.ToJS"/> only.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MIDIAccessOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.MIDIAccessOptions>
    {
        /// <summary>
        /// Sysex and Software are bool?, and WriteMembers unwraps them with .Value only after the
        /// null check. The writer therefore never receives a null.
        /// </summary>
        private readonly JSPocoMember<bool?> _w0 = new();
        private readonly JSPocoMember<bool?> _w1 = new();

        /// <summary>
        /// Readers return bool?, and only a non-null result is assigned, so an absent Sysex or
        /// Software keeps the constructor's value.
        /// </summary>
        private readonly JSPocoMember<bool?> _r0 = new();
        private readonly JSPocoMember<bool?> _r1 = new();

        /// <summary>
        /// "Sysex" maps to "sysex" and "Software" to "software". These two slots fix the order of
        /// the write calls, schemas and reads below.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_MIDIAccessOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Sysex"), JsonNamingPolicy.CamelCase.ConvertName("Software") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("Sysex"), JsonNamingPolicy.CamelCase.ConvertName("Software") })
        {
        }

        /// <summary>
        /// A null Sysex or Software emits WriteAbsent; a set value such as true passes through _w0
        /// or _w1 as a plain bool.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage("AOT", "IL2067", Justification = "Writes only primitive string/number/bool property values.")]
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.MIDIAccessOptions value)
        {
            { var __v = value.Sysex; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v.Value); } }
            { var __v = value.Software; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v.Value); } }
        }

        /// <summary>
        /// Two schemas, matching the two reads in ReadMembers.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema };

        /// <summary>
        /// Reads Sysex and then Software; for example, a null result for Software leaves
        /// value.Software untouched.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.MIDIAccessOptions ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.MIDIAccessOptions();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Sysex = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Software = __raw; } }
            return value;
        }
    }

    /// <summary>
    /// Primary-constructor POCO codec for JalviVan.SpawnJS.JSObjects.NotificationOptions. Read uses JSTapeReader; the JS object is built on-demand in <see cref="JSPocoCodec{T}.ToJS"/> only.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_NotificationOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.NotificationOptions>
    {
        /// <summary>
        /// Dir is carried as an EnumString wrapping NotificationDirection rather than as a bare
        /// enum. _r0 uses the same type, so Dir is read back as that wrapper.
        /// </summary>
        private readonly JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.NotificationDirection>> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _w2 = new();
        private readonly JSPocoMember<string> _w3 = new();
        private readonly JSPocoMember<string> _w4 = new();
        private readonly JSPocoMember<string> _w5 = new();
        private readonly JSPocoMember<string> _w6 = new();
        /// <summary>
        /// Data is typed object, so this writer receives whatever object the caller stored in that
        /// property.
        /// </summary>
        private readonly JSPocoMember<object> _w7 = new();
        private readonly JSPocoMember<string> _w8 = new();
        private readonly JSPocoMember<bool?> _w9 = new();
        private readonly JSPocoMember<bool?> _w10 = new();
        /// <summary>
        /// Actions is a list of NotificationAction, and this single member writes the whole list.
        /// </summary>
        private readonly JSPocoMember<System.Collections.Generic.List<global::JalviVan.SpawnJS.JSObjects.NotificationAction>> _w11 = new();
        private readonly JSPocoMember<bool?> _w12 = new();
        /// <summary>
        /// Timestamp uses EpochDateTime, and _r13 decodes it with the same type.
        /// </summary>
        private readonly JSPocoMember<global::JalviVan.SpawnJS.EpochDateTime> _w13 = new();

        /// <summary>
        /// Readers mirror the fourteen writers one for one, with the same types in the same order.
        /// </summary>
        private readonly JSPocoMember<global::JalviVan.SpawnJS.EnumString<global::JalviVan.SpawnJS.JSObjects.NotificationDirection>> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<string> _r2 = new();
        private readonly JSPocoMember<string> _r3 = new();
        private readonly JSPocoMember<string> _r4 = new();
        private readonly JSPocoMember<string> _r5 = new();
        private readonly JSPocoMember<string> _r6 = new();
        private readonly JSPocoMember<object> _r7 = new();
        private readonly JSPocoMember<string> _r8 = new();
        private readonly JSPocoMember<bool?> _r9 = new();
        private readonly JSPocoMember<bool?> _r10 = new();
        /// <summary>
        /// Reads the whole Actions list in one call; a null result leaves Actions as the
        /// constructor set it.
        /// </summary>
        private readonly JSPocoMember<System.Collections.Generic.List<global::JalviVan.SpawnJS.JSObjects.NotificationAction>> _r11 = new();
        private readonly JSPocoMember<bool?> _r12 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.EpochDateTime> _r13 = new();

        /// <summary>
        /// Fourteen names in slot order. For example, "Dir" becomes "dir", "RequireInteraction"
        /// becomes "requireInteraction" and "Timestamp" becomes "timestamp".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_NotificationOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Dir"), JsonNamingPolicy.CamelCase.ConvertName("Lang"), JsonNamingPolicy.CamelCase.ConvertName("Badge"), JsonNamingPolicy.CamelCase.ConvertName("Body"), JsonNamingPolicy.CamelCase.ConvertName("Tag"), JsonNamingPolicy.CamelCase.ConvertName("Icon"), JsonNamingPolicy.CamelCase.ConvertName("Image"), JsonNamingPolicy.CamelCase.ConvertName("Data"), JsonNamingPolicy.CamelCase.ConvertName("Vibrate"), JsonNamingPolicy.CamelCase.ConvertName("Remotify"), JsonNamingPolicy.CamelCase.ConvertName("RequireInteraction"), JsonNamingPolicy.CamelCase.ConvertName("Actions"), JsonNamingPolicy.CamelCase.ConvertName("Silent"), JsonNamingPolicy.CamelCase.ConvertName("Timestamp") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("Dir"), JsonNamingPolicy.CamelCase.ConvertName("Lang"), JsonNamingPolicy.CamelCase.ConvertName("Badge"), JsonNamingPolicy.CamelCase.ConvertName("Body"), JsonNamingPolicy.CamelCase.ConvertName("Tag"), JsonNamingPolicy.CamelCase.ConvertName("Icon"), JsonNamingPolicy.CamelCase.ConvertName("Image"), JsonNamingPolicy.CamelCase.ConvertName("Data"), JsonNamingPolicy.CamelCase.ConvertName("Vibrate"), JsonNamingPolicy.CamelCase.ConvertName("Remotify"), JsonNamingPolicy.CamelCase.ConvertName("RequireInteraction"), JsonNamingPolicy.CamelCase.ConvertName("Actions"), JsonNamingPolicy.CamelCase.ConvertName("Silent"), JsonNamingPolicy.CamelCase.ConvertName("Timestamp") })
        {
        }

        /// <summary>
        /// Each of the fourteen properties yields one tape call. Remotify, RequireInteraction and
        /// Silent are bool? and are unwrapped with .Value, while the other properties pass through
        /// as they are. Dir and Timestamp are also tested with is null, so their wrapper types must
        /// be able to hold null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage("AOT", "IL2067", Justification = "Writes only string/number/bool/array primitives and POCO codecs.")]
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.NotificationOptions value)
        {
            { var __v = value.Dir; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Lang; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.Badge; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.Body; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
            { var __v = value.Tag; if (__v is null) { tape.WriteAbsent(); } else { _w4.Write(tape, __v); } }
            { var __v = value.Icon; if (__v is null) { tape.WriteAbsent(); } else { _w5.Write(tape, __v); } }
            { var __v = value.Image; if (__v is null) { tape.WriteAbsent(); } else { _w6.Write(tape, __v); } }
            { var __v = value.Data; if (__v is null) { tape.WriteAbsent(); } else { _w7.Write(tape, __v); } }
            { var __v = value.Vibrate; if (__v is null) { tape.WriteAbsent(); } else { _w8.Write(tape, __v); } }
            { var __v = value.Remotify; if (__v is null) { tape.WriteAbsent(); } else { _w9.Write(tape, __v.Value); } }
            { var __v = value.RequireInteraction; if (__v is null) { tape.WriteAbsent(); } else { _w10.Write(tape, __v.Value); } }
            { var __v = value.Actions; if (__v is null) { tape.WriteAbsent(); } else { _w11.Write(tape, __v); } }
            { var __v = value.Silent; if (__v is null) { tape.WriteAbsent(); } else { _w12.Write(tape, __v.Value); } }
            { var __v = value.Timestamp; if (__v is null) { tape.WriteAbsent(); } else { _w13.Write(tape, __v); } }
        }

        /// <summary>
        /// Fourteen schemas, index-aligned with the constructor's names and with the read order in
        /// ReadMembers.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema, _r8.Schema, _r9.Schema, _r10.Schema, _r11.Schema, _r12.Schema, _r13.Schema };

        /// <summary>
        /// Every one of the fourteen read results is tested for null before assignment. A
        /// notification read with only "body" present therefore keeps constructor values for the
        /// other thirteen properties.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.NotificationOptions ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.NotificationOptions();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Dir = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Lang = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.Badge = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.Body = __raw; } }
            { var __raw = _r4.Read(ref reader); if (__raw is not null) { value.Tag = __raw; } }
            { var __raw = _r5.Read(ref reader); if (__raw is not null) { value.Icon = __raw; } }
            { var __raw = _r6.Read(ref reader); if (__raw is not null) { value.Image = __raw; } }
            { var __raw = _r7.Read(ref reader); if (__raw is not null) { value.Data = __raw; } }
            { var __raw = _r8.Read(ref reader); if (__raw is not null) { value.Vibrate = __raw; } }
            { var __raw = _r9.Read(ref reader); if (__raw is not null) { value.Remotify = __raw; } }
            { var __raw = _r10.Read(ref reader); if (__raw is not null) { value.RequireInteraction = __raw; } }
            { var __raw = _r11.Read(ref reader); if (__raw is not null) { value.Actions = __raw; } }
            { var __raw = _r12.Read(ref reader); if (__raw is not null) { value.Silent = __raw; } }
            { var __raw = _r13.Read(ref reader); if (__raw is not null) { value.Timestamp = __raw; } }
            return value;
        }
    }

    /// <summary>
    /// Primary-constructor POCO codec for JalviVan.SpawnJS.JSObjects.PasswordCredentialData. Read uses JSTapeReader; the JS object is built on-demand in <see cref="JSPocoCodec{T}.ToJS"/> only.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_PasswordCredentialData : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.PasswordCredentialData>
    {
        /// <summary>
        /// Writers for Id, IconURL, Name and Password, in that order.
        /// </summary>
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _w2 = new();
        private readonly JSPocoMember<string> _w3 = new();

        /// <summary>
        /// Readers for the same four properties; all four are strings.
        /// </summary>
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<string> _r2 = new();
        private readonly JSPocoMember<string> _r3 = new();

        /// <summary>
        /// "IconURL" converts to "iconURL": only the leading capital is lowered, because the next
        /// character is lowercase. "Id" likewise becomes "id".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_PasswordCredentialData() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Id"), JsonNamingPolicy.CamelCase.ConvertName("IconURL"), JsonNamingPolicy.CamelCase.ConvertName("Name"), JsonNamingPolicy.CamelCase.ConvertName("Password") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("Id"), JsonNamingPolicy.CamelCase.ConvertName("IconURL"), JsonNamingPolicy.CamelCase.ConvertName("Name"), JsonNamingPolicy.CamelCase.ConvertName("Password") })
        {
        }

        /// <summary>
        /// A null Id or Password is written with WriteNull, while a null IconURL or Name is written
        /// with WriteAbsent. The tape therefore receives a different call for the first pair than
        /// for the second.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage("AOT", "IL2067", Justification = "Writes only primitive string/number/bool property values.")]
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.PasswordCredentialData value)
        {
            { var __v = value.Id; if (__v is null) { tape.WriteNull(); } else { _w0.Write(tape, __v); } }
            { var __v = value.IconURL; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.Name; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.Password; if (__v is null) { tape.WriteNull(); } else { _w3.Write(tape, __v); } }
        }

        /// <summary>
        /// Four schemas, matching the four reads below.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };

        /// <summary>
        /// Reads Id, IconURL, Name and Password in that order, assigning only non-null results onto
        /// a new PasswordCredentialData.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.PasswordCredentialData ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.PasswordCredentialData();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Id = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.IconURL = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.Name = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.Password = __raw; } }
            return value;
        }
    }

    /// <summary>
    /// Primary-constructor POCO codec for JalviVan.SpawnJS.JSObjects.PaymentItem. Read uses JSTapeReader; the JS object is built on-demand in <see cref="JSPocoCodec{T}.ToJS"/> only.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_PaymentItem : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.PaymentItem>
    {
        /// <summary>
        /// Label is a string, and a null label is written with WriteNull.
        /// </summary>
        private readonly JSPocoMember<string> _w0 = new();
        /// <summary>
        /// Amount is a nested PaymentCurrencyAmount handled by this member as one value.
        /// </summary>
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.PaymentCurrencyAmount> _w1 = new();
        /// <summary>
        /// Pending is a plain bool, so unlike the other members it has no null branch when writing
        /// or reading.
        /// </summary>
        private readonly JSPocoMember<bool> _w2 = new();

        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.PaymentCurrencyAmount> _r1 = new();
        private readonly JSPocoMember<bool> _r2 = new();

        /// <summary>
        /// "Label", "Amount" and "Pending" become "label", "amount" and "pending".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_PaymentItem() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Label"), JsonNamingPolicy.CamelCase.ConvertName("Amount"), JsonNamingPolicy.CamelCase.ConvertName("Pending") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("Label"), JsonNamingPolicy.CamelCase.ConvertName("Amount"), JsonNamingPolicy.CamelCase.ConvertName("Pending") })
        {
        }

        /// <summary>
        /// Label and Amount go through WriteNull when null. Pending is always written with its
        /// current value, so false produces an entry rather than being skipped.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage("AOT", "IL2067", Justification = "Writes only primitive string/number/bool property values.")]
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.PaymentItem value)
        {
            { var __v = value.Label; if (__v is null) { tape.WriteNull(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Amount; if (__v is null) { tape.WriteNull(); } else { _w1.Write(tape, __v); } }
            { _w2.Write(tape, value.Pending); }
        }

        /// <summary>
        /// Three schemas, in the order Label, Amount, Pending.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };

        /// <summary>
        /// Label and Amount are assigned only when non-null. Pending is assigned whatever _r2
        /// returns with no test, so the read always replaces the constructor's value for Pending.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.PaymentItem ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.PaymentItem();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Label = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Amount = __raw; } }
            { var __v = _r2.Read(ref reader); value.Pending = __v; }
            return value;
        }
    }

    /// <summary>
    /// Primary-constructor POCO codec for JalviVan.SpawnJS.JSObjects.PaymentCurrencyAmount. Read uses JSTapeReader; the JS object is built on-demand in <see cref="JSPocoCodec{T}.ToJS"/> only.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_PaymentCurrencyAmount : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.PaymentCurrencyAmount>
    {
        /// <summary>
        /// Writers for Currency and Value, in that order.
        /// </summary>
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();

        /// <summary>
        /// Readers for Currency and Value, in the same order as the writers.
        /// </summary>
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();

        /// <summary>
        /// "Currency" becomes "currency" and "Value" becomes "value".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_PaymentCurrencyAmount() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Currency"), JsonNamingPolicy.CamelCase.ConvertName("Value") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("Currency"), JsonNamingPolicy.CamelCase.ConvertName("Value") })
        {
        }

        /// <summary>
        /// Both properties use WriteNull when null, never WriteAbsent.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage("AOT", "IL2067", Justification = "Writes only primitive string/number/bool property values.")]
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.PaymentCurrencyAmount value)
        {
            { var __v = value.Currency; if (__v is null) { tape.WriteNull(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Value; if (__v is null) { tape.WriteNull(); } else { _w1.Write(tape, __v); } }
        }

        /// <summary>
        /// Two schemas, in the order Currency, Value.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema };

        /// <summary>
        /// value.Value below sets the Value property on the local object named value; only non-null
        /// reads are assigned.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.PaymentCurrencyAmount ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.PaymentCurrencyAmount();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Currency = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Value = __raw; } }
            return value;
        }
    }

    /// <summary>
    /// Primary-constructor POCO codec for JalviVan.SpawnJS.JSObjects.PaymentDetailsInit. Read uses JSTapeReader; the JS object is built on-demand in <see cref="JSPocoCodec{T}.ToJS"/> only.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_PaymentDetailsInit : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.PaymentDetailsInit>
    {
        /// <summary>
        /// Id is written with WriteAbsent when null, unlike PaymentCurrencyAmount's properties.
        /// </summary>
        private readonly JSPocoMember<string> _w0 = new();
        /// <summary>
        /// Total is a single PaymentItem.
        /// </summary>
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.PaymentItem> _w1 = new();
        /// <summary>
        /// DisplayItems is a list of PaymentItem, and this member writes the list whole.
        /// </summary>
        private readonly JSPocoMember<System.Collections.Generic.List<global::JalviVan.SpawnJS.JSObjects.PaymentItem>> _w2 = new();

        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.PaymentItem> _r1 = new();
        private readonly JSPocoMember<System.Collections.Generic.List<global::JalviVan.SpawnJS.JSObjects.PaymentItem>> _r2 = new();

        /// <summary>
        /// "Id", "Total" and "DisplayItems" become "id", "total" and "displayItems".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_PaymentDetailsInit() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Id"), JsonNamingPolicy.CamelCase.ConvertName("Total"), JsonNamingPolicy.CamelCase.ConvertName("DisplayItems") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("Id"), JsonNamingPolicy.CamelCase.ConvertName("Total"), JsonNamingPolicy.CamelCase.ConvertName("DisplayItems") })
        {
        }

        /// <summary>
        /// All three properties use WriteAbsent when null. This differs from PaymentItem, which
        /// writes WriteNull for its label and amount.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage("AOT", "IL2067", Justification = "Writes only string/number/bool/array primitives and POCO codecs.")]
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.PaymentDetailsInit value)
        {
            { var __v = value.Id; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Total; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.DisplayItems; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
        }

        /// <summary>
        /// Three schemas, in the order Id, Total, DisplayItems.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };

        /// <summary>
        /// Reads Id, Total and DisplayItems in turn onto a new PaymentDetailsInit. A null read for
        /// any of them leaves the constructor's value in place.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.PaymentDetailsInit ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.PaymentDetailsInit();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Id = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Total = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.DisplayItems = __raw; } }
            return value;
        }
    }
}
