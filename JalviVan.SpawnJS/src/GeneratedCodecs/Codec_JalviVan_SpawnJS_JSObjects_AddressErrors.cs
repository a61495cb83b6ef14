/*
 * Converts an AddressErrors object to and from a tape of ten string members, in the order given to
 * the base constructor: addressLine, city, country, dependentLocality, organization, phone,
 * postalCode, recipient, region and sortingCode. WriteMembers walks the properties in that order
 * and hands each non-null string to its writer, recording a null one with WriteAbsent instead.
 * ReadMemberSchemas lists the reader schemas in the same order, and ReadMembers reads the values
 * back one by one, keeping the object's default for any member that comes back null. The name
 * arrays, the write sequence, the schema array and the read sequence are kept in step by index, so
 * adding, removing or reordering a member means changing all four together.
 */
using System;
using System.Text.Json;

#pragma warning disable CS0168, CS0618, CS8019, CS8073, IDE0060
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>
    /// Holds one writer and one reader handler per member: the _w fields are used only by
    /// WriteMembers, and the _r fields only by ReadMemberSchemas and ReadMembers.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AddressErrors : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.AddressErrors>
    {
        /// <summary>
        /// The digit in each field name is the member's index in the name arrays. For example, _w6
        /// writes PostalCode, the seventh name, "postalCode".
        /// </summary>
        private readonly JSPocoMember<global::System.String> _w0 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _w1 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _w2 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _w3 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _w4 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _w5 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _w6 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _w7 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _w8 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _w9 = new JSPocoMember<global::System.String>();
        /// <summary>
        /// The readers mirror the writers by index, so _r6 both supplies the seventh schema and
        /// reads PostalCode back.
        /// </summary>
        private readonly JSPocoMember<global::System.String> _r0 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _r1 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _r2 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _r3 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _r4 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _r5 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _r6 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _r7 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _r8 = new JSPocoMember<global::System.String>();
        private readonly JSPocoMember<global::System.String> _r9 = new JSPocoMember<global::System.String>();

        /// <summary>
        /// Both arrays passed to the base hold the same ten wire names in the same order. That
        /// order must match the sequence of writes, schemas and reads below.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_AddressErrors() : base(new string[] { "addressLine", "city", "country", "dependentLocality", "organization", "phone", "postalCode", "recipient", "region", "sortingCode" }, new string[] { "addressLine", "city", "country", "dependentLocality", "organization", "phone", "postalCode", "recipient", "region", "sortingCode" })
        {
        }

        /// <summary>
        /// Makes exactly one tape call per member, either WriteAbsent or a writer's Write, so all
        /// ten slots are covered in a fixed order whether or not a property is set.
        /// </summary>
        public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, global::JalviVan.SpawnJS.JSObjects.AddressErrors value)
        {
            var v0 = value.AddressLine;
            // A null AddressLine is recorded with WriteAbsent rather than passed to _w0. An empty
            // string is not null, so it still goes through the writer. The same pattern repeats
            // for every member below.
            if (v0 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, v0);
            }

            var v1 = value.City;
            if (v1 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w1.Write(tape, v1);
            }

            var v2 = value.Country;
            if (v2 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w2.Write(tape, v2);
            }

            var v3 = value.DependentLocality;
            if (v3 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w3.Write(tape, v3);
            }

            var v4 = value.Organization;
            if (v4 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w4.Write(tape, v4);
            }

            var v5 = value.Phone;
            if (v5 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w5.Write(tape, v5);
            }

            var v6 = value.PostalCode;
            if (v6 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w6.Write(tape, v6);
            }

            var v7 = value.Recipient;
            if (v7 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w7.Write(tape, v7);
            }

            var v8 = value.Region;
            if (v8 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w8.Write(tape, v8);
            }

            var v9 = value.SortingCode;
            if (v9 is null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w9.Write(tape, v9);
            }

        }

        /// <summary>
        /// Builds a new array on each call, with one reader schema per member in index order, so
        /// entry n lines up with name n.
        /// </summary>
        protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas() => new global::JalviVan.SpawnJS.JSSchema[]
        {
            _r0.Schema,
            _r1.Schema,
            _r2.Schema,
            _r3.Schema,
            _r4.Schema,
            _r5.Schema,
            _r6.Schema,
            _r7.Schema,
            _r8.Schema,
            _r9.Schema,
        };

        /// <summary>
        /// Starts from a fresh AddressErrors and reads the members in the same order they were
        /// written. Each _r call takes the reader by ref, so the calls must stay in this sequence.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.AddressErrors ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            global::JalviVan.SpawnJS.JSObjects.AddressErrors result = new global::JalviVan.SpawnJS.JSObjects.AddressErrors();
            var m0 = _r0.Read(ref reader);
            // Only a non-null result is assigned. A member read back as null leaves the property
            // at whatever the AddressErrors constructor set.
            if (m0 is not null)
            {
                result.AddressLine = m0;
            }

            var m1 = _r1.Read(ref reader);
            if (m1 is not null)
            {
                result.City = m1;
            }

            var m2 = _r2.Read(ref reader);
            if (m2 is not null)
            {
                result.Country = m2;
            }

            var m3 = _r3.Read(ref reader);
            if (m3 is not null)
            {
                result.DependentLocality = m3;
            }

            var m4 = _r4.Read(ref reader);
            if (m4 is not null)
            {
                result.Organization = m4;
            }

            var m5 = _r5.Read(ref reader);
            if (m5 is not null)
            {
                result.Phone = m5;
            }

            var m6 = _r6.Read(ref reader);
            if (m6 is not null)
            {
                result.PostalCode = m6;
            }

            var m7 = _r7.Read(ref reader);
            if (m7 is not null)
            {
                result.Recipient = m7;
            }

            var m8 = _r8.Read(ref reader);
            if (m8 is not null)
            {
                result.Region = m8;
            }

            var m9 = _r9.Read(ref reader);
            if (m9 is not null)
            {
                result.SortingCode = m9;
            }

            return result;
        }
    }
}
#pragma warning restore CS0168, CS0618, CS8019, CS8073, IDE0060
