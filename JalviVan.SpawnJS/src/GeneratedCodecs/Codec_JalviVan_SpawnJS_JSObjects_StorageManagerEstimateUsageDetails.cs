/*
 * Converts a StorageManagerEstimateUsageDetails object to and from a tape of two Int64 members,
 * caches and serviceWorkerRegistrations. Since a long cannot be null, there is no absent or null
 * path. WriteMembers always writes both values, and ReadMembers always assigns both, in the same
 * order as the name arrays.
 */
using System;
using System.Text.Json;

#pragma warning disable CS0168, CS0618, CS8019, CS8073, IDE0060
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_StorageManagerEstimateUsageDetails : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.StorageManagerEstimateUsageDetails>
    {
        private readonly JSPocoMember<global::System.Int64> _w0 = new JSPocoMember<global::System.Int64>();
        private readonly JSPocoMember<global::System.Int64> _w1 = new JSPocoMember<global::System.Int64>();
        private readonly JSPocoMember<global::System.Int64> _r0 = new JSPocoMember<global::System.Int64>();
        private readonly JSPocoMember<global::System.Int64> _r1 = new JSPocoMember<global::System.Int64>();

        /// <summary>
        /// The wire names come from JsonNamingPolicy.CamelCase. "Caches" becomes "caches", and
        /// "serviceWorkerRegistrations" already starts in lower case, so it stays as it is.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_StorageManagerEstimateUsageDetails() : base(new string[] { JsonNamingPolicy.CamelCase.ConvertName("Caches"), JsonNamingPolicy.CamelCase.ConvertName("serviceWorkerRegistrations") }, new string[] { JsonNamingPolicy.CamelCase.ConvertName("Caches"), JsonNamingPolicy.CamelCase.ConvertName("serviceWorkerRegistrations") })
        {
        }

        public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, global::JalviVan.SpawnJS.JSObjects.StorageManagerEstimateUsageDetails value)
        {
            // Both values are written unconditionally. A usage of 0 is written like any other
            // number.
            var v0 = value.Caches;
            _w0.Write(tape, v0);
            var v1 = value.serviceWorkerRegistrations;
            _w1.Write(tape, v1);
        }

        protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas() => new global::JalviVan.SpawnJS.JSSchema[]
        {
            _r0.Schema,
            _r1.Schema,
        };

        public override global::JalviVan.SpawnJS.JSObjects.StorageManagerEstimateUsageDetails ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            global::JalviVan.SpawnJS.JSObjects.StorageManagerEstimateUsageDetails result = new global::JalviVan.SpawnJS.JSObjects.StorageManagerEstimateUsageDetails();
            // Each result is assigned without a null check, so whatever _r0 and _r1 return,
            // including 0, overwrites the fresh object's fields.
            var m0 = _r0.Read(ref reader);
            result.Caches = m0;
            var m1 = _r1.Read(ref reader);
            result.serviceWorkerRegistrations = m1;
            return result;
        }
    }
}
#pragma warning restore CS0168, CS0618, CS8019, CS8073, IDE0060
