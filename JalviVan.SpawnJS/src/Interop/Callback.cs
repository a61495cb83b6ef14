namespace JalviVan.SpawnJS
{
    /// <summary>
    /// A .NET delegate that JavaScript can call. Handed to JS (as an argument, a property value or
    /// a member of an options object) it becomes a function; each call converts the JS arguments
    /// to the delegate's parameter types and the result back to JS. The same callback is the same
    /// function every time it is handed over, until it is disposed.
    /// </summary>
    public abstract class Callback : IDisposable
    {
        readonly Delegate _target;

        protected Callback(Delegate target) => _target = target;

        /// <summary>Raised when the callback is disposed, so its JS functions are released.</summary>
        internal event Action? Released;

        internal object? Invoke(SpawnJSRuntime runtime, object?[] args)
        {
            var parameters = _target.Method.GetParameters();
            var values = new object?[parameters.Length];
            for (int i = 0; i < values.Length; i++)
                values[i] = runtime.FromJS(i < args.Length ? args[i] : null, parameters[i].ParameterType);
            try
            {
                return runtime.ToJS(_target.DynamicInvoke(values));
            }
            catch (System.Reflection.TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException);
                throw;
            }
        }

        public void Dispose()
        {
            Released?.Invoke();
            Released = null;
        }
    }

    public class ActionCallback<T1> : Callback
    {
        public ActionCallback(Action<T1> action) : base(action) { }
    }

    public class ActionCallback<T1, T2> : Callback
    {
        public ActionCallback(Action<T1, T2> action) : base(action) { }
    }

    public class FuncCallback<TResult> : Callback
    {
        public FuncCallback(Func<TResult> func) : base(func) { }
    }

    public class FuncCallback<T1, TResult> : Callback
    {
        public FuncCallback(Func<T1, TResult> func) : base(func) { }
    }

    public class FuncCallback<T1, T2, TResult> : Callback
    {
        public FuncCallback(Func<T1, T2, TResult> func) : base(func) { }
    }

    public class FuncCallback<T1, T2, T3, TResult> : Callback
    {
        public FuncCallback(Func<T1, T2, T3, TResult> func) : base(func) { }
    }
}
