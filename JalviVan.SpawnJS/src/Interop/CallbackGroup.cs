namespace JalviVan.SpawnJS
{
    /// <summary>
    /// Callbacks handed to JavaScript together (written as an array of functions) and released
    /// together.
    /// </summary>
    public class CallbackGroup : IDisposable
    {
        public List<Callback> Callbacks { get; set; } = new();

        public void Dispose() => Callbacks.ForEach(c => c.Dispose());
    }

    /// <summary>
    /// Names a method on the interop side for JavaScript to call.
    /// </summary>
    public class InteropMethod
    {
        public string Name { get; set; } = default!;
    }
}
