/*
 * Moves single member values between .NET and tape steps for the generated codecs. JSPocoMember<T>
 * gets one JSValueConverter per T from For, which caches converters by type and picks each one
 * through a fixed order of type tests in Create. Writing appends steps to a JSTape, and reading
 * takes them from a JSTapeReader, where a Null or Absent step becomes null. Union, dictionary and
 * array converters get the converters for their parts through For. Data classes go through
 * JSPocoCodecs, so a class's codec must be registered before its converter first writes or reads.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;

namespace JalviVan.SpawnJS
{
    /// <summary>
    /// Writes and reads one member of type <typeparamref name="T"/> inside a codec's object.
    /// </summary>
    public sealed class JSPocoMember<T>
    {
        /// <summary>
        /// The field is static per closed T, so each member type looks up its converter once. If
        /// two threads race here they only repeat the lookup, because For hands back the cached
        /// instance.
        /// </summary>
        static JSValueConverter? _converter;
        static JSValueConverter Converter => _converter ??= JSValueConverter.For(typeof(T));

        /// <summary>
        /// The schema of the member's type; for example, int and int? both give a Number schema of
        /// kind Int32.
        /// </summary>
        public JSSchema Schema => Converter.Schema;

        public void Write(JSTape tape, T sv)
        {
            // Converters cast the value they receive, so a null is turned into an explicit Null
            // step here and never reaches them.
            if (sv is null) tape.WriteNull();
            else Converter.Write(tape, sv);
        }

        /// <summary>
        /// Reads the next member of the current object; default when it is null or absent.
        /// </summary>
        public T Read(ref JSTapeReader reader)
        {
            // When NextMember returns false, nothing is consumed and the member takes default(T).
            if (!reader.NextMember()) return default!;
            // Converters return null for Null and Absent steps. The pattern keeps default(T) for
            // value types instead of unboxing null, so an int member reading a Null step gives 0.
            return Converter.Read(ref reader) is { } value ? (T)value : default!;
        }
    }

    /// <summary>
    /// Moves one kind of .NET value onto a tape and back. Read takes the whole value (null and
    /// absent give null).
    /// </summary>
    abstract class JSValueConverter
    {
        /// <summary>
        /// One converter per .NET type, shared by every member, union arm and element of that type.
        /// </summary>
        static readonly ConcurrentDictionary<Type, JSValueConverter> _cache = new();

        public abstract JSSchema Schema { get; }
        public abstract void Write(JSTape tape, object value);
        public abstract object? Read(ref JSTapeReader reader);
        /// <summary>Whether a value that starts with this step is one of ours (for union arms).</summary>
        public abstract bool Accepts(JSTapeEntry entry);

        /// <summary>
        /// Nested types reach Create through For again, so int? and int end up sharing one cached
        /// NumberConverter.
        /// </summary>
        public static JSValueConverter For(Type type) => _cache.GetOrAdd(type, Create);

        /// <summary>
        /// The order of the tests decides the format. byte[] is tested before the sequence test,
        /// string before it too (string is IEnumerable&lt;char&gt;), and dictionaries before
        /// sequences (they are also IEnumerable of pairs). Any type matching nothing becomes a
        /// codec-backed object.
        /// </summary>
        static JSValueConverter Create(Type t)
        {
            // A nullable type uses the converter of its underlying type; null itself is handled by
            // the callers.
            if (Nullable.GetUnderlyingType(t) is { } inner) return For(inner);
            // A declared object type picks its format at write time from the runtime type.
            if (t == typeof(object)) return new AnyConverter();
            if (t == typeof(bool)) return new BooleanConverter();
            if (t == typeof(string)) return new StringConverter();
            // Tested before the sequence test, so a byte array crosses as one Bytes step, not as
            // an array of numbers.
            if (t == typeof(byte[])) return new BytesConverter();
            // A [Flags] enum crosses as its number, so a combined value of 5 goes as 5; a plain
            // enum crosses as a string.
            if (t.IsEnum) return t.IsDefined(typeof(FlagsAttribute)) ? new NumberConverter(t) : new EnumConverter(t);
            // bool is also primitive but was already handled above.
            if (t.IsPrimitive || t == typeof(decimal)) return new NumberConverter(t);
            if (t == typeof(EpochDateTime)) return new EpochDateTimeConverter();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(EnumString<>)) return new EnumStringConverter(t);
            if (typeof(Union).IsAssignableFrom(t)) return new UnionConverter(t);
            if (typeof(Callback).IsAssignableFrom(t)) return new CallbackConverter(t);
            if (typeof(SpawnJSObject).IsAssignableFrom(t)) return new ReferenceConverter(t);
            // Only string-keyed dictionaries match here. Dictionary<int, string> fails this test
            // and becomes an array whose elements are KeyValuePair values sent through a codec.
            if (Dictionary(t) is { } valueType) return new DictionaryConverter(valueType);
            // Any other IEnumerable<T>, such as List<VideoFrameLayout> or IEnumerable<string>,
            // becomes a JS array.
            if (Element(t) is { } element) return new ArrayConverter(t, element);
            // The codec is not looked up yet, so this converter can exist before its codec is
            // registered.
            return new CodecConverter(t);
        }

        /// <summary>
        /// Accepts IDictionary&lt;,&gt; itself or a type implementing it, and returns the value
        /// type only when the key type is string.
        /// </summary>
        static Type? Dictionary(Type t)
        {
            var d = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IDictionary<,>) ? t : t.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>));
            return d != null && d.GetGenericArguments()[0] == typeof(string) ? d.GetGenericArguments()[1] : null;
        }

        /// <summary>
        /// Gives the element type of an array, of IEnumerable&lt;T&gt; itself, or of the first
        /// IEnumerable&lt;T&gt; the type implements; otherwise null.
        /// </summary>
        static Type? Element(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            var e = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>) ? t : t.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return e?.GetGenericArguments()[0];
        }

        protected static JSTapeEntry Expect(ref JSTapeReader reader, JSTapeOp op)
        {
            // The step is taken before the check, so the reader has moved past it even when this
            // throws.
            var e = reader.Take();
            if (e.Op != op) throw new InvalidOperationException($"Expected {op} on the tape, found {e.Op}.");
            return e;
        }

        protected static bool IsNull(ref JSTapeReader reader)
        {
            // Only a Null or Absent step is consumed; any other step is left for the caller.
            if (reader.PeekOp is not (JSTapeOp.Null or JSTapeOp.Absent)) return false;
            reader.Take();
            return true;
        }
    }

    /// <summary>
    /// Used for object-typed values. As a union arm it accepts every step, so in the fallback pass
    /// it wins over any arm declared after it.
    /// </summary>
    sealed class AnyConverter : JSValueConverter
    {
        public override JSSchema Schema => JSSchema.Any;
        public override bool Accepts(JSTapeEntry entry) => true;

        public override void Write(JSTape tape, object value)
        {
            var converter = For(value.GetType());
            // The converter for the runtime type is used unless it would be a codec converter with
            // no codec registered, or this converter again. A value of exact type object (new
            // object()) would otherwise recurse, and instead goes on below as an empty object.
            if (converter is not (CodecConverter or AnyConverter) || JSPocoCodecs.Get(value.GetType()) != null) { converter.Write(tape, value); return; }
            // A class without a codec (an anonymous object, say) goes as a plain object of its
            // public properties, by their JSON names; null properties are left out.
            var properties = SpawnJSRuntime.JSProperties(value.GetType()).ToArray();
            // Each property writes exactly one step, a value or Absent, so the steps line up with
            // the shape's names in order.
            tape.BeginObject(new JSShape(properties.Select(SpawnJSRuntime.JSName).ToArray()));
            foreach (var p in properties)
                if (p.GetValue(value) is { } v) Write(tape, v); else tape.WriteAbsent();
            tape.End();
        }

        /// <summary>
        /// Builds an untyped value: a bool, a double, a List&lt;object?&gt;, a
        /// Dictionary&lt;string, object?&gt;, or for any other step the value the entry carries.
        /// </summary>
        public override object? Read(ref JSTapeReader reader)
        {
            var e = reader.Take();
            switch (e.Op)
            {
                // A Boolean step keeps its value in Number, and any nonzero value means true.
                case JSTapeOp.Boolean: return e.Number != 0;
                // Every number comes back as a double, whatever .NET type wrote it.
                case JSTapeOp.Number: return e.Number;
                case JSTapeOp.BeginArray:
                    // Elements are read until the End step, and that End is then consumed.
                    var list = new List<object?>();
                    while (reader.PeekOp != JSTapeOp.End) list.Add(Read(ref reader));
                    reader.Take();
                    return list;
                case JSTapeOp.BeginObject:
                    var obj = new Dictionary<string, object?>();
                    // One value is read per shape name, in order. Absent values are consumed but
                    // not stored, so a shape {a, b} with b absent gives {"a": 1.0}.
                    foreach (var name in ((JSShape)e.Value!).Names)
                    {
                        var absent = reader.PeekOp == JSTapeOp.Absent;
                        var v = Read(ref reader);
                        if (!absent) obj[name] = v;
                    }
                    // Takes the object's closing step.
                    reader.Take();
                    return obj;
                default: return e.Value;
            }
        }
    }

    sealed class BooleanConverter : JSValueConverter
    {
        public override JSSchema Schema { get; } = new() { Kind = JSSchemaKind.Boolean, IsBuiltin = true };
        public override bool Accepts(JSTapeEntry entry) => entry.Op == JSTapeOp.Boolean;
        public override void Write(JSTape tape, object value) => tape.WriteBoolean((bool)value);
        /// <summary>
        /// A Null or Absent step gives null; any step other than Boolean throws through Expect.
        /// </summary>
        public override object? Read(ref JSTapeReader reader) => IsNull(ref reader) ? null : Expect(ref reader, JSTapeOp.Boolean).Number != 0;
    }

    sealed class StringConverter : JSValueConverter
    {
        public override JSSchema Schema { get; } = new() { Kind = JSSchemaKind.String, IsBuiltin = true };
        public override bool Accepts(JSTapeEntry entry) => entry.Op == JSTapeOp.String;
        public override void Write(JSTape tape, object value) => tape.WriteString((string)value);
        /// <summary>
        /// Null or Absent gives null; otherwise a String step is required.
        /// </summary>
        public override object? Read(ref JSTapeReader reader) => IsNull(ref reader) ? null : Expect(ref reader, JSTapeOp.String).Value;
    }

    sealed class BytesConverter : JSValueConverter
    {
        public override JSSchema Schema { get; } = new() { Kind = JSSchemaKind.Bytes, IsBuiltin = true };
        public override bool Accepts(JSTapeEntry entry) => entry.Op == JSTapeOp.Bytes;
        public override void Write(JSTape tape, object value) => tape.WriteBytes((byte[])value);
        /// <summary>
        /// ToArray copies, so the caller gets its own array and not the one held by the tape entry.
        /// </summary>
        public override object? Read(ref JSTapeReader reader) => IsNull(ref reader) ? null : ((byte[])Expect(ref reader, JSTapeOp.Bytes).Value!).ToArray();
    }

    /// <summary>
    /// Numbers (and flag enums) cross as JS numbers, i.e. doubles.
    /// </summary>
    sealed class NumberConverter(Type type) : JSValueConverter
    {
        /// <summary>
        /// NumberKind follows the underlying integer or floating type: uint gives UInt32, and a
        /// long-backed flags enum gives Int64.
        /// </summary>
        public override JSSchema Schema { get; } = new() { Kind = JSSchemaKind.Number, NumberKind = KindOf(type), IsBuiltin = true };
        public override bool Accepts(JSTapeEntry entry) => entry.Op == JSTapeOp.Number;
        /// <summary>
        /// A flags enum is first changed to its underlying integer, so a value of 3 is written as
        /// 3.0. Values cross as doubles, so 64-bit integers stay exact only up to 2^53.
        /// </summary>
        public override void Write(JSTape tape, object value) => tape.WriteNumber(Convert.ToDouble(type.IsEnum ? Convert.ChangeType(value, Enum.GetUnderlyingType(type)) : value));

        public override object? Read(ref JSTapeReader reader)
        {
            if (IsNull(ref reader)) return null;
            var n = Expect(ref reader, JSTapeOp.Number).Number;
            // Convert.ChangeType rounds a double to the nearest integer, with halves going to
            // even: 3.7 read as int gives 4 and 2.5 gives 2. A value out of range throws
            // OverflowException.
            return type.IsEnum ? Enum.ToObject(type, Convert.ChangeType(n, Enum.GetUnderlyingType(type))) : Convert.ChangeType(n, type);
        }

        /// <summary>
        /// Any other type code, such as Double or Char, falls to Float64.
        /// </summary>
        static JSSchemaKind KindOf(Type t) => Type.GetTypeCode(t.IsEnum ? Enum.GetUnderlyingType(t) : t) switch
        {
            TypeCode.SByte => JSSchemaKind.Int8,
            TypeCode.Byte => JSSchemaKind.UInt8,
            TypeCode.Int16 => JSSchemaKind.Int16,
            TypeCode.UInt16 => JSSchemaKind.UInt16,
            TypeCode.Int32 => JSSchemaKind.Int32,
            TypeCode.UInt32 => JSSchemaKind.UInt32,
            TypeCode.Int64 => JSSchemaKind.Int64,
            TypeCode.UInt64 => JSSchemaKind.UInt64,
            TypeCode.Single => JSSchemaKind.Float32,
            TypeCode.Decimal => JSSchemaKind.Decimal,
            _ => JSSchemaKind.Float64,
        };
    }

    sealed class EpochDateTimeConverter : JSValueConverter
    {
        public override JSSchema Schema { get; } = new() { Kind = JSSchemaKind.Number, NumberKind = JSSchemaKind.Float64, IsBuiltin = true };
        public override bool Accepts(JSTapeEntry entry) => entry.Op == JSTapeOp.Number;
        /// <summary>
        /// The date crosses as its Milliseconds value, and reading builds a new EpochDateTime from
        /// the number.
        /// </summary>
        public override void Write(JSTape tape, object value) => tape.WriteNumber(((EpochDateTime)value).Milliseconds);
        public override object? Read(ref JSTapeReader reader) => IsNull(ref reader) ? null : new EpochDateTime(Expect(ref reader, JSTapeOp.Number).Number);
    }

    /// <summary>
    /// EnumString values cross as their JS string.
    /// </summary>
    sealed class EnumStringConverter(Type type) : JSValueConverter
    {
        public override JSSchema Schema { get; } = new() { Kind = JSSchemaKind.String, IsBuiltin = true };
        public override bool Accepts(JSTapeEntry entry) => entry.Op == JSTapeOp.String;
        /// <summary>
        /// The JS string is whatever the EnumString's ToString gives.
        /// </summary>
        public override void Write(JSTape tape, object value) => tape.WriteString(value.ToString()!);
        /// <summary>
        /// Builds the EnumString through its constructor that takes the string read.
        /// </summary>
        public override object? Read(ref JSTapeReader reader) => IsNull(ref reader) ? null : Activator.CreateInstance(type, (string)Expect(ref reader, JSTapeOp.String).Value!);
    }

    /// <summary>
    /// A plain enum crosses as the same JS string its EnumString would hold.
    /// </summary>
    sealed class EnumConverter(Type type) : JSValueConverter
    {
        /// <summary>
        /// The closed EnumString type for this enum is made once per converter.
        /// </summary>
        readonly Type _enumString = typeof(EnumString<>).MakeGenericType(type);
        public override JSSchema Schema { get; } = new() { Kind = JSSchemaKind.String, IsBuiltin = true };
        public override bool Accepts(JSTapeEntry entry) => entry.Op == JSTapeOp.String;
        /// <summary>
        /// Wraps the enum value in its EnumString and writes that ToString, so both types write the
        /// same text.
        /// </summary>
        public override void Write(JSTape tape, object value) => tape.WriteString(Activator.CreateInstance(_enumString, value)!.ToString()!);

        public override object? Read(ref JSTapeReader reader)
        {
            if (IsNull(ref reader)) return null;
            var s = Activator.CreateInstance(_enumString, (string)Expect(ref reader, JSTapeOp.String).Value!)!;
            // An EnumValue of null means the string names no member, and that throws rather than
            // giving a default.
            return _enumString.GetProperty("EnumValue")!.GetValue(s) ?? throw new InvalidOperationException($"'{s}' is no value of {type.Name}.");
        }
    }

    /// <summary>
    /// A union writes the arm its value was stored as; reading picks the first arm that takes the
    /// kind of value found on the tape.
    /// </summary>
    sealed class UnionConverter : JSValueConverter
    {
        readonly Type _type;
        readonly Type[] _armTypes;
        readonly JSValueConverter[] _arms;

        public UnionConverter(Type type)
        {
            _type = type;
            // The arm types are the union's generic arguments in order; Union<ArrayBuffer,
            // DataView, byte[]> gives three arms.
            _armTypes = type.GetGenericArguments();
            // The arm converters are held in the same order as _armTypes, so an index means the
            // same arm in both arrays.
            _arms = _armTypes.Select(For).ToArray();
            Schema = new() { Kind = JSSchemaKind.Union, Members = _arms.Select(a => a.Schema).ToArray(), IsBuiltin = true };
        }

        public override JSSchema Schema { get; }
        public override bool Accepts(JSTapeEntry entry) => _arms.Any(a => a.Accepts(entry));

        public override void Write(JSTape tape, object value)
        {
            var union = (Union)value;
            // A union holding no value writes a Null step.
            if (union.Value is null) { tape.WriteNull(); return; }
            // The arm is chosen by exact ValueType. If ValueType is none of the arm types, IndexOf
            // gives -1 and the array lookup throws.
            _arms[System.Array.IndexOf(_armTypes, union.ValueType)].Write(tape, union.Value);
        }

        public override object? Read(ref JSTapeReader reader)
        {
            if (IsNull(ref reader)) return null;
            var entry = reader.Peek();
            // The first pass matches on the carried value. Two reference arms both accept any
            // Reference step, so this pass picks the arm whose type the wrapper on the tape is an
            // instance of.
            var i = System.Array.FindIndex(_armTypes, a => entry.Value != null && a.IsInstanceOfType(entry.Value) && _arms[System.Array.IndexOf(_armTypes, a)].Accepts(entry));
            // The fallback takes the first accepting arm in declaration order. A Number step,
            // whose Value is null, or a bare reference always lands here.
            if (i < 0) i = System.Array.FindIndex(_arms, a => a.Accepts(entry));
            if (i < 0) throw new InvalidOperationException($"No arm of {_type.Name} takes a {entry.Op}.");
            var value = _arms[i].Read(ref reader);
            // The union is built through its public constructor taking the chosen arm type.
            return _type.GetConstructor(new[] { _armTypes[i] })!.Invoke(new[] { value });
        }
    }

    sealed class DictionaryConverter(Type valueType) : JSValueConverter
    {
        readonly JSValueConverter _value = For(valueType);
        /// <summary>
        /// A fresh schema object is built on each access, with the value schema as Element.
        /// </summary>
        public override JSSchema Schema => new() { Kind = JSSchemaKind.Object, Element = _value.Schema, IsBuiltin = true };
        public override bool Accepts(JSTapeEntry entry) => entry.Op == JSTapeOp.BeginObject;

        public override void Write(JSTape tape, object value)
        {
            var d = (IDictionary)value;
            // The names come from Keys and the steps from Values, so the pairing relies on both
            // enumerating in matching order.
            tape.BeginObject(new JSShape(d.Keys.Cast<string>().ToArray()));
            foreach (var v in d.Values)
                if (v is null) tape.WriteNull(); else _value.Write(tape, v);
            tape.End();
        }

        public override object? Read(ref JSTapeReader reader)
        {
            if (IsNull(ref reader)) return null;
            var shape = (JSShape)Expect(ref reader, JSTapeOp.BeginObject).Value!;
            // Always a Dictionary<string, V>, whatever dictionary type was declared.
            var d = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(typeof(string), valueType))!;
            foreach (var name in shape.Names)
            {
                // Only Absent is skipped, while a Null step still stores its key with null.
                var absent = reader.PeekOp == JSTapeOp.Absent;
                var v = _value.Read(ref reader);
                if (!absent) d[name] = v;
            }
            // Unlike AnyConverter, the closing step must be End, or this throws.
            Expect(ref reader, JSTapeOp.End);
            return d;
        }
    }

    /// <summary>
    /// Arrays, lists and other sequences cross as JS arrays; read back as an array or a List.
    /// </summary>
    sealed class ArrayConverter(Type type, Type elementType) : JSValueConverter
    {
        readonly JSValueConverter _element = For(elementType);
        public override JSSchema Schema => new() { Kind = JSSchemaKind.Array, Element = _element.Schema, IsBuiltin = true };
        public override bool Accepts(JSTapeEntry entry) => entry.Op == JSTapeOp.BeginArray;

        public override void Write(JSTape tape, object value)
        {
            // Buffered first, because BeginArray needs the count before any element is written.
            var items = ((IEnumerable)value).Cast<object?>().ToList();
            tape.BeginArray(items.Count);
            foreach (var item in items)
                if (item is null) tape.WriteNull(); else _element.Write(tape, item);
            tape.End();
        }

        public override object? Read(ref JSTapeReader reader)
        {
            if (IsNull(ref reader)) return null;
            Expect(ref reader, JSTapeOp.BeginArray);
            // Elements are always collected into a List<T> first.
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType))!;
            while (reader.PeekOp != JSTapeOp.End) list.Add(_element.Read(ref reader));
            reader.Take();
            // A type that is not an array, such as IEnumerable<string> or List<T>, receives the
            // List<T> itself.
            if (!type.IsArray) return list;
            // An array type gets a copy of exactly the read length; three elements read as int[]
            // give a new int[3].
            var array = System.Array.CreateInstance(elementType, list.Count);
            list.CopyTo(array, 0);
            return array;
        }
    }

    /// <summary>
    /// A data class crosses through its registered codec.
    /// </summary>
    sealed class CodecConverter(Type type) : JSValueConverter
    {
        /// <summary>
        /// Looked up on each use, and this throws if no codec was registered for the type by then.
        /// </summary>
        IJSPocoCodec Codec => JSPocoCodecs.Get(type) ?? throw new NotSupportedException($"No codec is registered for {type.FullName}.");
        public override JSSchema Schema => Codec.Schema;
        public override bool Accepts(JSTapeEntry entry) => entry.Op == JSTapeOp.BeginObject;
        public override void Write(JSTape tape, object value) => Codec.WriteObject(tape, value);
        /// <summary>
        /// Null and Absent are consumed here; anything else goes to the codec's Read, which enters
        /// the object itself.
        /// </summary>
        public override object? Read(ref JSTapeReader reader) => IsNull(ref reader) ? null : Codec.ReadObject(ref reader);
    }

    /// <summary>
    /// A live JS object crosses by reference: the wrapper goes onto the tape, and reading gives
    /// back that wrapper, or a new wrapper of the wanted type around a bare reference.
    /// </summary>
    sealed class ReferenceConverter(Type type) : JSValueConverter
    {
        public override JSSchema Schema { get; } = new() { Kind = JSSchemaKind.Reference, IsBuiltin = true };
        public override bool Accepts(JSTapeEntry entry) => entry.Op == JSTapeOp.Reference;
        /// <summary>
        /// The wrapper object itself goes onto the tape, not a copy of its data.
        /// </summary>
        public override void Write(JSTape tape, object value) => tape.WriteReference(value);

        public override object? Read(ref JSTapeReader reader)
        {
            if (IsNull(ref reader)) return null;
            var value = Expect(ref reader, JSTapeOp.Reference).Value!;
            // A tape value already of the wanted type, such as an XRWebGLLayer read as XRLayer, is
            // returned as it is.
            if (type.IsInstanceOfType(value)) return value;
            // Otherwise the raw reference is taken, bare or from another wrapper's JSRef; a value
            // that is neither makes this cast throw.
            var jsRef = value as SpawnJSObjectReference ?? ((SpawnJSObject)value).JSRef;
            // Builds the wanted wrapper through its constructor taking a reference; an XRLayer
            // wrapper read as XRWebGLLayer becomes new XRWebGLLayer(layer.JSRef).
            return Activator.CreateInstance(type, jsRef);
        }
    }

    sealed class CallbackConverter(Type type) : JSValueConverter
    {
        public override JSSchema Schema { get; } = new() { Kind = JSSchemaKind.Callback, IsBuiltin = true };
        /// <summary>
        /// The type check lets a union tell apart two callback arms of different callback types.
        /// </summary>
        public override bool Accepts(JSTapeEntry entry) => entry.Op == JSTapeOp.Callback && type.IsInstanceOfType(entry.Value);
        public override void Write(JSTape tape, object value) => tape.WriteCallback(value);
        /// <summary>
        /// The callback object stored on the tape comes back unchanged.
        /// </summary>
        public override object? Read(ref JSTapeReader reader) => IsNull(ref reader) ? null : Expect(ref reader, JSTapeOp.Callback).Value;
    }
}
