namespace JalviVan.SpawnJS
{
    /// <summary>
    /// The JavaScript engine SpawnJS talks to. In the browser it is <see cref="WasmJSHost"/>;
    /// elsewhere the caller hands in another implementation.
    /// <para>
    /// Values crossing it are null, string, double, bool, byte[] (passed in: it becomes a new
    /// Uint8Array) and the host's own handles to JS objects and functions.
    /// </para>
    /// </summary>
    public interface ISpawnJSHost
    {
        /// <summary>The global object.</summary>
        object GlobalThis { get; }
        /// <summary>target[name]; null for a missing property.</summary>
        object? GetProperty(object target, string name);
        /// <summary>target[name] = value.</summary>
        void SetProperty(object target, string name, object? value);
        /// <summary>target[name](...args) with target as this; throws when target[name] is not a function.</summary>
        object? Call(object target, string name, object?[] args);
        /// <summary>Like Call, and awaits the result when it is a promise.</summary>
        Task<object?> CallAsync(object target, string name, object?[] args);
        /// <summary>new constructor(...args).</summary>
        object Construct(object constructor, object?[] args);
        /// <summary>A new empty plain object.</summary>
        object CreateObject();
        /// <summary>A new array holding the items.</summary>
        object CreateArray(object?[] items);
        /// <summary>A JS function that calls body with its arguments and returns body's result (a Task becomes a promise).</summary>
        object CreateFunction(Func<object?[], object?> body);
        /// <summary>The bytes of a typed array, DataView or ArrayBuffer.</summary>
        byte[] GetBytes(object value);
        /// <summary>Releases the .NET side's hold on a handle.</summary>
        void Release(object handle);
    }
}
