/*
 * Converts a PaymentOptions object to and from the tape format. WriteMembers handles four nullable
 * flags and the ShippingType string, and ReadMembers rebuilds the object from them. Both walk the
 * members in the order of the name arrays given to the base, and ReadMemberSchemas lists the read
 * schemas in that same order.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_PaymentOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.PaymentOptions>
    {
        /// <summary>
        /// The flags are bool?, so `is null` below means "no value". A false flag is still written
        /// as a value, while only a missing one becomes absent.
        /// </summary>
        private readonly JSPocoMember<Nullable<bool>> _w0 = new();
        private readonly JSPocoMember<Nullable<bool>> _w1 = new();
        private readonly JSPocoMember<Nullable<bool>> _w2 = new();
        private readonly JSPocoMember<Nullable<bool>> _w3 = new();
        private readonly JSPocoMember<string> _w4 = new();
        private readonly JSPocoMember<Nullable<bool>> _r0 = new();
        private readonly JSPocoMember<Nullable<bool>> _r1 = new();
        private readonly JSPocoMember<Nullable<bool>> _r2 = new();
        private readonly JSPocoMember<Nullable<bool>> _r3 = new();
        private readonly JSPocoMember<string> _r4 = new();
        /// <summary>
        /// The five names here are "requestPayerName", "requestPayerEmail", "requestPayerPhone",
        /// "requestShipping" and "shippingType". Each index matches _w and _r of the same number,
        /// so a new member needs an entry in both arrays plus a write, a read and a schema at the
        /// same position.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_PaymentOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("RequestPayerName"), JsonNamingPolicy.CamelCase.ConvertName("RequestPayerEmail"), JsonNamingPolicy.CamelCase.ConvertName("RequestPayerPhone"), JsonNamingPolicy.CamelCase.ConvertName("RequestShipping"), JsonNamingPolicy.CamelCase.ConvertName("ShippingType") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("RequestPayerName"), JsonNamingPolicy.CamelCase.ConvertName("RequestPayerEmail"), JsonNamingPolicy.CamelCase.ConvertName("RequestPayerPhone"), JsonNamingPolicy.CamelCase.ConvertName("RequestShipping"), JsonNamingPolicy.CamelCase.ConvertName("ShippingType") }) { }
        /// <summary>
        /// For example, RequestShipping = false goes out through _w3 as a value, while
        /// RequestShipping = null produces tape.WriteAbsent() in slot 3. The other slots are still
        /// written in order, so positions do not shift.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.PaymentOptions value)
        {
            { var __v = value.RequestPayerName; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.RequestPayerEmail; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.RequestPayerPhone; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.RequestShipping; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
            { var __v = value.ShippingType; if (__v is null) { tape.WriteAbsent(); } else { _w4.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.PaymentOptions ReadMembers(ref JSTapeReader reader)
        {
            // Each read member that returns null, for instance for an absent flag, skips its
            // assignment, so the property keeps the constructor's value.
            var value = new global::JalviVan.SpawnJS.JSObjects.PaymentOptions();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.RequestPayerName = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.RequestPayerEmail = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.RequestPayerPhone = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.RequestShipping = __raw; } }
            { var __raw = _r4.Read(ref reader); if (__raw is not null) { value.ShippingType = __raw; } }
            return value;
        }
    }
}
