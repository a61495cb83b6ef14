using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace JalviVan.SpawnJS
{
    /// <summary>
    /// A discriminated union that can represent values from 6 possible types.
    /// </summary>
    /// <typeparam name="T1">The first possible type-option</typeparam>
    /// <typeparam name="T2">The second possible type-option</typeparam>
    /// <typeparam name="T3">The third possible type-option</typeparam>
    /// <typeparam name="T4">The fourth possible type-option</typeparam>
    /// <typeparam name="T5">The fifth possible type-option</typeparam>
    /// <typeparam name="T6">The sixth possible type-option</typeparam>
    public class Union<T1, T2, T3, T4, T5, T6> : Union
    {
        #region explicit converters
        /// <summary>
        /// Allows the `union.Value` of type `T1` to be converted to an instance of type `T1`
        /// </summary>
        public static explicit operator T1(Union<T1, T2, T3, T4, T5, T6> instance)
        {
            // Returns default instead of throwing when the held kind is not 1: null for reference
            // types, zero for numbers. For example, a union holding a T2, cast to T1 = int, yields
            // 0 with no error. A null instance throws NullReferenceException when _type is read.
            return instance._type == 1 ? (T1)instance.Value : default!;
        }

        /// <summary>
        /// Allows the `union.Value` of type `T2` to be converted to an instance of type `T2`
        /// </summary>
        public static explicit operator T2(Union<T1, T2, T3, T4, T5, T6> instance)
        {
            // Gives default, not an exception, when the held kind is not 2. A null instance fails
            // on reading _type.
            return instance._type == 2 ? (T2)instance.Value : default!;
        }

        /// <summary>
        /// Allows the `union.Value` of type `T3` to be converted to an instance of type `T3`
        /// </summary>
        public static explicit operator T3(Union<T1, T2, T3, T4, T5, T6> instance)
        {
            // Gives default, not an exception, when the held kind is not 3.
            return instance._type == 3 ? (T3)instance.Value : default!;
        }

        /// <summary>
        /// Allows the `union.Value` of type `T4` to be converted to an instance of type `T4`
        /// </summary>
        public static explicit operator T4(Union<T1, T2, T3, T4, T5, T6> instance)
        {
            // Gives default, not an exception, when the held kind is not 4.
            return instance._type == 4 ? (T4)instance.Value : default!;
        }

        /// <summary>
        /// Allows the `union.Value` of type `T5` to be converted to an instance of type `T5`
        /// </summary>
        public static explicit operator T5(Union<T1, T2, T3, T4, T5, T6> instance)
        {
            // Gives default, not an exception, when the held kind is not 5.
            return instance._type == 5 ? (T5)instance.Value : default!;
        }

        /// <summary>
        /// Allows the `union.Value` of type `T6` to be converted to an instance of type `T6`
        /// </summary>
        public static explicit operator T6(Union<T1, T2, T3, T4, T5, T6> instance)
        {
            // Gives default, not an exception, when the held kind is not 6.
            return instance._type == 6 ? (T6)instance.Value : default!;
        }
        #endregion

        #region implicit converters
        /// <summary>
        /// Creates a new instance of `Union`&lt;`T1`, `T2`, `T3`, `T4`, `T5`, `T6`&gt; which contains the `instance` as its `Value`
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6>(T1 instance)
        {
            // Converting null yields a null union, not a union holding null. For a non-nullable
            // value type T1 this test is always false, so 0 still becomes a union of kind 1.
            return instance == null ? null! : new Union<T1, T2, T3, T4, T5, T6>(instance);
        }

        /// <summary>
        /// Creates a new instance of `Union`&lt;`T1`, `T2`, `T3`, `T4`, `T5`, `T6`&gt; which contains the `instance` as its `Value`
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6>(T2 instance)
        {
            // A null T2 becomes a null union. The resulting instance is kind 2.
            return instance == null ? null! : new Union<T1, T2, T3, T4, T5, T6>(instance);
        }

        /// <summary>
        /// Creates a new instance of `Union`&lt;`T1`, `T2`, `T3`, `T4`, `T5`, `T6`&gt; which contains the `instance` as its `Value`
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6>(T3 instance)
        {
            // A null T3 becomes a null union. The resulting instance is kind 3.
            return instance == null ? null! : new Union<T1, T2, T3, T4, T5, T6>(instance);
        }

        /// <summary>
        /// Creates a new instance of `Union`&lt;`T1`, `T2`, `T3`, `T4`, `T5`, `T6`&gt; which contains the `instance` as its `Value`
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6>(T4 instance)
        {
            // A null T4 becomes a null union. The resulting instance is kind 4.
            return instance == null ? null! : new Union<T1, T2, T3, T4, T5, T6>(instance);
        }

        /// <summary>
        /// Creates a new instance of `Union`&lt;`T1`, `T2`, `T3`, `T4`, `T5`, `T6`&gt; which contains the `instance` as its `Value`
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6>(T5 instance)
        {
            // A null T5 becomes a null union. The resulting instance is kind 5.
            return instance == null ? null! : new Union<T1, T2, T3, T4, T5, T6>(instance);
        }

        /// <summary>
        /// Creates a new instance of `Union`&lt;`T1`, `T2`, `T3`, `T4`, `T5`, `T6`&gt; which contains the `instance` as its `Value`
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6>(T6 instance)
        {
            // A null T6 becomes a null union. The resulting instance is kind 6.
            return instance == null ? null! : new Union<T1, T2, T3, T4, T5, T6>(instance);
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of the `Union`&lt;`T1`, `T2`, `T3`, `T4`, `T5`, `T6`&gt; typeclass with the value of the specified T1 type
        /// </summary>
        public Union(T1 value) : base(value, typeof(T1), 1) {}

        /// <summary>
        /// Creates a new instance of the `Union`&lt;`T1`, `T2`, `T3`, `T4`, `T5`, `T6`&gt; typeclass with the value of the specified T2 type
        /// </summary>
        public Union(T2 value) : base(value, typeof(T2), 2) {}

        /// <summary>
        /// Creates a new instance of the `Union`&lt;`T1`, `T2`, `T3`, `T4`, `T5`, `T6`&gt; typeclass with the value of the specified T3 type
        /// </summary>
        public Union(T3 value) : base(value, typeof(T3), 3) {}

        /// <summary>
        /// Creates a new instance of the `Union`&lt;`T1`, `T2`, `T3`, `T4`, `T5`, `T6`&gt; typeclass with the value of the specified T4 type
        /// </summary>
        public Union(T4 value) : base(value, typeof(T4), 4) {}

        /// <summary>
        /// Creates a new instance of the `Union`&lt;`T1`, `T2`, `T3`, `T4`, `T5`, `T6`&gt; typeclass with the value of the specified T5 type
        /// </summary>
        public Union(T5 value) : base(value, typeof(T5), 5) {}

        /// <summary>
        /// Creates a new instance of the `Union`&lt;`T1`, `T2`, `T3`, `T4`, `T5`, `T6`&gt; typeclass with the value of the specified T6 type
        /// </summary>
        public Union(T6 value) : base(value, typeof(T6), 6) {}

        #endregion

        #region Match

        /// <summary>
        /// Invokes the `matchT1` function if the value of this object is of type `T1`; otherwise invokes the `matchT2` function if the value of this object is of type `T2`; otherwise invokes the `matchT3` function if the value of this object is of type `T3`; otherwise invokes the `matchT4` function if the value of this object is of type `T4`; otherwise invokes the `matchT5` function if the value of this object is of type `T5`; otherwise invokes the `matchT6` function if the value of this object is of type `T6`; otherwise throws an `InvalidOperationException`
        /// </summary>
        public void Match(Action<T1> matchT1, Action<T2> matchT2, Action<T3> matchT3, Action<T4> matchT4, Action<T5> matchT5, Action<T6> matchT6)
        {
            // Exactly one action runs, picked by _type. Actions for kinds that are not held are
            // never invoked, so a null one for such a kind does not fail here.
            switch (_type)
            {
                case 1:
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
                case 5:
                    matchT5((T5)Value);
                    break;
                case 6:
                    matchT6((T6)Value);
                    break;
                default:
                    // Reached when _type is outside 1 to 6. Every constructor in this class passes
                    // a value within that range.
                    throw new InvalidOperationException(InvalidStateMessage);
            }
        }

        #endregion

        #region Match with Result
        /// <summary>
        /// Invokes the `matchT1` function if the value of the object is of type `T1`; otherwise invokes the `matchT2` function if the value of the object is of type `T2`; otherwise invokes the `matchT3` function if the value of the object is of type `T3`; otherwise invokes the `matchT4` function if the value of the object is of type `T4`; otherwise invokes the `matchT5` function if the value of the object is of type `T5`; otherwise invokes the `matchT6` function if the value of the object is of type `T6`; otherwise throws an `InvalidOperationException`
        /// </summary>
        public T Match<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] T>(Func<T1, T> matchT1, Func<T2, T> matchT2, Func<T3, T> matchT3, Func<T4, T> matchT4, Func<T5, T> matchT5, Func<T6, T> matchT6)
        {
            // Same selection as the void Match, but returns the chosen function's result.
            // Functions for other kinds are never called. The DynamicallyAccessedMembers
            // annotation tells the trimmer to keep T's public constructors.
            switch (_type)
            {
                case 1:
                    return matchT1((T1)Value);
                case 2:
                    return matchT2((T2)Value);
                case 3:
                    return matchT3((T3)Value);
                case 4:
                    return matchT4((T4)Value);
                case 5:
                    return matchT5((T5)Value);
                case 6:
                    return matchT6((T6)Value);
                default:
                    // Reached only for a _type outside 1 to 6, which none of this class's
                    // constructors produce.
                    throw new InvalidOperationException(InvalidStateMessage);
            }
        }
        #endregion

        #region Map

        /// <summary>
        /// If the value of this object is of type `T1`, invokes the `map` function to map that value to another instance of this type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6> Map(Func<T1, Union<T1, T2, T3, T4, T5, T6>> map)
        {
            // For any other kind this very instance is returned, not a copy. map may return a
            // union of a different kind, for example turning a T1 into a T3, and may return null.
            return _type == 1 ? map((T1)Value) : this;
        }

        /// <summary>
        /// If the value of this object is of type `T2`, invokes the `map` function to map that value to another instance of this type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6> Map(Func<T2, Union<T1, T2, T3, T4, T5, T6>> map)
        {
            // For kinds other than 2 this instance itself is returned.
            return _type == 2 ? map((T2)Value) : this;
        }

        /// <summary>
        /// If the value of this object is of type `T3`, invokes the `map` function to map that value to another instance of this type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6> Map(Func<T3, Union<T1, T2, T3, T4, T5, T6>> map)
        {
            // For kinds other than 3 this instance itself is returned.
            return _type == 3 ? map((T3)Value) : this;
        }

        /// <summary>
        /// If the value of this object is of type `T4`, invokes the `map` function to map that value to another instance of this type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6> Map(Func<T4, Union<T1, T2, T3, T4, T5, T6>> map)
        {
            // For kinds other than 4 this instance itself is returned.
            return _type == 4 ? map((T4)Value) : this;
        }

        /// <summary>
        /// If the value of this object is of type `T5`, invokes the `map` function to map that value to another instance of this type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6> Map(Func<T5, Union<T1, T2, T3, T4, T5, T6>> map)
        {
            // For kinds other than 5 this instance itself is returned.
            return _type == 5 ? map((T5)Value) : this;
        }

        /// <summary>
        /// If the value of this object is of type `T6`, invokes the `map` function to map that value to another instance of this type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6> Map(Func<T6, Union<T1, T2, T3, T4, T5, T6>> map)
        {
            // For kinds other than 6 this instance itself is returned.
            return _type == 6 ? map((T6)Value) : this;
        }

        /// <summary>
        /// If the value of this object is of type `T1`, asynchronously invokes the `map` function to map that value to another instance of this type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6>> MapAsync(Func<T1, Task<Union<T1, T2, T3, T4, T5, T6>>> map)
        {
            // map is invoked synchronously when the kind is 1, so an exception thrown before its
            // task exists propagates out of this call. Any other kind gets an already-completed
            // task wrapping this same instance.
            return _type == 1 ? map((T1)Value) : Task.FromResult(this);
        }

        /// <summary>
        /// If the value of this object is of type `T2`, asynchronously invokes the `map` function to map that value to another instance of this type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6>> MapAsync(Func<T2, Task<Union<T1, T2, T3, T4, T5, T6>>> map)
        {
            // map runs synchronously for kind 2. Otherwise a completed task holds this same
            // instance.
            return _type == 2 ? map((T2)Value) : Task.FromResult(this);
        }

        /// <summary>
        /// If the value of this object is of type `T3`, asynchronously invokes the `map` function to map that value to another instance of this type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6>> MapAsync(Func<T3, Task<Union<T1, T2, T3, T4, T5, T6>>> map)
        {
            // map runs synchronously for kind 3. Otherwise a completed task holds this same
            // instance.
            return _type == 3 ? map((T3)Value) : Task.FromResult(this);
        }

        /// <summary>
        /// If the value of this object is of type `T4`, asynchronously invokes the `map` function to map that value to another instance of this type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6>> MapAsync(Func<T4, Task<Union<T1, T2, T3, T4, T5, T6>>> map)
        {
            // map runs synchronously for kind 4. Otherwise a completed task holds this same
            // instance.
            return _type == 4 ? map((T4)Value) : Task.FromResult(this);
        }

        /// <summary>
        /// If the value of this object is of type `T5`, asynchronously invokes the `map` function to map that value to another instance of this type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6>> MapAsync(Func<T5, Task<Union<T1, T2, T3, T4, T5, T6>>> map)
        {
            // map runs synchronously for kind 5. Otherwise a completed task holds this same
            // instance.
            return _type == 5 ? map((T5)Value) : Task.FromResult(this);
        }

        /// <summary>
        /// If the value of this object is of type `T6`, asynchronously invokes the `map` function to map that value to another instance of this type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6>> MapAsync(Func<T6, Task<Union<T1, T2, T3, T4, T5, T6>>> map)
        {
            // map runs synchronously for kind 6. Otherwise a completed task holds this same
            // instance.
            return _type == 6 ? map((T6)Value) : Task.FromResult(this);
        }

        /// <summary>
        /// If the value of this object is of type `T1`, invokes the `map` function to map that value to another instance of this type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<TResult, T2, T3, T4, T5, T6> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T1, Union<TResult, T2, T3, T4, T5, T6>> map)
        {
            // For kinds 2 to 6 the value is rewrapped through the implicit conversion of
            // Union<TResult, T2, T3, T4, T5, T6>. The result is therefore a new instance, never
            // this one, and a held null comes back as a null union rather than a union around
            // null. Positions are kept, so a value held as kind 4 here is still kind 4 in the
            // result.
            return _type switch
            {
                1 => map((T1)Value),
                2 => (Union<TResult, T2, T3, T4, T5, T6>)(T2)Value,
                3 => (Union<TResult, T2, T3, T4, T5, T6>)(T3)Value,
                4 => (Union<TResult, T2, T3, T4, T5, T6>)(T4)Value,
                5 => (Union<TResult, T2, T3, T4, T5, T6>)(T5)Value,
                6 => (Union<TResult, T2, T3, T4, T5, T6>)(T6)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T2`, invokes the `map` function to map that value to another instance of this type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<T1, TResult, T3, T4, T5, T6> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T2, Union<T1, TResult, T3, T4, T5, T6>> map)
        {
            // T2 is replaced by TResult in place. Other kinds are rewrapped into a new instance at
            // the same position, and a held null becomes a null union.
            return _type switch
            {
                1 => (Union<T1, TResult, T3, T4, T5, T6>)(T1)Value,
                2 => map((T2)Value),
                3 => (Union<T1, TResult, T3, T4, T5, T6>)(T3)Value,
                4 => (Union<T1, TResult, T3, T4, T5, T6>)(T4)Value,
                5 => (Union<T1, TResult, T3, T4, T5, T6>)(T5)Value,
                6 => (Union<T1, TResult, T3, T4, T5, T6>)(T6)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T3`, invokes the `map` function to map that value to another instance of this type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<T1, T2, TResult, T4, T5, T6> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T3, Union<T1, T2, TResult, T4, T5, T6>> map)
        {
            // T3 is replaced by TResult in place. Other kinds are rewrapped into a new instance at
            // the same position, and a held null becomes a null union.
            return _type switch
            {
                1 => (Union<T1, T2, TResult, T4, T5, T6>)(T1)Value,
                2 => (Union<T1, T2, TResult, T4, T5, T6>)(T2)Value,
                3 => map((T3)Value),
                4 => (Union<T1, T2, TResult, T4, T5, T6>)(T4)Value,
                5 => (Union<T1, T2, TResult, T4, T5, T6>)(T5)Value,
                6 => (Union<T1, T2, TResult, T4, T5, T6>)(T6)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T4`, invokes the `map` function to map that value to another instance of this type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<T1, T2, T3, TResult, T5, T6> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T4, Union<T1, T2, T3, TResult, T5, T6>> map)
        {
            // T4 is replaced by TResult in place. Other kinds are rewrapped into a new instance at
            // the same position, and a held null becomes a null union.
            return _type switch
            {
                1 => (Union<T1, T2, T3, TResult, T5, T6>)(T1)Value,
                2 => (Union<T1, T2, T3, TResult, T5, T6>)(T2)Value,
                3 => (Union<T1, T2, T3, TResult, T5, T6>)(T3)Value,
                4 => map((T4)Value),
                5 => (Union<T1, T2, T3, TResult, T5, T6>)(T5)Value,
                6 => (Union<T1, T2, T3, TResult, T5, T6>)(T6)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T5`, invokes the `map` function to map that value to another instance of this type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<T1, T2, T3, T4, TResult, T6> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T5, Union<T1, T2, T3, T4, TResult, T6>> map)
        {
            // T5 is replaced by TResult in place. Other kinds are rewrapped into a new instance at
            // the same position, and a held null becomes a null union.
            return _type switch
            {
                1 => (Union<T1, T2, T3, T4, TResult, T6>)(T1)Value,
                2 => (Union<T1, T2, T3, T4, TResult, T6>)(T2)Value,
                3 => (Union<T1, T2, T3, T4, TResult, T6>)(T3)Value,
                4 => (Union<T1, T2, T3, T4, TResult, T6>)(T4)Value,
                5 => map((T5)Value),
                6 => (Union<T1, T2, T3, T4, TResult, T6>)(T6)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T6`, invokes the `map` function to map that value to another instance of this type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, TResult> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T6, Union<T1, T2, T3, T4, T5, TResult>> map)
        {
            // T6 is replaced by TResult in place. Other kinds are rewrapped into a new instance at
            // the same position, and a held null becomes a null union.
            return _type switch
            {
                1 => (Union<T1, T2, T3, T4, T5, TResult>)(T1)Value,
                2 => (Union<T1, T2, T3, T4, T5, TResult>)(T2)Value,
                3 => (Union<T1, T2, T3, T4, T5, TResult>)(T3)Value,
                4 => (Union<T1, T2, T3, T4, T5, TResult>)(T4)Value,
                5 => (Union<T1, T2, T3, T4, T5, TResult>)(T5)Value,
                6 => map((T6)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T1`, asynchronously invokes the `map` function to map that value to another instance of this type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<TResult, T2, T3, T4, T5, T6>> MapAsync<TResult>(Func<T1, Task<Union<TResult, T2, T3, T4, T5, T6>>> map)
        {
            // map is called directly and not awaited. An exception it throws before handing back
            // its task escapes MapAsync synchronously, and a null task it returns is passed
            // straight to the caller. Other kinds get a task that is already complete. The default
            // arm throws synchronously instead of returning a faulted task.
            return _type switch
            {
                1 => map((T1)Value),
                2 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6>)(T2)Value),
                3 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6>)(T3)Value),
                4 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6>)(T4)Value),
                5 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6>)(T5)Value),
                6 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6>)(T6)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T2`, asynchronously invokes the `map` function to map that value to another instance of this type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<T1, TResult, T3, T4, T5, T6>> MapAsync<TResult>(Func<T2, Task<Union<T1, TResult, T3, T4, T5, T6>>> map)
        {
            // map is not awaited, so its synchronous exceptions escape this call. Other kinds get
            // a completed task holding a rewrapped value.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6>)(T1)Value),
                2 => map((T2)Value),
                3 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6>)(T3)Value),
                4 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6>)(T4)Value),
                5 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6>)(T5)Value),
                6 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6>)(T6)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T3`, asynchronously invokes the `map` function to map that value to another instance of this type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<T1, T2, TResult, T4, T5, T6>> MapAsync<TResult>(Func<T3, Task<Union<T1, T2, TResult, T4, T5, T6>>> map)
        {
            // map is not awaited, so its synchronous exceptions escape this call. Other kinds get
            // a completed task holding a rewrapped value.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6>)(T2)Value),
                3 => map((T3)Value),
                4 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6>)(T6)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T4`, asynchronously invokes the `map` function to map that value to another instance of this type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<T1, T2, T3, TResult, T5, T6>> MapAsync<TResult>(Func<T4, Task<Union<T1, T2, T3, TResult, T5, T6>>> map)
        {
            // map is not awaited, so its synchronous exceptions escape this call. Other kinds get
            // a completed task holding a rewrapped value.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6>)(T3)Value),
                4 => map((T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6>)(T6)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T5`, asynchronously invokes the `map` function to map that value to another instance of this type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, TResult, T6>> MapAsync<TResult>(Func<T5, Task<Union<T1, T2, T3, T4, TResult, T6>>> map)
        {
            // map is not awaited, so its synchronous exceptions escape this call. Other kinds get
            // a completed task holding a rewrapped value.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6>)(T4)Value),
                5 => map((T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6>)(T6)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T6`, asynchronously invokes the `map` function to map that value to another instance of this type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, TResult>> MapAsync<TResult>(Func<T6, Task<Union<T1, T2, T3, T4, T5, TResult>>> map)
        {
            // map is not awaited, so its synchronous exceptions escape this call. Other kinds get
            // a completed task holding a rewrapped value.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult>)(T5)Value),
                6 => map((T6)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }
        #endregion

        #region Reduce

        /// <summary>
        /// If the value of this object is of type `T1`, invokes the `map` function to map that value to another instance of a different type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<T2, T3, T4, T5, T6> Reduce(Func<T1, Union<T2, T3, T4, T5, T6>> map)
        {
            // Reduce drops T1 from the type list. For kinds 2 to 6 the result comes from the
            // five-option union's conversion for that type, not from this instance. Every later
            // option moves one place earlier in the type list: T2 is now first and T6 is fifth.
            return _type switch
            {
                1 => map((T1)Value),
                2 => (Union<T2, T3, T4, T5, T6>)(T2)Value,
                3 => (Union<T2, T3, T4, T5, T6>)(T3)Value,
                4 => (Union<T2, T3, T4, T5, T6>)(T4)Value,
                5 => (Union<T2, T3, T4, T5, T6>)(T5)Value,
                6 => (Union<T2, T3, T4, T5, T6>)(T6)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T2`, invokes the `map` function to map that value to another instance of a different type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<T1, T3, T4, T5, T6> Reduce(Func<T2, Union<T1, T3, T4, T5, T6>> map)
        {
            // T2 is removed from the type list. T1 keeps first place, and T3 to T6 each move one
            // place earlier.
            return _type switch
            {
                1 => (Union<T1, T3, T4, T5, T6>)(T1)Value,
                2 => map((T2)Value),
                3 => (Union<T1, T3, T4, T5, T6>)(T3)Value,
                4 => (Union<T1, T3, T4, T5, T6>)(T4)Value,
                5 => (Union<T1, T3, T4, T5, T6>)(T5)Value,
                6 => (Union<T1, T3, T4, T5, T6>)(T6)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T3`, invokes the `map` function to map that value to another instance of a different type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<T1, T2, T4, T5, T6> Reduce(Func<T3, Union<T1, T2, T4, T5, T6>> map)
        {
            // T3 is removed from the type list. T4 to T6 each move one place earlier, and T1 and
            // T2 stay put.
            return _type switch
            {
                1 => (Union<T1, T2, T4, T5, T6>)(T1)Value,
                2 => (Union<T1, T2, T4, T5, T6>)(T2)Value,
                3 => map((T3)Value),
                4 => (Union<T1, T2, T4, T5, T6>)(T4)Value,
                5 => (Union<T1, T2, T4, T5, T6>)(T5)Value,
                6 => (Union<T1, T2, T4, T5, T6>)(T6)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T4`, invokes the `map` function to map that value to another instance of a different type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<T1, T2, T3, T5, T6> Reduce(Func<T4, Union<T1, T2, T3, T5, T6>> map)
        {
            // T4 is removed from the type list. T5 and T6 move one place earlier.
            return _type switch
            {
                1 => (Union<T1, T2, T3, T5, T6>)(T1)Value,
                2 => (Union<T1, T2, T3, T5, T6>)(T2)Value,
                3 => (Union<T1, T2, T3, T5, T6>)(T3)Value,
                4 => map((T4)Value),
                5 => (Union<T1, T2, T3, T5, T6>)(T5)Value,
                6 => (Union<T1, T2, T3, T5, T6>)(T6)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T5`, invokes the `map` function to map that value to another instance of a different type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<T1, T2, T3, T4, T6> Reduce(Func<T5, Union<T1, T2, T3, T4, T6>> map)
        {
            // T5 is removed from the type list. T6 becomes the fifth option.
            return _type switch
            {
                1 => (Union<T1, T2, T3, T4, T6>)(T1)Value,
                2 => (Union<T1, T2, T3, T4, T6>)(T2)Value,
                3 => (Union<T1, T2, T3, T4, T6>)(T3)Value,
                4 => (Union<T1, T2, T3, T4, T6>)(T4)Value,
                5 => map((T5)Value),
                6 => (Union<T1, T2, T3, T4, T6>)(T6)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T6`, invokes the `map` function to map that value to another instance of a different type; otherwise, returns the set value of the current instance.
        /// </summary>
        public Union<T1, T2, T3, T4, T5> Reduce(Func<T6, Union<T1, T2, T3, T4, T5>> map)
        {
            // T6 is removed from the type list. T1 to T5 keep their places.
            return _type switch
            {
                1 => (Union<T1, T2, T3, T4, T5>)(T1)Value,
                2 => (Union<T1, T2, T3, T4, T5>)(T2)Value,
                3 => (Union<T1, T2, T3, T4, T5>)(T3)Value,
                4 => (Union<T1, T2, T3, T4, T5>)(T4)Value,
                5 => (Union<T1, T2, T3, T4, T5>)(T5)Value,
                6 => map((T6)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T1`, asynchronously invokes the `map` function to map that value to another instance of a different type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<T2, T3, T4, T5, T6>> ReduceAsync(Func<T1, Task<Union<T2, T3, T4, T5, T6>>> map)
        {
            // Works like Reduce but hands back map's task unchanged for kind 1. Every other kind
            // is wrapped in a completed task holding the five-option conversion of the value.
            return _type switch
            {
                1 => map((T1)Value),
                2 => Task.FromResult((Union<T2, T3, T4, T5, T6>)(T2)Value),
                3 => Task.FromResult((Union<T2, T3, T4, T5, T6>)(T3)Value),
                4 => Task.FromResult((Union<T2, T3, T4, T5, T6>)(T4)Value),
                5 => Task.FromResult((Union<T2, T3, T4, T5, T6>)(T5)Value),
                6 => Task.FromResult((Union<T2, T3, T4, T5, T6>)(T6)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T2`, asynchronously invokes the `map` function to map that value to another instance of a different type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<T1, T3, T4, T5, T6>> ReduceAsync(Func<T2, Task<Union<T1, T3, T4, T5, T6>>> map)
        {
            // Only kind 2 reaches map. Its task is returned as is, and the rest are wrapped in
            // completed tasks.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T3, T4, T5, T6>)(T1)Value),
                2 => map((T2)Value),
                3 => Task.FromResult((Union<T1, T3, T4, T5, T6>)(T3)Value),
                4 => Task.FromResult((Union<T1, T3, T4, T5, T6>)(T4)Value),
                5 => Task.FromResult((Union<T1, T3, T4, T5, T6>)(T5)Value),
                6 => Task.FromResult((Union<T1, T3, T4, T5, T6>)(T6)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T3`, asynchronously invokes the `map` function to map that value to another instance of a different type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<T1, T2, T4, T5, T6>> ReduceAsync(Func<T3, Task<Union<T1, T2, T4, T5, T6>>> map)
        {
            // Only kind 3 reaches map. Its task is returned as is, and the rest are wrapped in
            // completed tasks.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T4, T5, T6>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T4, T5, T6>)(T2)Value),
                3 => map((T3)Value),
                4 => Task.FromResult((Union<T1, T2, T4, T5, T6>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T4, T5, T6>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T4, T5, T6>)(T6)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T4`, asynchronously invokes the `map` function to map that value to another instance of a different type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<T1, T2, T3, T5, T6>> ReduceAsync(Func<T4, Task<Union<T1, T2, T3, T5, T6>>> map)
        {
            // Only kind 4 reaches map. Its task is returned as is, and the rest are wrapped in
            // completed tasks.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T5, T6>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T5, T6>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T5, T6>)(T3)Value),
                4 => map((T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T5, T6>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T5, T6>)(T6)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T5`, asynchronously invokes the `map` function to map that value to another instance of a different type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T6>> ReduceAsync(Func<T5, Task<Union<T1, T2, T3, T4, T6>>> map)
        {
            // Only kind 5 reaches map. Its task is returned as is, and the rest are wrapped in
            // completed tasks.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T6>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T6>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T6>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T6>)(T4)Value),
                5 => map((T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T4, T6>)(T6)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }

        /// <summary>
        /// If the value of this object is of type `T6`, asynchronously invokes the `map` function to map that value to another instance of a different type; otherwise, asynchronously returns the set value of the current instance.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5>> ReduceAsync(Func<T6, Task<Union<T1, T2, T3, T4, T5>>> map)
        {
            // Only kind 6 reaches map. Its task is returned as is, and the rest are wrapped in
            // completed tasks.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T5>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T5>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T5>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T5>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T4, T5>)(T5)Value),
                6 => map((T6)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage)
            };
        }
        #endregion
    }
}
