/*
 * Converts a PaymentValidationErrors object to and from the tape format. Error is a string, while
 * Payer and ShippingAddress are nested PayerErrors and AddressErrors objects, each handled by a
 * JSPocoMember of its own type. Writes and reads follow the same order as the names "error",
 * "payer" and "shippingAddress", and a null member is written as absent.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_PaymentValidationErrors : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.PaymentValidationErrors>
    {
        private readonly JSPocoMember<string> _w0 = new();
        /// <summary>
        /// Slots 1 and 2 carry whole objects rather than primitives. Their conversion is left to
        /// JSPocoMember of that type, and this class only decides on null versus present.
        /// </summary>
        private readonly JSPocoMember<PayerErrors> _w1 = new();
        private readonly JSPocoMember<AddressErrors> _w2 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<PayerErrors> _r1 = new();
        private readonly JSPocoMember<AddressErrors> _r2 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_PaymentValidationErrors() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Error"), JsonNamingPolicy.CamelCase.ConvertName("Payer"), JsonNamingPolicy.CamelCase.ConvertName("ShippingAddress") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Error"), JsonNamingPolicy.CamelCase.ConvertName("Payer"), JsonNamingPolicy.CamelCase.ConvertName("ShippingAddress") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.PaymentValidationErrors value)
        {
            { var __v = value.Error; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Payer; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.ShippingAddress; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
        }
        /// <summary>
        /// The schema array keeps the slot order 0, 1, 2, matching the names given to the base.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.PaymentValidationErrors ReadMembers(ref JSTapeReader reader)
        {
            // A null result from a read member leaves that property untouched on the new object.
            var value = new global::JalviVan.SpawnJS.JSObjects.PaymentValidationErrors();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Error = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Payer = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.ShippingAddress = __raw; } }
            return value;
        }
    }
}
