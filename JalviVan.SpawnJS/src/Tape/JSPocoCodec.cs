using System.Collections.Concurrent;

namespace JalviVan.SpawnJS
{
    /// <summary>
    /// A codec seen without its type argument, as the registry and the members hold it.
    /// </summary>
    public interface IJSPocoCodec
    {
        Type Type { get; }
        JSSchema Schema { get; }
        void WriteObject(JSTape tape, object value);
        object? ReadObject(ref JSTapeReader reader);
        object? ToJS(object value);
    }

    /// <summary>
    /// Writes a data class onto a tape as one JS object and reads it back. The generated codecs
    /// give the member names (write and read order) and the member statements; this base adds the
    /// object around them.
    /// </summary>
    public abstract class JSPocoCodec<T> : IJSPocoCodec
    {
        readonly JSShape _writeShape;
        readonly string[]? _readNames;
        JSSchema? _schema;

        /// <param name="writeNames">The JS names WriteMembers writes, one per statement, in order.</param>
        /// <param name="readNames">The JS names ReadMembers reads, in order; null for a type only ever written.</param>
        protected JSPocoCodec(string[] writeNames, string[]? readNames)
        {
            _writeShape = new JSShape(writeNames);
            _readNames = readNames;
        }

        public Type Type => typeof(T);
        public IReadOnlyList<string> WriteNames => _writeShape.Names;
        public IReadOnlyList<string>? ReadNames => _readNames;

        /// <summary>
        /// Writes one tape step per write name.
        /// </summary>
        public abstract void WriteMembers(JSTape tape, T value);

        /// <summary>
        /// One schema per read name, in read order.
        /// </summary>
        protected virtual JSSchema[] ReadMemberSchemas() => System.Array.Empty<JSSchema>();

        /// <summary>
        /// Reads one member per read name and builds the value.
        /// </summary>
        public virtual T ReadMembers(ref JSTapeReader reader) => throw new NotSupportedException($"{typeof(T).Name} is only written to JavaScript, never read back.");

        /// <summary>
        /// What the JS side needs to write this type back: an object with the read names.
        /// </summary>
        public JSSchema Schema => _schema ??= new JSSchema { Kind = JSSchemaKind.Object, Names = _readNames, Members = ReadMemberSchemas() };

        public void Write(JSTape tape, T value)
        {
            tape.BeginObject(_writeShape);
            WriteMembers(tape, value);
            tape.End();
        }

        /// <summary>
        /// Reads the object at the read position; null or absent gives default.
        /// </summary>
        public T? Read(ref JSTapeReader reader)
        {
            if (!reader.EnterObject(_readNames ?? throw new NotSupportedException($"{typeof(T).Name} is only written to JavaScript, never read back."))) return default;
            var value = ReadMembers(ref reader);
            reader.ExitObject();
            return value;
        }

        public JSTape ToTape(T value)
        {
            var tape = new JSTape();
            Write(tape, value);
            return tape;
        }

        /// <summary>
        /// The object JavaScript builds from the tape (see <see cref="JSTape.Materialize"/>).
        /// </summary>
        public object? ToJS(T value) => ToTape(value).Materialize();

        public T? FromTape(JSTape tape)
        {
            var reader = tape.GetReader();
            return Read(ref reader);
        }

        void IJSPocoCodec.WriteObject(JSTape tape, object value) => Write(tape, (T)value);
        object? IJSPocoCodec.ReadObject(ref JSTapeReader reader) => Read(ref reader);
        object? IJSPocoCodec.ToJS(object value) => ToJS((T)value);
    }

    /// <summary>
    /// The codecs by the type they write; filled by the generated module initializer.
    /// </summary>
    public static class JSPocoCodecs
    {
        static readonly ConcurrentDictionary<Type, IJSPocoCodec> _codecs = new();

        public static void Register<T>(JSPocoCodec<T> codec) => _codecs[typeof(T)] = codec;

        public static JSPocoCodec<T>? Get<T>() => Get(typeof(T)) as JSPocoCodec<T>;

        public static IJSPocoCodec? Get(Type type) => _codecs.TryGetValue(type, out var codec) ? codec : null;

        public static ICollection<Type> Types => _codecs.Keys;
    }
}
