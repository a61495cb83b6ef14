namespace JalviVan.SpawnJS
{
    /// <summary>
    /// What one step of a tape holds.
    /// </summary>
    public enum JSTapeOp : byte
    {
        /// <summary>A member left out of the JS object (not the same as null).</summary>
        Absent,
        Null,
        Boolean,
        Number,
        String,
        /// <summary>A byte[] (a Uint8Array on the JS side).</summary>
        Bytes,
        /// <summary>Starts an array; Number is its length, its elements follow, then End.</summary>
        BeginArray,
        /// <summary>Starts an object; Value is its JSShape, one value per name follows, then End.</summary>
        BeginObject,
        End,
        /// <summary>A live JS object, passed by reference (Value is its reference).</summary>
        Reference,
        /// <summary>A .NET callback JS may call (Value is the callback).</summary>
        Callback,
    }

    /// <summary>
    /// One step of a tape.
    /// </summary>
    public readonly record struct JSTapeEntry(JSTapeOp Op, double Number = 0, object? Value = null);

    /// <summary>
    /// The .NET side of the wire to JavaScript: a flat run of values in the order the codecs write
    /// them. Objects carry their shape (member names) once, and then one value per name, so a
    /// member left out (absent) and a member set to null stay apart.
    /// </summary>
    public sealed class JSTape
    {
        readonly List<JSTapeEntry> _entries = new();

        /// <summary>
        /// How many arrays and objects are open at the write position.
        /// </summary>
        public int Depth { get; private set; }

        public IReadOnlyList<JSTapeEntry> Entries => _entries;

        public void WriteAbsent() => _entries.Add(new(JSTapeOp.Absent));
        public void WriteNull() => _entries.Add(new(JSTapeOp.Null));
        public void WriteBoolean(bool value) => _entries.Add(new(JSTapeOp.Boolean, value ? 1 : 0));
        public void WriteNumber(double value) => _entries.Add(new(JSTapeOp.Number, value));
        public void WriteString(string value) => _entries.Add(new(JSTapeOp.String, 0, value));
        public void WriteBytes(byte[] value) => _entries.Add(new(JSTapeOp.Bytes, value.Length, value.ToArray()));
        public void WriteReference(object jsObject) => _entries.Add(new(JSTapeOp.Reference, 0, jsObject));
        public void WriteCallback(object callback) => _entries.Add(new(JSTapeOp.Callback, 0, callback));

        public void BeginArray(int length)
        {
            _entries.Add(new(JSTapeOp.BeginArray, length));
            Depth++;
        }

        public void BeginObject(JSShape shape)
        {
            _entries.Add(new(JSTapeOp.BeginObject, shape.Names.Count, shape));
            Depth++;
        }

        public void End()
        {
            if (Depth == 0) throw new InvalidOperationException("End without an open array or object.");
            _entries.Add(new(JSTapeOp.End));
            Depth--;
        }

        public JSTapeReader GetReader() => new(this);

        /// <summary>
        /// Builds the plain value JavaScript gets from the value at <paramref name="position"/>:
        /// null, bool, double, string, byte[], a List for an array, a Dictionary for an object
        /// (absent members left out), or the reference/callback itself.
        /// </summary>
        public object? Materialize(int position = 0) => Materialize(ref position);

        object? Materialize(ref int position)
        {
            var e = _entries[position++];
            switch (e.Op)
            {
                case JSTapeOp.Absent:
                case JSTapeOp.Null: return null;
                case JSTapeOp.Boolean: return e.Number != 0;
                case JSTapeOp.Number: return e.Number;
                case JSTapeOp.BeginArray:
                    var list = new List<object?>((int)e.Number);
                    while (_entries[position].Op != JSTapeOp.End) list.Add(Materialize(ref position));
                    position++;
                    return list;
                case JSTapeOp.BeginObject:
                    var obj = new Dictionary<string, object?>();
                    foreach (var name in ((JSShape)e.Value!).Names)
                    {
                        var absent = _entries[position].Op == JSTapeOp.Absent;
                        var v = Materialize(ref position);
                        if (!absent) obj[name] = v;
                    }
                    position++;
                    return obj;
                default: return e.Value;
            }
        }
    }

    /// <summary>
    /// Reads a tape back. Inside an object, members are found by name, so a reader whose names are
    /// in another order than the writer's, or that asks for a name the writer left out, still gets
    /// the right value (absent for a missing name).
    /// </summary>
    public struct JSTapeReader
    {
        readonly IReadOnlyList<JSTapeEntry> _entries;
        readonly Stack<(int[] Slots, int Next, int After)> _objects;

        public int Position { get; private set; }

        public JSTapeReader(JSTape tape)
        {
            _entries = tape.Entries;
            _objects = new();
            Position = 0;
        }

        public JSTapeEntry Peek() => Position < _entries.Count ? _entries[Position] : new(JSTapeOp.Absent);

        public JSTapeOp PeekOp => Peek().Op;

        /// <summary>
        /// Takes the current step and moves past it (past the Begin step only, for arrays and objects).
        /// </summary>
        public JSTapeEntry Take() => Position < _entries.Count ? _entries[Position++] : new(JSTapeOp.Absent);

        /// <summary>
        /// Moves past the whole value at the read position.
        /// </summary>
        public void Skip() => Position = After(Position);

        int After(int position)
        {
            var op = _entries[position++].Op;
            if (op is JSTapeOp.BeginArray or JSTapeOp.BeginObject)
            {
                while (_entries[position].Op != JSTapeOp.End) position = After(position);
                position++;
            }
            return position;
        }

        /// <summary>
        /// Enters the object at the read position and lines its members up with
        /// <paramref name="names"/>. Returns false (and takes the step) if the value is null or absent.
        /// </summary>
        public bool EnterObject(IReadOnlyList<string> names)
        {
            var e = Take();
            if (e.Op is JSTapeOp.Null or JSTapeOp.Absent) return false;
            if (e.Op != JSTapeOp.BeginObject) throw new InvalidOperationException($"Expected an object on the tape, found {e.Op}.");
            var written = ((JSShape)e.Value!).Names;
            var at = new int[written.Count];
            var p = Position;
            for (var i = 0; i < at.Length; i++) { at[i] = p; p = After(p); }
            var slots = new int[names.Count];
            for (var i = 0; i < slots.Length; i++)
            {
                var k = IndexOf(written, names[i]);
                slots[i] = k < 0 ? -1 : at[k];
            }
            _objects.Push((slots, 0, p + 1));
            return true;
        }

        static int IndexOf(IReadOnlyList<string> names, string name)
        {
            for (var i = 0; i < names.Count; i++) if (names[i] == name) return i;
            return -1;
        }

        /// <summary>
        /// Moves to the next member of the object entered last. Returns false when the writer left
        /// that member out.
        /// </summary>
        public bool NextMember()
        {
            var (slots, next, after) = _objects.Pop();
            _objects.Push((slots, next + 1, after));
            if (next >= slots.Length) throw new InvalidOperationException("More members read than the codec names.");
            if (slots[next] < 0) return false;
            Position = slots[next];
            return true;
        }

        public void ExitObject() => Position = _objects.Pop().After;
    }
}
