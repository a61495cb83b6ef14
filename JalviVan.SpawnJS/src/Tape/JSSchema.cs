namespace JalviVan.SpawnJS
{
    /// <summary>
    /// The kind of value a schema describes, and for numbers the .NET number type behind them.
    /// </summary>
    public enum JSSchemaKind
    {
        Any,
        Boolean,
        Number,
        String,
        Bytes,
        Array,
        Object,
        Union,
        Reference,
        Callback,
        // number kinds (JSSchema.NumberKind)
        Int8,
        UInt8,
        Int16,
        UInt16,
        Int32,
        UInt32,
        Int64,
        UInt64,
        Float32,
        Float64,
        Decimal,
    }

    /// <summary>
    /// Tells the JS side how to write a value back onto a tape for .NET: an object's member names
    /// and their schemas, an array's element, a union's arms, a number's .NET type.
    /// </summary>
    public sealed class JSSchema
    {
        public JSSchemaKind Kind { get; init; }
        /// <summary>Member names of an object, in read order.</summary>
        public IReadOnlyList<string>? Names { get; init; }
        /// <summary>Member schemas of an object (one per name), or the arms of a union.</summary>
        public JSSchema[]? Members { get; init; }
        /// <summary>Element schema of an array.</summary>
        public JSSchema? Element { get; init; }
        /// <summary>The number type, for Kind Number.</summary>
        public JSSchemaKind NumberKind { get; init; }
        /// <summary>True for values JS has built in (primitives, arrays, JS objects), false for objects a codec describes.</summary>
        public bool IsBuiltin { get; init; }

        public static readonly JSSchema Any = new() { Kind = JSSchemaKind.Any, IsBuiltin = true };
    }

    /// <summary>
    /// The member names of an object written onto a tape, in write order.
    /// </summary>
    public sealed class JSShape
    {
        public IReadOnlyList<string> Names { get; }

        public JSShape(IReadOnlyList<string> names) => Names = names;
    }
}
