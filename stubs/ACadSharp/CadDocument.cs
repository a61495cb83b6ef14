// Stand-in for ACadSharp's CadDocument (ACadSharp is not served here): a drawing as DxfReader read it.
using ACadSharp.Entities;
using ACadSharp.IO;
using ACadSharp.Tables;

namespace ACadSharp;

public class CadDocument
{
    internal CadDocument() { }

    public BlockRecord ModelSpace { get; } = new("*Model_Space");

    /// <summary>The file's sections in their order; BLOCKS and ENTITIES hold only their
    /// SECTION and ENDSEC records, the others every record unchanged.</summary>
    internal List<(string Name, List<DxfRecord> Records)> Sections { get; } = new();

    internal List<BlockRecord> Blocks { get; } = new();

    /// <summary>Entities of the ENTITIES section that lie in paper space (group 67 = 1).</summary>
    internal List<Entity> PaperSpace { get; } = new();
}
