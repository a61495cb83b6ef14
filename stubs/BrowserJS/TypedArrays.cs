// Stands in for the browser's ArrayBuffer and Uint8Array: bytes held in .NET arrays, views that
// share their buffer.
namespace BrowserJS
{
    public class JsArrayBuffer : JsObject
    {
        public byte[] Data { get; }

        public JsArrayBuffer(byte[] data, JsObject? prototype) : base(prototype) => Data = data;

        public override object? Get(string name) => name == "byteLength" ? (double)Data.Length : base.Get(name);
    }

    /// <summary>
    /// A Uint8Array: a view of Length bytes of Buffer from Offset.
    /// </summary>
    public class JsUint8Array : JsObject
    {
        public JsArrayBuffer Buffer { get; }
        public int Offset { get; }
        public int Length { get; }

        public JsUint8Array(JsArrayBuffer buffer, int offset, int length, JsObject? prototype) : base(prototype)
        {
            Buffer = buffer;
            Offset = offset;
            Length = length;
        }

        public Span<byte> Span => Buffer.Data.AsSpan(Offset, Length);

        public override object? Get(string name) => name switch
        {
            "length" or "byteLength" => (double)Length,
            "byteOffset" => (double)Offset,
            "buffer" => Buffer,
            _ when int.TryParse(name, out int i) => i >= 0 && i < Length ? (double)Buffer.Data[Offset + i] : null,
            _ => base.Get(name),
        };

        public override void Set(string name, object? value)
        {
            // A plain C# cast converts the value, not JavaScript's modulo-256 rule, so
            // out-of-range numbers need not wrap as they do in a browser.
            if (int.TryParse(name, out int i)) { if (i >= 0 && i < Length) Buffer.Data[Offset + i] = (byte)Convert.ToDouble(value); }
            else base.Set(name, value);
        }
    }

    public partial class Browser
    {
        JsObject _uint8ArrayPrototype = null!, _arrayBufferPrototype = null!;

        /// <summary>A new Uint8Array holding a copy of the bytes.</summary>
        public JsUint8Array NewUint8Array(byte[] bytes) => new(new JsArrayBuffer(bytes.ToArray(), _arrayBufferPrototype), 0, bytes.Length, _uint8ArrayPrototype);

        /// <summary>JS's relative index: negative counts from the end, clamped to 0..length.</summary>
        static int Index(object? arg, int length, int fallback)
        {
            if (arg == null) return fallback;
            int i = (int)Convert.ToDouble(arg);
            return Math.Clamp(i < 0 ? length + i : i, 0, length);
        }

        void AddTypedArrays()
        {
            _arrayBufferPrototype = new JsObject().Method("slice", (self, a) =>
            {
                var data = ((JsArrayBuffer)self).Data;
                int start = Index(a.ElementAtOrDefault(0), data.Length, 0), end = Index(a.ElementAtOrDefault(1), data.Length, data.Length);
                return new JsArrayBuffer(data[start..Math.Max(start, end)], _arrayBufferPrototype);
            });
            var arrayBuffer = new JsFunction("ArrayBuffer", (_, a) => new JsArrayBuffer(new byte[(int)Convert.ToDouble(a.ElementAtOrDefault(0) ?? 0.0)], _arrayBufferPrototype));
            arrayBuffer["prototype"] = _arrayBufferPrototype;
            Global["ArrayBuffer"] = arrayBuffer;

            // The fill method ignores its start and end arguments and fills the whole view, unlike
            // a browser's fill.
            _uint8ArrayPrototype = new JsObject()
                .Method("slice", (self, a) => NewUint8Array(Range((JsUint8Array)self, a).ToArray()))
                .Method("set", (self, a) =>
                {
                    var view = (JsUint8Array)self;
                    // Sources or offsets that do not fit throw .NET exceptions here, not a
                    // browser's RangeError.
                    GetBytes(a[0]!).CopyTo(view.Span[(int)Convert.ToDouble(a.ElementAtOrDefault(1) ?? 0.0)..]);
                    return null;
                })
                .Method("fill", (self, a) => { ((JsUint8Array)self).Span.Fill((byte)Convert.ToDouble(a[0])); return self; })
                .Method("subarray", (self, a) =>
                {
                    var view = (JsUint8Array)self;
                    int start = Index(a.ElementAtOrDefault(0), view.Length, 0), end = Index(a.ElementAtOrDefault(1), view.Length, view.Length);
                    return new JsUint8Array(view.Buffer, view.Offset + start, Math.Max(0, end - start), _uint8ArrayPrototype);
                });
            // A buffer offset is clamped, with a negative one counting from the end, where a
            // browser throws a RangeError; a given length is not checked.
            var uint8Array = new JsFunction("Uint8Array", (_, a) => a.ElementAtOrDefault(0) switch
            {
                null => NewUint8Array(Array.Empty<byte>()),
                double length => NewUint8Array(new byte[(int)length]),
                JsUint8Array source => NewUint8Array(source.Span.ToArray()),
                JsArrayBuffer buffer => new JsUint8Array(buffer, Index(a.ElementAtOrDefault(1), buffer.Data.Length, 0),
                    a.ElementAtOrDefault(2) is double n ? (int)n : buffer.Data.Length - Index(a.ElementAtOrDefault(1), buffer.Data.Length, 0), _uint8ArrayPrototype),
                JsArray items => NewUint8Array(items.Items.Select(x => (byte)Convert.ToDouble(x)).ToArray()),
                var other => throw new JsError("TypeError", $"Uint8Array cannot be made from {other}"),
            });
            uint8Array["prototype"] = _uint8ArrayPrototype;
            Global["Uint8Array"] = uint8Array;
        }

        static Span<byte> Range(JsUint8Array view, object?[] a)
        {
            int start = Index(a.ElementAtOrDefault(0), view.Length, 0), end = Index(a.ElementAtOrDefault(1), view.Length, view.Length);
            return view.Span[start..Math.Max(start, end)];
        }
    }
}
