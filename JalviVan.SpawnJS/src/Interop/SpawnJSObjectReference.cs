namespace JalviVan.SpawnJS
{
    /// <summary>
    /// A live JavaScript object. Every Get, Set and Call goes to the object itself; nothing is
    /// cached on the .NET side.
    /// </summary>
    public class SpawnJSObjectReference : IDisposable
    {
        public SpawnJSRuntime Runtime { get; }

        /// <summary>The host's handle to the object.</summary>
        public object Handle { get; }

        public SpawnJSObjectReference(SpawnJSRuntime runtime, object handle)
        {
            Runtime = runtime;
            Handle = handle;
        }

        public T Get<T>(string name) => Runtime.FromJS<T>(Runtime.Host.GetProperty(Handle, name));

        public void Set(string name, object? value) => Runtime.Host.SetProperty(Handle, name, Runtime.ToJS(value));

        public T Call<T>(string name, params object?[] args) => Runtime.FromJS<T>(Runtime.Host.Call(Handle, name, Runtime.ToJSArgs(args)));

        public void CallVoid(string name, params object?[] args) => Runtime.Host.Call(Handle, name, Runtime.ToJSArgs(args));

        public async Task<T> CallAsync<T>(string name, params object?[] args) => Runtime.FromJS<T>(await Runtime.Host.CallAsync(Handle, name, Runtime.ToJSArgs(args)));

        public Task CallVoidAsync(string name, params object?[] args) => Runtime.Host.CallAsync(Handle, name, Runtime.ToJSArgs(args));

        public void Dispose() => Runtime.Host.Release(Handle);
    }
}
