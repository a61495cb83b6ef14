using System;

namespace JalviVan.SpawnJS
{
    /// <summary>
    /// Marks a type as a SpawnJS JS-side interop data type (POCO).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
    public sealed class JSPocoAttribute : Attribute { }
}
