/*
 * Converts a BluetoothDeviceManufacturerFilter to and from a JSTape record of three members.
 * WriteMembers emits companyIdentifier, dataPrefix and mask in that order, and ReadMembers pulls
 * them back in the same order into a new instance. Each member has its own write helper (_w) and
 * read helper (_r). ReadMemberSchemas reports the read helpers' schemas in the same member order.
 */
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed unsafe class Codec_JalviVan_SpawnJS_JSObjects_BluetoothDeviceManufacturerFilter : JSPocoCodec<BluetoothDeviceManufacturerFilter>
{
    private readonly JSPocoMember<int> _w0 = new();
    private readonly JSPocoMember<byte[]> _w1 = new();
    private readonly JSPocoMember<byte[]> _w2 = new();

    private readonly JSPocoMember<int> _r0 = new();
    private readonly JSPocoMember<byte[]> _r1 = new();
    private readonly JSPocoMember<byte[]> _r2 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_BluetoothDeviceManufacturerFilter()
        : base(new[] { "companyIdentifier", "dataPrefix", "mask" }, 
               new[] { "companyIdentifier", "dataPrefix", "mask" })
    {
    }

    public override void WriteMembers(JSTape tape, BluetoothDeviceManufacturerFilter value)
    {
            var companyIdentifier = value.CompanyIdentifier;
            _w0.Write(tape, companyIdentifier);
            var dataPrefix = value.DataPrefix;
            // A null byte array is written as absent rather than null, and mask below is handled
            // the same way; companyIdentifier is an int and is written without a check.
            if (dataPrefix is null) tape.WriteAbsent();
            else _w1.Write(tape, dataPrefix);
            var mask = value.Mask;
            if (mask is null) tape.WriteAbsent();
            else _w2.Write(tape, mask);
    }

    protected override JSSchema[] ReadMemberSchemas() => new JSSchema[]
    {
        _r0.Schema,
        _r1.Schema,
        _r2.Schema,
    };

    public override BluetoothDeviceManufacturerFilter ReadMembers(ref JSTapeReader reader)
    {
        var instance = new BluetoothDeviceManufacturerFilter();
        var companyIdentifier = _r0.Read(ref reader);
        instance.CompanyIdentifier = companyIdentifier;
        var dataPrefix = _r1.Read(ref reader);
        // When a read yields null, the property keeps whatever value the constructor set.
        if (dataPrefix is not null) instance.DataPrefix = dataPrefix;
        var mask = _r2.Read(ref reader);
        if (mask is not null) instance.Mask = mask;
        return instance;
    }
}
