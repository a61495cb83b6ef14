using System;

namespace JalviVan.SpawnJS
{
    /// <summary>
    /// Base of the Union&lt;…&gt; classes: one value, the type argument it was stored as, and its
    /// tag, the position of that type argument (1 for T1). Every arity dispatches on the tag.
    /// </summary>
    public abstract class Union
    {
        /// <summary>
        /// Thrown text when the tag matches none of the union's type arguments.
        /// </summary>
        protected const string InvalidStateMessage = "The union holds no value of any of its types (invalid tag).";

        /// <summary>
        /// The tag: the position of the type argument the value was stored as, from 1.
        /// </summary>
        protected readonly int _type;

        /// <summary>
        /// The value held.
        /// </summary>
        public object? Value { get; }

        /// <summary>
        /// The type argument the value was stored as (not the value's runtime type).
        /// </summary>
        public Type ValueType { get; }

        /// <summary>
        /// Stores the value under its type argument and tag.
        /// </summary>
        protected Union(object? value, Type valueType, int type)
        {
            Value = value;
            ValueType = valueType;
            _type = type;
        }
    }
}
