/*
 * Implements the host interface for browser WebAssembly by forwarding each operation to a JS
 * module through JSImport. Handles are JSObject instances, so every method casts its object
 * arguments to JSObject. CreateAsync reads the module source from an embedded resource and imports
 * it under the Module name that each JSImport refers to, so it must finish before any other member
 * is called. Outgoing byte arrays are first turned into JS objects by fromBytes; other values are
 * marshalled as JSType.Any.
 */
using System.Runtime.InteropServices.JavaScript;
using System.Runtime.Versioning;
using System.Text;

namespace JalviVan.SpawnJS
{
    /// <summary>
    /// The browser's JavaScript engine, reached through System.Runtime.InteropServices.JavaScript
    /// and the small module js/spawnjs.js that ships inside this assembly. Runs only in browser
    /// WebAssembly.
    /// </summary>
    [SupportedOSPlatform("browser")]
    public sealed partial class WasmJSHost : ISpawnJSHost
    {
        /// <summary>
        /// Each JSImport below names this same string, so changing it means changing all of them.
        /// </summary>
        const string Module = "JalviVan.SpawnJS";

        /// <summary>
        /// Private so that a host exists only after CreateAsync has imported the module.
        /// </summary>
        WasmJSHost() { }

        /// <summary>Loads the module once and returns the host.</summary>
        public static async Task<WasmJSHost> CreateAsync()
        {
            // If the resource name does not match, the stream is null and the StreamReader
            // constructor throws ArgumentNullException.
            using var stream = typeof(WasmJSHost).Assembly.GetManifestResourceStream("JalviVan.SpawnJS.spawnjs.js")!;
            using var reader = new StreamReader(stream);
            var source = await reader.ReadToEndAsync();
            // Importing the source as a base64 data URL means no separate file has to be served,
            // and base64 keeps the URL free of characters needing escapes.
            await JSHost.ImportAsync(Module, "data:text/javascript;base64," + Convert.ToBase64String(Encoding.UTF8.GetBytes(source)));
            return new WasmJSHost();
        }

        public object GlobalThis => GlobalObject();

        /// <summary>
        /// A target that is not a JSObject, such as a string or double, throws
        /// InvalidCastException.
        /// </summary>
        public object? GetProperty(object target, string name) => GetPropertyJS((JSObject)target, name);

        public void SetProperty(object target, string name, object? value) => SetPropertyJS((JSObject)target, name, ToHost(value));

        public object? Call(object target, string name, object?[] args) => CallJS((JSObject)target, name, ToHost(args));

        public Task<object?> CallAsync(object target, string name, object?[] args) => CallAsyncJS((JSObject)target, name, ToHost(args));

        public object Construct(object constructor, object?[] args) => ConstructJS((JSObject)constructor, ToHost(args));

        public object CreateObject() => CreateObjectJS();

        public object CreateArray(object?[] items) => CreateArrayJS(ToHost(items));

        public object CreateFunction(Func<object?[], object?> body) => CreateFunctionJS(args =>
        {
            // The JS side passes all arguments as one array-like object; its length and indexed
            // elements are read back, so a call with three arguments gives a three-item array.
            int length = args.GetPropertyAsInt32("length");
            var values = new object?[length];
            for (int i = 0; i < length; i++) values[i] = GetPropertyJS(args, i.ToString());
            // The result goes through ToHost, so a byte[] returned by body reaches JS as the
            // object fromBytes makes.
            return ToHost(body(values));
        });

        public byte[] GetBytes(object value) => ToBytes((JSObject)value);

        /// <summary>
        /// Disposes only this .NET proxy to the object.
        /// </summary>
        public void Release(object handle) => ((JSObject)handle).Dispose();

        static object?[] ToHost(object?[] values) => Array.ConvertAll(values, ToHost);

        static object? ToHost(object? value) => value is byte[] bytes ? FromBytes(bytes) : value;

        [JSImport("globalObject", Module)]
        private static partial JSObject GlobalObject();

        [JSImport("getProperty", Module)]
        [return: JSMarshalAs<JSType.Any>]
        private static partial object? GetPropertyJS(JSObject target, string name);

        [JSImport("setProperty", Module)]
        private static partial void SetPropertyJS(JSObject target, string name, [JSMarshalAs<JSType.Any>] object? value);

        [JSImport("call", Module)]
        [return: JSMarshalAs<JSType.Any>]
        private static partial object? CallJS(JSObject target, string name, [JSMarshalAs<JSType.Array<JSType.Any>>] object?[] args);

        [JSImport("callAsync", Module)]
        [return: JSMarshalAs<JSType.Promise<JSType.Any>>]
        private static partial Task<object?> CallAsyncJS(JSObject target, string name, [JSMarshalAs<JSType.Array<JSType.Any>>] object?[] args);

        [JSImport("construct", Module)]
        private static partial JSObject ConstructJS(JSObject constructor, [JSMarshalAs<JSType.Array<JSType.Any>>] object?[] args);

        [JSImport("createObject", Module)]
        private static partial JSObject CreateObjectJS();

        [JSImport("createArray", Module)]
        private static partial JSObject CreateArrayJS([JSMarshalAs<JSType.Array<JSType.Any>>] object?[] items);

        [JSImport("createFunction", Module)]
        private static partial JSObject CreateFunctionJS([JSMarshalAs<JSType.Function<JSType.Object, JSType.Any>>] Func<JSObject, object?> body);

        /// <summary>
        /// Bytes cross as an array of numbers, one per byte.
        /// </summary>
        [JSImport("toBytes", Module)]
        [return: JSMarshalAs<JSType.Array<JSType.Number>>]
        private static partial byte[] ToBytes(JSObject value);

        [JSImport("fromBytes", Module)]
        private static partial JSObject FromBytes([JSMarshalAs<JSType.Array<JSType.Number>>] byte[] bytes);
    }
}
