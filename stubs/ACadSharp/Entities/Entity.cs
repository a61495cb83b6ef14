// Stand-in for ACadSharp's Entity base (ACadSharp is not served here). Each entity keeps the
// DXF record it was read from; DxfWriter writes that record back with the entity's values.
using ACadSharp.IO;

namespace ACadSharp.Entities;

public abstract class Entity
{
    internal DxfRecord Record { get; set; } = new();

    /// <summary>The SEQEND record closing the entities that follow this one (ATTRIB, VERTEX).</summary>
    internal DxfRecord? Seqend { get; set; }

    internal virtual IEnumerable<Entity> Following => [];

    internal virtual void Read(DxfRecord r) { }

    internal virtual void Write(DxfValues w) { }
}

/// <summary>An entity this stand-in does not model: written back as it was read.</summary>
internal sealed class UnknownEntity : Entity { }
