using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace JalviVan.SpawnJS
{
    /// <summary>
    /// Holds one value of one of two kinds, tagged 1 to 2 by the position of its type argument.
    /// Same rules as the other arities: the tag, not the runtime type of Value, picks the branch.
    /// </summary>
    public class Union<T1, T2> : Union
    {
        /// <summary>
        /// Returns the held value when the tag matches, default otherwise (no exception). A null
        /// instance throws NullReferenceException.
        /// </summary>
        public static explicit operator T1(Union<T1, T2> instance) => instance._type == 1 ? (T1)instance.Value : default;
        public static explicit operator T2(Union<T1, T2> instance) => instance._type == 2 ? (T2)instance.Value : default;
        /// <summary>
        /// A null argument gives a null union reference, not a union that holds null.
        /// </summary>
        public static implicit operator Union<T1, T2>(T1 instance) => (object?)instance == null ? null : new Union<T1, T2>(instance);
        public static implicit operator Union<T1, T2>(T2 instance) => (object?)instance == null ? null : new Union<T1, T2>(instance);

        /// <summary>
        /// The tag passed to the base is the type argument's position. These constructors do not
        /// check for null.
        /// </summary>
        public Union(T1 value) : base(value, typeof(T1), 1) { }
        public Union(T2 value) : base(value, typeof(T2), 2) { }

        /// <summary>
        /// Calls exactly the callback chosen by the tag; a tag outside 1 to 2 throws.
        /// </summary>
        public void Match(Action<T1> matchT1, Action<T2> matchT2)
        {
            switch (_type)
            {
                case 1:
                    matchT1((T1)Value);
                    break;
                case 2:
                    matchT2((T2)Value);
                    break;
                default:
                    throw new InvalidOperationException(InvalidStateMessage);
            }
        }

        /// <summary>
        /// Value-returning form of Match: the result is whatever the chosen callback returns.
        /// </summary>
        public T Match<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] T>(Func<T1, T> matchT1, Func<T2, T> matchT2)
            => _type switch
            {
                1 => matchT1((T1)Value),
                2 => matchT2((T2)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };

        /// <summary>
        /// Applies map when the tag picks its kind; otherwise returns this same instance.
        /// </summary>
        public Union<T1, T2> Map(Func<T1, Union<T1, T2>> map) => _type == 1 ? map((T1)Value) : this;
        public Union<T1, T2> Map(Func<T2, Union<T1, T2>> map) => _type == 2 ? map((T2)Value) : this;

        /// <summary>
        /// Async form of Map: the callback's task is returned as is; other kinds come back in a
        /// completed task holding this instance.
        /// </summary>
        public Task<Union<T1, T2>> MapAsync(Func<T1, Task<Union<T1, T2>>> map) => _type == 1 ? map((T1)Value) : Task.FromResult(this);
        public Task<Union<T1, T2>> MapAsync(Func<T2, Task<Union<T1, T2>>> map) => _type == 2 ? map((T2)Value) : Task.FromResult(this);

        /// <summary>
        /// Replaces one kind by TResult; the other kinds keep their positions and go through the new
        /// union's implicit conversion (so a held null comes out as a null union).
        /// </summary>
        public Union<TResult, T2> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T1, Union<TResult, T2>> map)
            => _type switch
            {
                1 => map((T1)Value),
                2 => (Union<TResult, T2>)(T2)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        public Union<T1, TResult> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T2, Union<T1, TResult>> map)
            => _type switch
            {
                1 => (Union<T1, TResult>)(T1)Value,
                2 => map((T2)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        public Task<Union<TResult, T2>> MapAsync<TResult>(Func<T1, Task<Union<TResult, T2>>> map)
            => _type switch
            {
                1 => map((T1)Value),
                2 => Task.FromResult((Union<TResult, T2>)(T2)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        public Task<Union<T1, TResult>> MapAsync<TResult>(Func<T2, Task<Union<T1, TResult>>> map)
            => _type switch
            {
                1 => Task.FromResult((Union<T1, TResult>)(T1)Value),
                2 => map((T2)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
    }
}
