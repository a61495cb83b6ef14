// Stands in for the browser's JavaScript object model: plain objects with properties and a
// prototype, functions (backed by .NET delegates), arrays and JS errors.
namespace BrowserJS
{
    /// <summary>
    /// A JavaScript object: own properties, looked up along the prototype chain when missing.
    /// </summary>
    public class JsObject
    {
        readonly Dictionary<string, object?> _properties = new();

        public JsObject? Prototype { get; set; }

        public JsObject(JsObject? prototype = null) => Prototype = prototype;

        /// <summary>this[name]; null for undefined.</summary>
        public virtual object? Get(string name) => _properties.TryGetValue(name, out var v) ? v : Prototype?.Get(name);

        public virtual void Set(string name, object? value) => _properties[name] = value;

        public bool HasOwn(string name) => _properties.ContainsKey(name);

        /// <summary>The own property names (Object.keys).</summary>
        public IEnumerable<string> Keys => _properties.Keys;

        public object? this[string name] { get => Get(name); set => Set(name, value); }

        /// <summary>Adds a method: this[name] = function(...args) { return body(this, args); }.</summary>
        public JsObject Method(string name, Func<JsObject, object?[], object?> body)
        {
            Set(name, new JsFunction(name, (self, args) => body((JsObject)self!, args)));
            return this;
        }

        /// <summary>Calls this[name] with this as receiver; a TypeError when it is not a function.</summary>
        public object? Invoke(string name, params object?[] args)
            => Get(name) is JsFunction fn ? fn.Call(this, args) : throw new JsError("TypeError", $"{name} is not a function");
    }

    /// <summary>
    /// A function. Called with new, it gets a fresh object as this and returns it unless the body
    /// returns another object.
    /// </summary>
    public class JsFunction : JsObject
    {
        readonly Func<object?, object?[], object?> _body;

        public string Name { get; }

        public JsFunction(string name, Func<object?, object?[], object?> body)
        {
            Name = name;
            _body = body;
        }

        public object? Call(object? self, params object?[] args) => _body(self, args);

        public JsObject Construct(object?[] args)
        {
            var self = new JsObject(Get("prototype") as JsObject);
            return _body(self, args) as JsObject ?? self;
        }
    }

    /// <summary>
    /// An array: indices and length.
    /// </summary>
    public class JsArray : JsObject
    {
        public List<object?> Items { get; }

        public JsArray(IEnumerable<object?> items) => Items = items.ToList();

        public override object? Get(string name)
        {
            if (name == "length") return (double)Items.Count;
            if (int.TryParse(name, out int i)) return i >= 0 && i < Items.Count ? Items[i] : null;
            return base.Get(name);
        }

        public override void Set(string name, object? value)
        {
            if (int.TryParse(name, out int i) && i >= 0)
            {
                while (Items.Count <= i) Items.Add(null);
                Items[i] = value;
            }
            else base.Set(name, value);
        }
    }

    /// <summary>
    /// A thrown JavaScript error (TypeError, DOMException …).
    /// </summary>
    public class JsError : Exception
    {
        public string Name { get; }

        public JsError(string name, string message) : base($"{name}: {message}") => Name = name;
    }
}
