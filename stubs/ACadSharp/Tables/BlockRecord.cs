// Stand-in for ACadSharp's BlockRecord (ACadSharp is not served here).
using ACadSharp.Entities;
using ACadSharp.IO;

namespace ACadSharp.Tables;

public class BlockRecord
{
    internal BlockRecord(string name) { Name = name; }

    public string Name { get; }

    public List<Entity> Entities { get; } = new();

    /// <summary>The BLOCK and ENDBLK records of a block read from the BLOCKS section.</summary>
    internal DxfRecord? Head, End;
}
