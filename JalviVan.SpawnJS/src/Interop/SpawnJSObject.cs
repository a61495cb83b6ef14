namespace JalviVan.SpawnJS
{
    /// <summary>
    /// Base of the .NET wrappers of JavaScript objects. A wrapper holds only its reference; its
    /// members read and write the live object through <see cref="JSRef"/>.
    /// </summary>
    public class SpawnJSObject : IDisposable
    {
        static SpawnJSRuntime? _js;

        /// <summary>
        /// The runtime that wrappers created from .NET (new HTMLStyleElement()) live in: the first
        /// runtime created, unless the caller sets another.
        /// </summary>
        public static SpawnJSRuntime JS
        {
            get => _js ?? throw new InvalidOperationException("No SpawnJSRuntime has been created.");
            set => _js = value;
        }

        internal static void SetDefault(SpawnJSRuntime runtime) => Interlocked.CompareExchange(ref _js, runtime, null);

        public SpawnJSObjectReference JSRef { get; }

        public SpawnJSObject(SpawnJSObjectReference _ref) => JSRef = _ref;

        public void Dispose() => JSRef.Dispose();
    }
}
