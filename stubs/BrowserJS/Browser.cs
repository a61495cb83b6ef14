// Stands in for the browser's JavaScript runtime (the JS side of Blazor WebAssembly) so that
// JalviVan.SpawnJS can run on plain .NET: an in-memory globalThis with document.createElement,
// Object.keys, ArrayBuffer and Uint8Array. Further globals (crypto.subtle …) are added in other files of this
// partial class through the Install* hooks. The library's caller hands it to SpawnJSRuntime.
using JalviVan.SpawnJS;

namespace BrowserJS
{
    public partial class Browser : ISpawnJSHost
    {
        public JsObject Global { get; } = new();

        public JsObject Document { get; }

        public Browser()
        {
            Global["globalThis"] = Global;
            Global["window"] = Global;
            Document = new JsObject().Method("createElement", (_, a) => new JsElement(Convert.ToString(a.ElementAtOrDefault(0)) ?? "undefined"));
            Global["document"] = Document;
            Global["Object"] = new JsObject().Method("keys", (_, a) => new JsArray(AsObject(a[0]!).Keys));
            AddTypedArrays();
            InstallCrypto();
        }

        /// <summary>Adds globalThis.crypto (in the crypto stand-in's file).</summary>
        partial void InstallCrypto();

        object ISpawnJSHost.GlobalThis => Global;

        public object? GetProperty(object target, string name) => AsObject(target).Get(name);

        public void SetProperty(object target, string name, object? value) => AsObject(target).Set(name, Import(value));

        public object? Call(object target, string name, object?[] args) => AsObject(target).Invoke(name, Import(args));

        public async Task<object?> CallAsync(object target, string name, object?[] args)
        {
            var result = Call(target, name, args);
            if (result is Task<object?> promise) return await promise;
            if (result is Task task) { await task; return null; }
            return result;
        }

        public object Construct(object constructor, object?[] args)
            => constructor is JsFunction fn ? fn.Construct(Import(args)) : throw new JsError("TypeError", $"{constructor} is not a constructor");

        public object CreateObject() => new JsObject();

        public object CreateArray(object?[] items) => new JsArray(Import(items));

        public object CreateFunction(Func<object?[], object?> body) => new JsFunction("", (_, args) => body(args));

        public byte[] GetBytes(object value) => value switch
        {
            JsUint8Array view => view.Span.ToArray(),
            JsArrayBuffer buffer => buffer.Data.ToArray(),
            _ => throw new JsError("TypeError", $"{value} is not an ArrayBuffer or a typed array"),
        };

        public void Release(object handle) { }

        static JsObject AsObject(object target) => target as JsObject ?? throw new JsError("TypeError", $"{target} is not an object");

        object?[] Import(object?[] values) => Array.ConvertAll(values, Import);

        object? Import(object? value) => value is byte[] bytes ? NewUint8Array(bytes) : value;
    }

    /// <summary>
    /// An element made by document.createElement: its tag, and whatever properties are set on it.
    /// </summary>
    public class JsElement : JsObject
    {
        public JsElement(string tagName)
        {
            Set("tagName", tagName.ToUpperInvariant());
            Set("localName", tagName.ToLowerInvariant());
        }
    }
}
