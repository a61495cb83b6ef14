using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Runtime.Versioning;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS
{
    /// <summary>
    /// The JavaScript runtime as .NET sees it: paths from globalThis ("crypto.subtle"), calls, and
    /// the conversion of .NET values to JS values and back.
    /// </summary>
    public class SpawnJSRuntime
    {
        readonly Dictionary<object, Callback> _callbacks = new(ReferenceEqualityComparer.Instance);

        public ISpawnJSHost Host { get; }

        /// <summary>
        /// A runtime on the given host. The first runtime created becomes <see cref="SpawnJSObject.JS"/>.
        /// </summary>
        public SpawnJSRuntime(ISpawnJSHost host)
        {
            Host = host;
            SpawnJSObject.SetDefault(this);
        }

        /// <summary>
        /// The runtime of the browser this WebAssembly app runs in.
        /// </summary>
        [SupportedOSPlatform("browser")]
        public static async Task<SpawnJSRuntime> CreateBrowserAsync() => new(await WasmJSHost.CreateAsync());

        public T Get<T>(string path)
        {
            var (owner, name) = Resolve(path);
            return FromJS<T>(Host.GetProperty(owner, name));
        }

        public void Set(string path, object? value)
        {
            var (owner, name) = Resolve(path);
            Host.SetProperty(owner, name, ToJS(value));
        }

        public T Call<T>(string path, params object?[] args)
        {
            var (owner, name) = Resolve(path);
            return FromJS<T>(Host.Call(owner, name, ToJSArgs(args)));
        }

        public void CallVoid(string path, params object?[] args)
        {
            var (owner, name) = Resolve(path);
            Host.Call(owner, name, ToJSArgs(args));
        }

        public async Task<T> CallAsync<T>(string path, params object?[] args)
        {
            var (owner, name) = Resolve(path);
            return FromJS<T>(await Host.CallAsync(owner, name, ToJSArgs(args)));
        }

        /// <summary>new (constructor at path)(...args).</summary>
        public SpawnJSObjectReference New(string constructorPath, params object?[] args)
            => new(this, Host.Construct(Get<SpawnJSObjectReference>(constructorPath).Handle, ToJSArgs(args)));

        /// <summary>document.createElement(tagName).</summary>
        public SpawnJSObjectReference DocumentCreateElement(string tagName) => Call<SpawnJSObjectReference>("document.createElement", tagName);

        (object owner, string name) Resolve(string path)
        {
            var parts = path.Split('.');
            object owner = Host.GlobalThis;
            for (int i = 0; i < parts.Length - 1; i++)
                owner = Host.GetProperty(owner, parts[i]) ?? throw new InvalidOperationException($"Cannot read '{parts[i + 1]}' of {string.Join('.', parts[..(i + 1)])}: it is undefined.");
            return (owner, parts[^1]);
        }

        internal object?[] ToJSArgs(object?[]? args) => args == null ? new object?[] { null } : Array.ConvertAll(args, ToJS);

        /// <summary>
        /// A .NET value as a JS value: numbers as double, EnumString as its string, EpochDateTime as
        /// milliseconds, unions as the value they hold, wrappers as their object, callbacks as
        /// functions, Tasks as promises, lists as arrays, data classes with a registered codec as
        /// that codec writes them, dictionaries and other classes as plain objects (members by
        /// their JSON name, null members left out).
        /// </summary>
        public object? ToJS(object? value)
        {
            switch (value)
            {
                case null: return null;
                case string or bool or byte[]: return value;
                case char ch: return ch.ToString();
                case Enum e: return Convert.ToDouble(e, CultureInfo.InvariantCulture);
                case IConvertible c when value.GetType().IsPrimitive || value is decimal: return c.ToDouble(CultureInfo.InvariantCulture);
                case EpochDateTime t: return t.Milliseconds;
                case Union u: return ToJS(u.Value);
                case SpawnJSObject o: return o.JSRef.Handle;
                case SpawnJSObjectReference r: return r.Handle;
                case Callback cb: return FunctionOf(cb);
                case Task task: return ToJSTask(task);
                case IDictionary dict:
                    {
                        var obj = Host.CreateObject();
                        foreach (DictionaryEntry e in dict) Host.SetProperty(obj, Convert.ToString(e.Key, CultureInfo.InvariantCulture)!, ToJS(e.Value));
                        return obj;
                    }
                case IEnumerable list: return Host.CreateArray(list.Cast<object?>().Select(ToJS).ToArray());
            }
            var type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(EnumString<>)) return value.ToString();
            if (JSPocoCodecs.Get(type) is { } codec) return ToJS(codec.ToJS(value));
            var result = Host.CreateObject();
            foreach (var p in JSProperties(type))
            {
                var v = p.GetValue(value);
                if (v != null) Host.SetProperty(result, JSName(p), ToJS(v));
            }
            return result;
        }

        async Task<object?> ToJSTask(Task task)
        {
            await task;
            var type = task.GetType();
            return type.IsGenericType ? ToJS(type.GetProperty("Result")!.GetValue(task)) : null;
        }

        object FunctionOf(Callback callback)
        {
            lock (_callbacks)
            {
                var fn = _callbacks.FirstOrDefault(kv => kv.Value == callback).Key;
                if (fn != null) return fn;
                fn = Host.CreateFunction(args => callback.Invoke(this, args));
                _callbacks[fn] = callback;
                callback.Released += () => { lock (_callbacks) _callbacks.Remove(fn); Host.Release(fn); };
                return fn;
            }
        }

        public T FromJS<T>(object? value) => (T)FromJS(value, typeof(T))!;

        /// <summary>
        /// A JS value as the .NET type asked for; the reverse of <see cref="ToJS"/>. Undefined and
        /// null give the type's default. Data classes with a registered codec, unions and
        /// dictionaries are read as the codecs read them.
        /// </summary>
        public object? FromJS(object? value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            var inner = Nullable.GetUnderlyingType(type);
            if (inner != null) return FromJS(value, inner);
            if (type == typeof(object)) return value is string or double or bool ? value : new SpawnJSObject(new SpawnJSObjectReference(this, value));
            if (type == typeof(string)) return value as string ?? Convert.ToString(value, CultureInfo.InvariantCulture);
            if (type.IsEnum) return Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            if (type == typeof(byte[])) return Host.GetBytes(value);
            if (type == typeof(EpochDateTime)) return new EpochDateTime(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(EnumString<>)) return Activator.CreateInstance(type, Convert.ToString(value, CultureInfo.InvariantCulture));
            if (type == typeof(SpawnJSObjectReference)) return new SpawnJSObjectReference(this, value);
            if (typeof(SpawnJSObject).IsAssignableFrom(type)) return Activator.CreateInstance(type, new SpawnJSObjectReference(this, value));
            if (typeof(Callback).IsAssignableFrom(type))
                lock (_callbacks) return _callbacks.TryGetValue(value, out var cb) ? cb : throw new NotSupportedException("Only functions made from .NET callbacks can be read back as a Callback.");
            var element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericArguments().Length == 1 && type.IsAssignableFrom(typeof(List<>).MakeGenericType(type.GetGenericArguments())) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                int length = Convert.ToInt32(Host.GetProperty(value, "length"), CultureInfo.InvariantCulture);
                var items = Array.CreateInstance(element, length);
                for (int i = 0; i < length; i++) items.SetValue(FromJS(Host.GetProperty(value, i.ToString(CultureInfo.InvariantCulture)), element), i);
                return type.IsArray ? items : Activator.CreateInstance(typeof(List<>).MakeGenericType(element), items);
            }
            if (JSPocoCodecs.Get(type) != null || typeof(Union).IsAssignableFrom(type) || typeof(IDictionary).IsAssignableFrom(type))
            {
                // As the codecs read it: the value goes onto a tape the way the read side's schema
                // asks (the reverse of JSTape.Materialize), and the codec reads the tape.
                var converter = JSValueConverter.For(type);
                var tape = new JSTape();
                WriteTape(tape, value, converter.Schema);
                var reader = tape.GetReader();
                return converter.Read(ref reader);
            }
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract)
                throw new NotSupportedException($"A JS value cannot be read as {type}.");
            var result = Activator.CreateInstance(type)!;
            foreach (var p in JSProperties(type).Where(p => p.CanWrite))
            {
                var v = Host.GetProperty(value, JSName(p));
                if (v != null) p.SetValue(result, FromJS(v, p.PropertyType));
            }
            return result;
        }

        /// <summary>
        /// Writes a JS value onto a tape as <paramref name="schema"/> asks: objects by the schema's
        /// names (a dictionary by the object's own keys), a union as the first arm of the JS value's
        /// kind, JS objects wanted as such by reference, .NET callbacks as themselves.
        /// </summary>
        void WriteTape(JSTape tape, object? value, JSSchema schema)
        {
            if (value == null) { tape.WriteNull(); return; }
            if (schema.Kind == JSSchemaKind.Union)
            {
                var kind = KindOf(value);
                schema = schema.Members!.FirstOrDefault(a => a.Kind == kind) ?? schema.Members!.FirstOrDefault(a => a.Kind is JSSchemaKind.Reference or JSSchemaKind.Any) ?? JSSchema.Any;
            }
            switch (schema.Kind)
            {
                case JSSchemaKind.Boolean: tape.WriteBoolean(Convert.ToBoolean(value, CultureInfo.InvariantCulture)); break;
                case JSSchemaKind.Number: tape.WriteNumber(Convert.ToDouble(value, CultureInfo.InvariantCulture)); break;
                case JSSchemaKind.String: tape.WriteString(Convert.ToString(value, CultureInfo.InvariantCulture)!); break;
                case JSSchemaKind.Bytes: tape.WriteBytes(Host.GetBytes(value)); break;
                case JSSchemaKind.Reference: tape.WriteReference(new SpawnJSObjectReference(this, value)); break;
                case JSSchemaKind.Callback: tape.WriteCallback(FromJS(value, typeof(Callback))!); break;
                case JSSchemaKind.Array:
                    int length = Convert.ToInt32(Host.GetProperty(value, "length"), CultureInfo.InvariantCulture);
                    tape.BeginArray(length);
                    for (int i = 0; i < length; i++) WriteTape(tape, Host.GetProperty(value, i.ToString(CultureInfo.InvariantCulture)), schema.Element!);
                    tape.End();
                    break;
                case JSSchemaKind.Object:
                    var names = schema.Element != null ? FromJS<string[]>(Host.Call(Host.GetProperty(Host.GlobalThis, "Object")!, "keys", new[] { value })) : schema.Names ?? Array.Empty<string>();
                    tape.BeginObject(new JSShape(names));
                    for (int i = 0; i < names.Count; i++) WriteTape(tape, Host.GetProperty(value, names[i]), schema.Element ?? schema.Members![i]);
                    tape.End();
                    break;
                default:
                    // Any: as FromJS reads an object.
                    if (value is string or double or bool) WriteTape(tape, value, new JSSchema { Kind = KindOf(value) });
                    else tape.WriteReference(FromJS(value, typeof(object))!);
                    break;
            }
        }

        /// <summary>
        /// The kind of a JS value: a primitive's own, a .NET callback's function, a byte view (it has a
        /// byteLength), an array (it has a length) or an object.
        /// </summary>
        JSSchemaKind KindOf(object value)
        {
            switch (value)
            {
                case bool: return JSSchemaKind.Boolean;
                case double: return JSSchemaKind.Number;
                case string: return JSSchemaKind.String;
            }
            lock (_callbacks) if (_callbacks.ContainsKey(value)) return JSSchemaKind.Callback;
            return Host.GetProperty(value, "byteLength") != null ? JSSchemaKind.Bytes : Host.GetProperty(value, "length") != null ? JSSchemaKind.Array : JSSchemaKind.Object;
        }

        internal static IEnumerable<PropertyInfo> JSProperties(Type type)
            => type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.GetCustomAttribute<JsonIgnoreAttribute>()?.Condition != JsonIgnoreCondition.Always);

        internal static string JSName(PropertyInfo p) => p.GetCustomAttribute<JsonPropertyNameAttribute>()?.Name ?? JsonNamingPolicy.CamelCase.ConvertName(p.Name);
    }
}
