/*
 * Implements a four-way tagged union where every reading member branches on the numeric tag in
 * _type and casts Value to the type argument at that slot. Values come in through the implicit
 * conversions, which return null for a null argument, or through the constructors, which do not
 * check. Values go out through the explicit casts, through Match, or through the Map and Reduce
 * families, which build a union with the same, a changed or a shorter type list. In the
 * type-changing Map and Reduce members, each untouched value is cast to its own type and passed
 * through the target union's implicit conversion, so it lands at its type's position in the target
 * list. The async variants work the same way but wrap the untouched branches in completed tasks.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace JalviVan.SpawnJS
{
    /// <summary>
    /// Holds one value of one of four kinds, tagged 1 to 4 by the position of its type argument.
    /// Same rules as the other arities: the tag, not the runtime type of Value, picks the branch.
    /// </summary>
    public class Union<T1, T2, T3, T4> : Union
    {
        /// <summary>
        /// Returns the held value when the tag matches, default otherwise (no exception). A null
        /// instance throws NullReferenceException.
        /// </summary>
        public static explicit operator T1(Union<T1, T2, T3, T4> instance) => instance._type == 1 ? (T1)instance.Value : default;
        /// <summary>
        /// Slot 2 gets the same tag check: a union tagged 1 cast to T2 gives default(T2), for
        /// example null for a string, without any error. A returned null or zero therefore does not
        /// show that the tag was 2.
        /// </summary>
        public static explicit operator T2(Union<T1, T2, T3, T4> instance) => instance._type == 2 ? (T2)instance.Value : default;
        /// <summary>
        /// Slot 3: the cast inside runs only after the tag matches, so a value stored in another
        /// slot is never cast to T3 here.
        /// </summary>
        public static explicit operator T3(Union<T1, T2, T3, T4> instance) => instance._type == 3 ? (T3)instance.Value : default;
        /// <summary>
        /// Slot 4: when T4 is a value type such as double, a mismatched tag returns 0.
        /// </summary>
        public static explicit operator T4(Union<T1, T2, T3, T4> instance) => instance._type == 4 ? (T4)instance.Value : default;
        /// <summary>
        /// A null argument gives a null union reference, not a union that holds null.
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4>(T1 instance) => (object?)instance == null ? null : new Union<T1, T2, T3, T4>(instance);
        /// <summary>
        /// When T2 is a value type, the boxed argument is never null, so this always builds a union
        /// tagged 2. Only a reference type, or a Nullable&lt;T&gt; with no value, gives a null
        /// union.
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4>(T2 instance) => (object?)instance == null ? null : new Union<T1, T2, T3, T4>(instance);
        /// <summary>
        /// The compiler picks the overload, and with it the tag, from the argument's static type,
        /// not from a runtime check. For example, with T3 = string, passing "x" gives tag 3.
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4>(T3 instance) => (object?)instance == null ? null : new Union<T1, T2, T3, T4>(instance);
        /// <summary>
        /// Slot 4: this conversion allocates a new union on every call, even for an equal value.
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4>(T4 instance) => (object?)instance == null ? null : new Union<T1, T2, T3, T4>(instance);

        /// <summary>
        /// The tag passed to the base is the type argument's position. These constructors do not
        /// check for null.
        /// </summary>
        public Union(T1 value) : base(value, typeof(T1), 1) { }
        /// <summary>
        /// Unlike the implicit conversion, this constructor can store a null T2 under tag 2. Match
        /// then passes null to the T2 callback.
        /// </summary>
        public Union(T2 value) : base(value, typeof(T2), 2) { }
        /// <summary>
        /// typeof(T3) is the declared slot type, not value.GetType(), so a subclass instance passed
        /// here still comes with typeof(T3).
        /// </summary>
        public Union(T3 value) : base(value, typeof(T3), 3) { }
        public Union(T4 value) : base(value, typeof(T4), 4) { }

        /// <summary>
        /// Calls exactly the callback chosen by the tag; a tag outside 1 to 4 throws.
        /// </summary>
        public void Match(Action<T1> matchT1, Action<T2> matchT2, Action<T3> matchT3, Action<T4> matchT4)
        {
            // Only the tag decides which callback runs; the unchosen callbacks are never touched.
            // Passing null for a branch that cannot occur does not throw.
            switch (_type)
            {
                case 1:
                    // If Value cannot be cast to T1, the cast throws InvalidCastException before
                    // matchT1 is invoked.
                    matchT1((T1)Value);
                    break;
                case 2:
                    matchT2((T2)Value);
                    break;
                case 3:
                    matchT3((T3)Value);
                    break;
                case 4:
                    matchT4((T4)Value);
                    break;
                // No callback has run when this branch throws, so a failed Match has no callback
                // side effects.
                default:
                    throw new InvalidOperationException(InvalidStateMessage);
            }
        }

        /// <summary>
        /// Value-returning form of Match: the result is whatever the chosen callback returns.
        /// </summary>
        public T Match<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] T>(Func<T1, T> matchT1, Func<T2, T> matchT2, Func<T3, T> matchT3, Func<T4, T> matchT4)
            => _type switch
            {
                1 => matchT1((T1)Value),
                2 => matchT2((T2)Value),
                3 => matchT3((T3)Value),
                4 => matchT4((T4)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };

        /// <summary>
        /// Applies map when the tag picks its kind; otherwise returns this same instance.
        /// </summary>
        public Union<T1, T2, T3, T4> Map(Func<T1, Union<T1, T2, T3, T4>> map) => _type == 1 ? map((T1)Value) : this;
        /// <summary>
        /// With tag 2, map's result is returned unchanged, even if it carries another tag or is
        /// null. For example, a map that returns a T4 value through the implicit conversion yields
        /// a union tagged 4.
        /// </summary>
        public Union<T1, T2, T3, T4> Map(Func<T2, Union<T1, T2, T3, T4>> map) => _type == 2 ? map((T2)Value) : this;
        /// <summary>
        /// For any tag other than 3, the receiver itself is returned rather than a copy.
        /// </summary>
        public Union<T1, T2, T3, T4> Map(Func<T3, Union<T1, T2, T3, T4>> map) => _type == 3 ? map((T3)Value) : this;
        /// <summary>
        /// Slot 4: map is called at most once, and only for tag 4.
        /// </summary>
        public Union<T1, T2, T3, T4> Map(Func<T4, Union<T1, T2, T3, T4>> map) => _type == 4 ? map((T4)Value) : this;

        /// <summary>
        /// Async form of Map: the callback's task is returned as is; other kinds come back in a
        /// completed task holding this instance.
        /// </summary>
        public Task<Union<T1, T2, T3, T4>> MapAsync(Func<T1, Task<Union<T1, T2, T3, T4>>> map) => _type == 1 ? map((T1)Value) : Task.FromResult(this);
        /// <summary>
        /// These members are not async, so an exception thrown by map before it produces a task
        /// escapes from this call instead of faulting a task.
        /// </summary>
        public Task<Union<T1, T2, T3, T4>> MapAsync(Func<T2, Task<Union<T1, T2, T3, T4>>> map) => _type == 2 ? map((T2)Value) : Task.FromResult(this);
        /// <summary>
        /// A null task returned by map is handed back to the caller unchanged.
        /// </summary>
        public Task<Union<T1, T2, T3, T4>> MapAsync(Func<T3, Task<Union<T1, T2, T3, T4>>> map) => _type == 3 ? map((T3)Value) : Task.FromResult(this);
        public Task<Union<T1, T2, T3, T4>> MapAsync(Func<T4, Task<Union<T1, T2, T3, T4>>> map) => _type == 4 ? map((T4)Value) : Task.FromResult(this);

        /// <summary>
        /// Replaces one kind by TResult; the other kinds keep their positions and go through the new
        /// union's implicit conversion (so a held null comes out as a null union).
        /// </summary>
        public Union<TResult, T2, T3, T4> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T1, Union<TResult, T2, T3, T4>> map)
            => _type switch
            {
                1 => map((T1)Value),
                2 => (Union<TResult, T2, T3, T4>)(T2)Value,
                3 => (Union<TResult, T2, T3, T4>)(T3)Value,
                4 => (Union<TResult, T2, T3, T4>)(T4)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        /// <summary>
        /// Swaps T2 for TResult. A union tagged 3 holding true (T3 = bool) becomes Union&lt;T1,
        /// TResult, bool, T4&gt; tagged 3 through the bool conversion. For tag 2, map alone decides
        /// the result's tag.
        /// </summary>
        public Union<T1, TResult, T3, T4> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T2, Union<T1, TResult, T3, T4>> map)
            => _type switch
            {
                1 => (Union<T1, TResult, T3, T4>)(T1)Value,
                2 => map((T2)Value),
                3 => (Union<T1, TResult, T3, T4>)(T3)Value,
                4 => (Union<T1, TResult, T3, T4>)(T4)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        /// <summary>
        /// Only tag 3 calls map. Tags 1, 2 and 4 are rebuilt as new union objects with the same
        /// slot numbers, or as null when the held value is null.
        /// </summary>
        public Union<T1, T2, TResult, T4> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T3, Union<T1, T2, TResult, T4>> map)
            => _type switch
            {
                1 => (Union<T1, T2, TResult, T4>)(T1)Value,
                2 => (Union<T1, T2, TResult, T4>)(T2)Value,
                3 => map((T3)Value),
                4 => (Union<T1, T2, TResult, T4>)(T4)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        /// <summary>
        /// Slot 4 swap: tags 1 to 3 keep their numbers because the two type lists differ only at
        /// position 4.
        /// </summary>
        public Union<T1, T2, T3, TResult> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T4, Union<T1, T2, T3, TResult>> map)
            => _type switch
            {
                1 => (Union<T1, T2, T3, TResult>)(T1)Value,
                2 => (Union<T1, T2, T3, TResult>)(T2)Value,
                3 => (Union<T1, T2, T3, TResult>)(T3)Value,
                4 => map((T4)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        /// <summary>
        /// The switch runs when the method is called, so a tag outside 1 to 4 throws from the call
        /// itself and not through the returned task.
        /// </summary>
        public Task<Union<TResult, T2, T3, T4>> MapAsync<TResult>(Func<T1, Task<Union<TResult, T2, T3, T4>>> map)
            => _type switch
            {
                1 => map((T1)Value),
                2 => Task.FromResult((Union<TResult, T2, T3, T4>)(T2)Value),
                3 => Task.FromResult((Union<TResult, T2, T3, T4>)(T3)Value),
                4 => Task.FromResult((Union<TResult, T2, T3, T4>)(T4)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        /// <summary>
        /// Slot 2 swap: tags 1, 3 and 4 keep their numbers and come back in completed tasks.
        /// </summary>
        public Task<Union<T1, TResult, T3, T4>> MapAsync<TResult>(Func<T2, Task<Union<T1, TResult, T3, T4>>> map)
            => _type switch
            {
                1 => Task.FromResult((Union<T1, TResult, T3, T4>)(T1)Value),
                2 => map((T2)Value),
                3 => Task.FromResult((Union<T1, TResult, T3, T4>)(T3)Value),
                4 => Task.FromResult((Union<T1, TResult, T3, T4>)(T4)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        /// <summary>
        /// Slot 3 swap: a null held in another slot gives a completed task whose result is null.
        /// </summary>
        public Task<Union<T1, T2, TResult, T4>> MapAsync<TResult>(Func<T3, Task<Union<T1, T2, TResult, T4>>> map)
            => _type switch
            {
                1 => Task.FromResult((Union<T1, T2, TResult, T4>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, TResult, T4>)(T2)Value),
                3 => map((T3)Value),
                4 => Task.FromResult((Union<T1, T2, TResult, T4>)(T4)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        /// <summary>
        /// Slot 4 swap: only tag 4 reaches map, and map's task is returned without being awaited.
        /// </summary>
        public Task<Union<T1, T2, T3, TResult>> MapAsync<TResult>(Func<T4, Task<Union<T1, T2, T3, TResult>>> map)
            => _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, TResult>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, TResult>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, TResult>)(T3)Value),
                4 => map((T4)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };

        /// <summary>
        /// Removes one kind: map turns it into one of the remaining kinds, and the kept kinds move
        /// into the shorter union through its conversion for their own type.
        /// </summary>
        public Union<T2, T3, T4> Reduce(Func<T1, Union<T2, T3, T4>> map)
            => _type switch
            {
                1 => map((T1)Value),
                2 => (Union<T2, T3, T4>)(T2)Value,
                3 => (Union<T2, T3, T4>)(T3)Value,
                4 => (Union<T2, T3, T4>)(T4)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        /// <summary>
        /// Removes T2: a T1 stays at position 1, and map decides the result for tag 2. The T3 and
        /// T4 values land at positions 2 and 3 of Union&lt;T1, T3, T4&gt;.
        /// </summary>
        public Union<T1, T3, T4> Reduce(Func<T2, Union<T1, T3, T4>> map)
            => _type switch
            {
                1 => (Union<T1, T3, T4>)(T1)Value,
                2 => map((T2)Value),
                3 => (Union<T1, T3, T4>)(T3)Value,
                4 => (Union<T1, T3, T4>)(T4)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        /// <summary>
        /// Removes T3: values in slots 1 and 2 keep their positions, a T4 moves to position 3, and
        /// map decides the result for a held T3.
        /// </summary>
        public Union<T1, T2, T4> Reduce(Func<T3, Union<T1, T2, T4>> map)
            => _type switch
            {
                1 => (Union<T1, T2, T4>)(T1)Value,
                2 => (Union<T1, T2, T4>)(T2)Value,
                3 => map((T3)Value),
                4 => (Union<T1, T2, T4>)(T4)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        /// <summary>
        /// Removing the last kind leaves slots 1 to 3 at their positions; only tag 4 goes through
        /// map.
        /// </summary>
        public Union<T1, T2, T3> Reduce(Func<T4, Union<T1, T2, T3>> map)
            => _type switch
            {
                1 => (Union<T1, T2, T3>)(T1)Value,
                2 => (Union<T1, T2, T3>)(T2)Value,
                3 => (Union<T1, T2, T3>)(T3)Value,
                4 => map((T4)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        /// <summary>
        /// Tags 2, 3 and 4 land at positions 1, 2 and 3 of Union&lt;T2, T3, T4&gt;, each in a
        /// completed task. For tag 1, map's task is returned without being awaited.
        /// </summary>
        public Task<Union<T2, T3, T4>> ReduceAsync(Func<T1, Task<Union<T2, T3, T4>>> map)
            => _type switch
            {
                1 => map((T1)Value),
                2 => Task.FromResult((Union<T2, T3, T4>)(T2)Value),
                3 => Task.FromResult((Union<T2, T3, T4>)(T3)Value),
                4 => Task.FromResult((Union<T2, T3, T4>)(T4)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        /// <summary>
        /// Async removal of T2: the T3 and T4 values land at positions 2 and 3, wrapped in
        /// completed tasks.
        /// </summary>
        public Task<Union<T1, T3, T4>> ReduceAsync(Func<T2, Task<Union<T1, T3, T4>>> map)
            => _type switch
            {
                1 => Task.FromResult((Union<T1, T3, T4>)(T1)Value),
                2 => map((T2)Value),
                3 => Task.FromResult((Union<T1, T3, T4>)(T3)Value),
                4 => Task.FromResult((Union<T1, T3, T4>)(T4)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        /// <summary>
        /// Async removal of T3: a T4 value lands at position 3, and slots 1 and 2 keep their
        /// positions.
        /// </summary>
        public Task<Union<T1, T2, T4>> ReduceAsync(Func<T3, Task<Union<T1, T2, T4>>> map)
            => _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T4>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T4>)(T2)Value),
                3 => map((T3)Value),
                4 => Task.FromResult((Union<T1, T2, T4>)(T4)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        /// <summary>
        /// Async removal of the last kind: slots 1 to 3 keep their positions, and map handles tag
        /// 4.
        /// </summary>
        public Task<Union<T1, T2, T3>> ReduceAsync(Func<T4, Task<Union<T1, T2, T3>>> map)
            => _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3>)(T3)Value),
                4 => map((T4)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
    }
}
