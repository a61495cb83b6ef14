using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace JalviVan.SpawnJS
{
    /// <summary>
    /// Holds one value tagged 1 to 8 by the position of its type argument. Every member here
    /// branches on that tag, not on the runtime type of Value. For example, a Union&lt;object,
    /// string, ...&gt; built through the T1 constructor from a string is tagged 1 and matches the
    /// T1 branch. If two type arguments are the same type, calls that pick a constructor or
    /// conversion by argument type become ambiguous at compile time.
    /// </summary>
    public class Union<T1, T2, T3, T4, T5, T6, T7, T8> : Union
    {
        /// <summary>
        /// Returns default(T1) instead of throwing when another tag is held. A null or zero result
        /// therefore cannot tell "holds T1's default" apart from "holds something else"; use Match
        /// when that matters. instance must not be null, because reading its tag dereferences it.
        /// </summary>
        public static explicit operator T1(Union<T1, T2, T3, T4, T5, T6, T7, T8> instance)
        {
            if (instance._type != 1) return default;
            // In this class only the T1 constructor passes tag 1, so the cast meets a value that
            // was passed in as T1.
            return (T1)instance.Value;
        }

        /// <summary>
        /// Same rule as the T1 operator, for tag 2: any other tag yields default(T2).
        /// </summary>
        public static explicit operator T2(Union<T1, T2, T3, T4, T5, T6, T7, T8> instance)
        {
            if (instance._type != 2) return default;
            return (T2)instance.Value;
        }

        /// <summary>
        /// Same rule as the T1 operator, for tag 3: any other tag yields default(T3).
        /// </summary>
        public static explicit operator T3(Union<T1, T2, T3, T4, T5, T6, T7, T8> instance)
        {
            if (instance._type != 3) return default;
            return (T3)instance.Value;
        }

        /// <summary>
        /// Same rule as the T1 operator, for tag 4: any other tag yields default(T4).
        /// </summary>
        public static explicit operator T4(Union<T1, T2, T3, T4, T5, T6, T7, T8> instance)
        {
            if (instance._type != 4) return default;
            return (T4)instance.Value;
        }

        /// <summary>
        /// Same rule as the T1 operator, for tag 5: any other tag yields default(T5).
        /// </summary>
        public static explicit operator T5(Union<T1, T2, T3, T4, T5, T6, T7, T8> instance)
        {
            if (instance._type != 5) return default;
            return (T5)instance.Value;
        }

        /// <summary>
        /// Same rule as the T1 operator, for tag 6: any other tag yields default(T6).
        /// </summary>
        public static explicit operator T6(Union<T1, T2, T3, T4, T5, T6, T7, T8> instance)
        {
            if (instance._type != 6) return default;
            return (T6)instance.Value;
        }

        /// <summary>
        /// Same rule as the T1 operator, for tag 7: any other tag yields default(T7).
        /// </summary>
        public static explicit operator T7(Union<T1, T2, T3, T4, T5, T6, T7, T8> instance)
        {
            if (instance._type != 7) return default;
            return (T7)instance.Value;
        }

        /// <summary>
        /// Same rule as the T1 operator, for tag 8: any other tag yields default(T8).
        /// </summary>
        public static explicit operator T8(Union<T1, T2, T3, T4, T5, T6, T7, T8> instance)
        {
            if (instance._type != 8) return default;
            return (T8)instance.Value;
        }

        /// <summary>
        /// A null argument yields a null union, not a union holding null, so calling a member on
        /// the result throws NullReferenceException. The constructors below do accept null and tag
        /// it. For a non-nullable value type T1, the null test is always false and every value is
        /// wrapped.
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6, T7, T8>(T1 instance)
            => instance is null ? null : new(instance);

        /// <summary>
        /// Same null rule as the T1 conversion: null in, null union out.
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6, T7, T8>(T2 instance)
            => instance is null ? null : new(instance);

        /// <summary>
        /// Same null rule as the T1 conversion.
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6, T7, T8>(T3 instance)
            => instance is null ? null : new(instance);

        /// <summary>
        /// Same null rule as the T1 conversion.
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6, T7, T8>(T4 instance)
            => instance is null ? null : new(instance);

        /// <summary>
        /// Same null rule as the T1 conversion.
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6, T7, T8>(T5 instance)
            => instance is null ? null : new(instance);

        /// <summary>
        /// Same null rule as the T1 conversion.
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6, T7, T8>(T6 instance)
            => instance is null ? null : new(instance);

        /// <summary>
        /// Same null rule as the T1 conversion.
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6, T7, T8>(T7 instance)
            => instance is null ? null : new(instance);

        /// <summary>
        /// Same null rule as the T1 conversion.
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6, T7, T8>(T8 instance)
            => instance is null ? null : new(instance);

        /// <summary>
        /// The tag numbers 1 to 8 here must match the explicit operators and every switch below.
        /// Renumbering one without the others sends values to the wrong branch. typeof(T1) is the
        /// declared slot type, which differs from the value's runtime type when T1 is a base class
        /// or interface.
        /// </summary>
        public Union(T1 value) : base(value, typeof(T1), 1) { }
        public Union(T2 value) : base(value, typeof(T2), 2) { }
        public Union(T3 value) : base(value, typeof(T3), 3) { }
        public Union(T4 value) : base(value, typeof(T4), 4) { }
        public Union(T5 value) : base(value, typeof(T5), 5) { }
        public Union(T6 value) : base(value, typeof(T6), 6) { }
        public Union(T7 value) : base(value, typeof(T7), 7) { }
        public Union(T8 value) : base(value, typeof(T8), 8) { }

        /// <summary>
        /// Matches the type of the value held in the union to a specific action.
        /// </summary>
        /// <param name="matchT1">Action to perform if the value is of type T1.</param>
        /// <param name="matchT2">Action to perform if the value is of type T2.</param>
        /// <param name="matchT3">Action to perform if the value is of type T3.</param>
        /// <param name="matchT4">Action to perform if the value is of type T4.</param>
        /// <param name="matchT5">Action to perform if the value is of type T5.</param>
        /// <param name="matchT6">Action to perform if the value is of type T6.</param>
        /// <param name="matchT7">Action to perform if the value is of type T7.</param>
        /// <param name="matchT8">Action to perform if the value is of type T8.</param>
        /// <exception cref="InvalidOperationException">Thrown if the union is in an invalid state.</exception>
        public void Match(Action<T1> matchT1, Action<T2> matchT2, Action<T3> matchT3, Action<T4> matchT4, Action<T5> matchT5, Action<T6> matchT6, Action<T7> matchT7, Action<T8> matchT8)
        {
            // Only the delegate for the held tag is invoked, and the other seven are never read.
            // They may be null without effect, while a null delegate for the held tag throws
            // NullReferenceException. No constructor in this class sets a tag outside 1 to 8; any
            // such tag reaches the default arm and throws.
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
                case 7:
                    matchT7((T7)Value);
                    break;
                case 8:
                    matchT8((T8)Value);
                    break;
                default:
                    throw new InvalidOperationException(InvalidStateMessage);
            }
        }

        /// <summary>
        /// Matches the type of the value held in the union to a specific function and returns a result.
        /// </summary>
        /// <typeparam name="T">The type of the result.</typeparam>
        /// <param name="matchT1">Function to execute if the value is of type T1.</param>
        /// <param name="matchT2">Function to execute if the value is of type T2.</param>
        /// <param name="matchT3">Function to execute if the value is of type T3.</param>
        /// <param name="matchT4">Function to execute if the value is of type T4.</param>
        /// <param name="matchT5">Function to execute if the value is of type T5.</param>
        /// <param name="matchT6">Function to execute if the value is of type T6.</param>
        /// <param name="matchT7">Function to execute if the value is of type T7.</param>
        /// <param name="matchT8">Function to execute if the value is of type T8.</param>
        /// <returns>The result of the executed function.</returns>
        /// <exception cref="InvalidOperationException">Thrown if the union is in an invalid state.</exception>
        public T Match<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] T>(Func<T1, T> matchT1, Func<T2, T> matchT2, Func<T3, T> matchT3, Func<T4, T> matchT4, Func<T5, T> matchT5, Func<T6, T> matchT6, Func<T7, T> matchT7, Func<T8, T> matchT8)
        {
            // Same dispatch rule as the void Match: only the held tag's function runs, and a tag
            // outside 1 to 8 throws. The attribute on T tells the trimmer to keep T's public
            // constructors; it adds no runtime check.
            return _type switch
            {
                1 => matchT1((T1)Value),
                2 => matchT2((T2)Value),
                3 => matchT3((T3)Value),
                4 => matchT4((T4)Value),
                5 => matchT5((T5)Value),
                6 => matchT6((T6)Value),
                7 => matchT7((T7)Value),
                8 => matchT8((T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Maps the value held in the union to another union with the same types.
        /// </summary>
        /// <param name="map">Function to map the value.</param>
        /// <returns>A new union with the mapped value.</returns>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8> Map(Func<T1, Union<T1, T2, T3, T4, T5, T6, T7, T8>> map)
        {
            // map's result is returned as is, including a null union if map returns one.
            if (_type == 1)
                return map((T1)Value);

            // When another tag is held, map is never called and this same instance is returned,
            // not a copy.
            return this;
        }

        /// <summary>
        /// Maps the value held in the union to another union with the same types.
        /// </summary>
        /// <param name="map">Function to map the value.</param>
        /// <returns>A new union with the mapped value.</returns>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8> Map(Func<T2, Union<T1, T2, T3, T4, T5, T6, T7, T8>> map)
        {
            // As the T1 overload, for tag 2. Other tags return this unchanged.
            if (_type == 2)
                return map((T2)Value);

            return this;
        }

        /// <summary>
        /// Maps the value held in the union to another union with the same types.
        /// </summary>
        /// <param name="map">Function to map the value.</param>
        /// <returns>A new union with the mapped value.</returns>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8> Map(Func<T3, Union<T1, T2, T3, T4, T5, T6, T7, T8>> map)
        {
            // As the T1 overload, for tag 3. Other tags return this unchanged.
            if (_type == 3)
                return map((T3)Value);

            return this;
        }

        /// <summary>
        /// Maps the value held in the union to another union with the same types.
        /// </summary>
        /// <param name="map">Function to map the value.</param>
        /// <returns>A new union with the mapped value.</returns>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8> Map(Func<T4, Union<T1, T2, T3, T4, T5, T6, T7, T8>> map)
        {
            // As the T1 overload, for tag 4. Other tags return this unchanged.
            if (_type == 4)
                return map((T4)Value);

            return this;
        }

        /// <summary>
        /// Maps the value held in the union to another union with the same types.
        /// </summary>
        /// <param name="map">Function to map the value.</param>
        /// <returns>A new union with the mapped value.</returns>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8> Map(Func<T5, Union<T1, T2, T3, T4, T5, T6, T7, T8>> map)
        {
            // As the T1 overload, for tag 5. Other tags return this unchanged.
            if (_type == 5)
                return map((T5)Value);

            return this;
        }

        /// <summary>
        /// Maps the value held in the union to another union with the same types.
        /// </summary>
        /// <param name="map">Function to map the value.</param>
        /// <returns>A new union with the mapped value.</returns>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8> Map(Func<T6, Union<T1, T2, T3, T4, T5, T6, T7, T8>> map)
        {
            // As the T1 overload, for tag 6. Other tags return this unchanged.
            if (_type == 6)
                return map((T6)Value);

            return this;
        }

        /// <summary>
        /// Maps the value held in the union to another union with the same types.
        /// </summary>
        /// <param name="map">Function to map the value.</param>
        /// <returns>A new union with the mapped value.</returns>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8> Map(Func<T7, Union<T1, T2, T3, T4, T5, T6, T7, T8>> map)
        {
            // As the T1 overload, for tag 7. Other tags return this unchanged.
            if (_type == 7)
                return map((T7)Value);

            return this;
        }

        /// <summary>
        /// Maps the value held in the union to another union with the same types.
        /// </summary>
        /// <param name="map">Function to map the value.</param>
        /// <returns>A new union with the mapped value.</returns>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8> Map(Func<T8, Union<T1, T2, T3, T4, T5, T6, T7, T8>> map)
        {
            // As the T1 overload, for tag 8. Other tags return this unchanged.
            if (_type == 8)
                return map((T8)Value);

            return this;
        }

        /// <summary>
        /// Asynchronously maps the value held in the union to another union with the same types.
        /// </summary>
        /// <param name="map">Asynchronous function to map the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the result union.</returns>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>> MapAsync(Func<T1, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>>> map)
        {
            // map's task is returned without awaiting. This method is not async, so an exception
            // that map throws before returning its task reaches the caller directly instead of a
            // faulted task.
            if (_type == 1)
                return map((T1)Value);

            // An already completed task carrying this same instance; map is not called.
            return Task.FromResult(this);
        }

        /// <summary>
        /// Asynchronously maps the value held in the union to another union with the same types.
        /// </summary>
        /// <param name="map">Asynchronous function to map the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the result union.</returns>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>> MapAsync(Func<T2, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>>> map)
        {
            // As the T1 overload, for tag 2: unawaited task from map, or a completed task with
            // this.
            if (_type == 2)
                return map((T2)Value);

            return Task.FromResult(this);
        }

        /// <summary>
        /// Asynchronously maps the value held in the union to another union with the same types.
        /// </summary>
        /// <param name="map">Asynchronous function to map the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the result union.</returns>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>> MapAsync(Func<T3, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>>> map)
        {
            // As the T1 overload, for tag 3.
            if (_type == 3)
                return map((T3)Value);

            return Task.FromResult(this);
        }

        /// <summary>
        /// Asynchronously maps the value held in the union to another union with the same types.
        /// </summary>
        /// <param name="map">Asynchronous function to map the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the result union.</returns>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>> MapAsync(Func<T4, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>>> map)
        {
            // As the T1 overload, for tag 4.
            if (_type == 4)
                return map((T4)Value);

            return Task.FromResult(this);
        }

        /// <summary>
        /// Asynchronously maps the value held in the union to another union with the same types.
        /// </summary>
        /// <param name="map">Asynchronous function to map the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the result union.</returns>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>> MapAsync(Func<T5, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>>> map)
        {
            // As the T1 overload, for tag 5.
            if (_type == 5)
                return map((T5)Value);

            return Task.FromResult(this);
        }

        /// <summary>
        /// Asynchronously maps the value held in the union to another union with the same types.
        /// </summary>
        /// <param name="map">Asynchronous function to map the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the result union.</returns>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>> MapAsync(Func<T6, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>>> map)
        {
            // As the T1 overload, for tag 6.
            if (_type == 6)
                return map((T6)Value);

            return Task.FromResult(this);
        }

        /// <summary>
        /// Asynchronously maps the value held in the union to another union with the same types.
        /// </summary>
        /// <param name="map">Asynchronous function to map the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the result union.</returns>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>> MapAsync(Func<T7, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>>> map)
        {
            // As the T1 overload, for tag 7.
            if (_type == 7)
                return map((T7)Value);

            return Task.FromResult(this);
        }

        /// <summary>
        /// Asynchronously maps the value held in the union to another union with the same types.
        /// </summary>
        /// <param name="map">Asynchronous function to map the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the result union.</returns>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>> MapAsync(Func<T8, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>>> map)
        {
            // As the T1 overload, for tag 8.
            if (_type == 8)
                return map((T8)Value);

            return Task.FromResult(this);
        }

        /// <summary>
        /// Maps the value held in the union to a new union with a different type.
        /// </summary>
        /// <typeparam name="TResult">The type of the new union.</typeparam>
        /// <param name="map">Function to map the value.</param>
        /// <returns>A new union with the mapped value.</returns>
        public Union<TResult, T2, T3, T4, T5, T6, T7, T8> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T1, Union<TResult, T2, T3, T4, T5, T6, T7, T8>> map)
        {
            // Only tag 1 runs map. The switch arms have different types, so each is converted to
            // the declared return type, and that invokes the result union's implicit conversions.
            // Every other arm therefore allocates a new union; unlike the same-type Map, this
            // never returns this. Because those conversions turn null into a null union, a held
            // null in another slot comes back as a null result. Example: a union holding a T3
            // value returns a new union tagged 3 with the same value.
            return _type switch
            {
                1 => map((T1)Value),
                2 => (T2)Value,
                3 => (T3)Value,
                4 => (T4)Value,
                5 => (T5)Value,
                6 => (T6)Value,
                7 => (T7)Value,
                8 => (T8)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Maps the value held in the union to a new union with a different type.
        /// </summary>
        /// <typeparam name="TResult">The type of the new union.</typeparam>
        /// <param name="map">Function to map the value.</param>
        /// <returns>A new union with the mapped value.</returns>
        public Union<T1, TResult, T3, T4, T5, T6, T7, T8> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T2, Union<T1, TResult, T3, T4, T5, T6, T7, T8>> map)
        {
            // As the T1 overload: only tag 2 runs map, and other tags are re-wrapped in a new
            // union at their own position.
            return _type switch
            {
                1 => (T1)Value,
                2 => map((T2)Value),
                3 => (T3)Value,
                4 => (T4)Value,
                5 => (T5)Value,
                6 => (T6)Value,
                7 => (T7)Value,
                8 => (T8)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Maps the value held in the union to a new union with a different type.
        /// </summary>
        /// <typeparam name="TResult">The type of the new union.</typeparam>
        /// <param name="map">Function to map the value.</param>
        /// <returns>A new union with the mapped value.</returns>
        public Union<T1, T2, TResult, T4, T5, T6, T7, T8> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T3, Union<T1, T2, TResult, T4, T5, T6, T7, T8>> map)
        {
            // As the T1 overload: only tag 3 runs map, and other tags are re-wrapped.
            return _type switch
            {
                1 => (T1)Value,
                2 => (T2)Value,
                3 => map((T3)Value),
                4 => (T4)Value,
                5 => (T5)Value,
                6 => (T6)Value,
                7 => (T7)Value,
                8 => (T8)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Maps the value held in the union to a new union with a different type.
        /// </summary>
        /// <typeparam name="TResult">The type of the new union.</typeparam>
        /// <param name="map">Function to map the value.</param>
        /// <returns>A new union with the mapped value.</returns>
        public Union<T1, T2, T3, TResult, T5, T6, T7, T8> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T4, Union<T1, T2, T3, TResult, T5, T6, T7, T8>> map)
        {
            // As the T1 overload: only tag 4 runs map, and other tags are re-wrapped.
            return _type switch
            {
                1 => (T1)Value,
                2 => (T2)Value,
                3 => (T3)Value,
                4 => map((T4)Value),
                5 => (T5)Value,
                6 => (T6)Value,
                7 => (T7)Value,
                8 => (T8)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Maps the value held in the union to a new union with a different type.
        /// </summary>
        /// <typeparam name="TResult">The type of the new union.</typeparam>
        /// <param name="map">Function to map the value.</param>
        /// <returns>A new union with the mapped value.</returns>
        public Union<T1, T2, T3, T4, TResult, T6, T7, T8> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T5, Union<T1, T2, T3, T4, TResult, T6, T7, T8>> map)
        {
            // As the T1 overload: only tag 5 runs map, and other tags are re-wrapped.
            return _type switch
            {
                1 => (T1)Value,
                2 => (T2)Value,
                3 => (T3)Value,
                4 => (T4)Value,
                5 => map((T5)Value),
                6 => (T6)Value,
                7 => (T7)Value,
                8 => (T8)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Maps the value held in the union to a new union with a different type.
        /// </summary>
        /// <typeparam name="TResult">The type of the new union.</typeparam>
        /// <param name="map">Function to map the value.</param>
        /// <returns>A new union with the mapped value.</returns>
        public Union<T1, T2, T3, T4, T5, TResult, T7, T8> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T6, Union<T1, T2, T3, T4, T5, TResult, T7, T8>> map)
        {
            // As the T1 overload: only tag 6 runs map, and other tags are re-wrapped.
            return _type switch
            {
                1 => (T1)Value,
                2 => (T2)Value,
                3 => (T3)Value,
                4 => (T4)Value,
                5 => (T5)Value,
                6 => map((T6)Value),
                7 => (T7)Value,
                8 => (T8)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Maps the value held in the union to a new union with a different type.
        /// </summary>
        /// <typeparam name="TResult">The type of the new union.</typeparam>
        /// <param name="map">Function to map the value.</param>
        /// <returns>A new union with the mapped value.</returns>
        public Union<T1, T2, T3, T4, T5, T6, TResult, T8> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T7, Union<T1, T2, T3, T4, T5, T6, TResult, T8>> map)
        {
            // As the T1 overload: only tag 7 runs map, and other tags are re-wrapped.
            return _type switch
            {
                1 => (T1)Value,
                2 => (T2)Value,
                3 => (T3)Value,
                4 => (T4)Value,
                5 => (T5)Value,
                6 => (T6)Value,
                7 => map((T7)Value),
                8 => (T8)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Maps the value held in the union to a new union with a different type.
        /// </summary>
        /// <typeparam name="TResult">The type of the new union.</typeparam>
        /// <param name="map">Function to map the value.</param>
        /// <returns>A new union with the mapped value.</returns>
        public Union<T1, T2, T3, T4, T5, T6, T7, TResult> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T8, Union<T1, T2, T3, T4, T5, T6, T7, TResult>> map)
        {
            // As the T1 overload: only tag 8 runs map, and other tags are re-wrapped.
            return _type switch
            {
                1 => (T1)Value,
                2 => (T2)Value,
                3 => (T3)Value,
                4 => (T4)Value,
                5 => (T5)Value,
                6 => (T6)Value,
                7 => (T7)Value,
                8 => map((T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronously maps the value held in the union to a new union with a different type.
        /// </summary>
        /// <typeparam name="TResult">The type of the new union.</typeparam>
        /// <param name="map">Asynchronous function to map the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the mapped union.</returns>
        public Task<Union<TResult, T2, T3, T4, T5, T6, T7, T8>> MapAsync<TResult>(Func<T1, Task<Union<TResult, T2, T3, T4, T5, T6, T7, T8>>> map)
        {
            // The cast to the result union before Task.FromResult is required. Task<T> is
            // invariant, so without it FromResult would infer Task<T2> and so on, and the arms
            // would not share one type. Re-wrapping allocates a new union, and a held null becomes
            // a null result. map's task is returned unawaited, so a synchronous throw from map,
            // like the invalid-tag throw, reaches the caller directly.
            return _type switch
            {
                1 => map((T1)Value),
                2 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6, T7, T8>)(T2)Value),
                3 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6, T7, T8>)(T3)Value),
                4 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6, T7, T8>)(T4)Value),
                5 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6, T7, T8>)(T5)Value),
                6 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6, T7, T8>)(T6)Value),
                7 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6, T7, T8>)(T7)Value),
                8 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6, T7, T8>)(T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronously maps the value held in the union to a new union with a different type.
        /// </summary>
        /// <typeparam name="TResult">The type of the new union.</typeparam>
        /// <param name="map">Asynchronous function to map the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the mapped union.</returns>
        public Task<Union<T1, TResult, T3, T4, T5, T6, T7, T8>> MapAsync<TResult>(Func<T2, Task<Union<T1, TResult, T3, T4, T5, T6, T7, T8>>> map)
        {
            // As the T1 overload, for tag 2. The casts fix the task's type argument to the result
            // union.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6, T7, T8>)(T1)Value),
                2 => map((T2)Value),
                3 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6, T7, T8>)(T3)Value),
                4 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6, T7, T8>)(T4)Value),
                5 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6, T7, T8>)(T5)Value),
                6 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6, T7, T8>)(T6)Value),
                7 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6, T7, T8>)(T7)Value),
                8 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6, T7, T8>)(T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronously maps the value held in the union to a new union with a different type.
        /// </summary>
        /// <typeparam name="TResult">The type of the new union.</typeparam>
        /// <param name="map">Asynchronous function to map the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the mapped union.</returns>
        public Task<Union<T1, T2, TResult, T4, T5, T6, T7, T8>> MapAsync<TResult>(Func<T3, Task<Union<T1, T2, TResult, T4, T5, T6, T7, T8>>> map)
        {
            // As the T1 overload, for tag 3.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6, T7, T8>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6, T7, T8>)(T2)Value),
                3 => map((T3)Value),
                4 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6, T7, T8>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6, T7, T8>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6, T7, T8>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6, T7, T8>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6, T7, T8>)(T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronously maps the value held in the union to a new union with a different type.
        /// </summary>
        /// <typeparam name="TResult">The type of the new union.</typeparam>
        /// <param name="map">Asynchronous function to map the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the mapped union.</returns>
        public Task<Union<T1, T2, T3, TResult, T5, T6, T7, T8>> MapAsync<TResult>(Func<T4, Task<Union<T1, T2, T3, TResult, T5, T6, T7, T8>>> map)
        {
            // As the T1 overload, for tag 4.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6, T7, T8>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6, T7, T8>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6, T7, T8>)(T3)Value),
                4 => map((T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6, T7, T8>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6, T7, T8>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6, T7, T8>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6, T7, T8>)(T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronously maps the value held in the union to a new union with a different type.
        /// </summary>
        /// <typeparam name="TResult">The type of the new union.</typeparam>
        /// <param name="map">Asynchronous function to map the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the mapped union.</returns>
        public Task<Union<T1, T2, T3, T4, TResult, T6, T7, T8>> MapAsync<TResult>(Func<T5, Task<Union<T1, T2, T3, T4, TResult, T6, T7, T8>>> map)
        {
            // As the T1 overload, for tag 5.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6, T7, T8>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6, T7, T8>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6, T7, T8>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6, T7, T8>)(T4)Value),
                5 => map((T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6, T7, T8>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6, T7, T8>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6, T7, T8>)(T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronously maps the value held in the union to a new union with a different type.
        /// </summary>
        /// <typeparam name="TResult">The type of the new union.</typeparam>
        /// <param name="map">Asynchronous function to map the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the mapped union.</returns>
        public Task<Union<T1, T2, T3, T4, T5, TResult, T7, T8>> MapAsync<TResult>(Func<T6, Task<Union<T1, T2, T3, T4, T5, TResult, T7, T8>>> map)
        {
            // As the T1 overload, for tag 6.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult, T7, T8>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult, T7, T8>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult, T7, T8>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult, T7, T8>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult, T7, T8>)(T5)Value),
                6 => map((T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult, T7, T8>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult, T7, T8>)(T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronously maps the value held in the union to a new union with a different type.
        /// </summary>
        /// <typeparam name="TResult">The type of the new union.</typeparam>
        /// <param name="map">Asynchronous function to map the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the mapped union.</returns>
        public Task<Union<T1, T2, T3, T4, T5, T6, TResult, T8>> MapAsync<TResult>(Func<T7, Task<Union<T1, T2, T3, T4, T5, T6, TResult, T8>>> map)
        {
            // As the T1 overload, for tag 7.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, TResult, T8>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, TResult, T8>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, TResult, T8>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, TResult, T8>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, TResult, T8>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, TResult, T8>)(T6)Value),
                7 => map((T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, TResult, T8>)(T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronously maps the value held in the union to a new union with a different type.
        /// </summary>
        /// <typeparam name="TResult">The type of the new union.</typeparam>
        /// <param name="map">Asynchronous function to map the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the mapped union.</returns>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, TResult>> MapAsync<TResult>(Func<T8, Task<Union<T1, T2, T3, T4, T5, T6, T7, TResult>>> map)
        {
            // As the T1 overload, for tag 8.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, TResult>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, TResult>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, TResult>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, TResult>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, TResult>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, TResult>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, TResult>)(T7)Value),
                8 => map((T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Reduces the value held in the union to a new union with different types.
        /// </summary>
        /// <param name="map">Function to reduce the value.</param>
        /// <returns>A new union with the reduced value.</returns>
        public Union<T2, T3, T4, T5, T6, T7, T8> Reduce(Func<T1, Union<T2, T3, T4, T5, T6, T7, T8>> map)
        {
            // Drops T1 from the type list, so map must produce one of the remaining seven types.
            // Any other held value moves into the seven-type union through its conversion from
            // that value's type, one position earlier. Example: a value held as T3 (tag 3 here)
            // lands in the second type argument of Union<T2, ..., T8>.
            return _type switch
            {
                1 => map((T1)Value),
                2 => (T2)Value,
                3 => (T3)Value,
                4 => (T4)Value,
                5 => (T5)Value,
                6 => (T6)Value,
                7 => (T7)Value,
                8 => (T8)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Reduces the value held in the union to a new union with different types.
        /// </summary>
        /// <param name="map">Function to reduce the value.</param>
        /// <returns>A new union with the reduced value.</returns>
        public Union<T1, T3, T4, T5, T6, T7, T8> Reduce(Func<T2, Union<T1, T3, T4, T5, T6, T7, T8>> map)
        {
            // Drops T2. T1 keeps its position, while T3 through T8 each move one position earlier.
            return _type switch
            {
                1 => (T1)Value,
                2 => map((T2)Value),
                3 => (T3)Value,
                4 => (T4)Value,
                5 => (T5)Value,
                6 => (T6)Value,
                7 => (T7)Value,
                8 => (T8)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Reduces the value held in the union to a new union with different types.
        /// </summary>
        /// <param name="map">Function to reduce the value.</param>
        /// <returns>A new union with the reduced value.</returns>
        public Union<T1, T2, T4, T5, T6, T7, T8> Reduce(Func<T3, Union<T1, T2, T4, T5, T6, T7, T8>> map)
        {
            // Drops T3. T1 and T2 keep their positions, while T4 through T8 each move one position
            // earlier.
            return _type switch
            {
                1 => (T1)Value,
                2 => (T2)Value,
                3 => map((T3)Value),
                4 => (T4)Value,
                5 => (T5)Value,
                6 => (T6)Value,
                7 => (T7)Value,
                8 => (T8)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Reduces the value held in the union to a new union with different types.
        /// </summary>
        /// <param name="map">Function to reduce the value.</param>
        /// <returns>A new union with the reduced value.</returns>
        public Union<T1, T2, T3, T5, T6, T7, T8> Reduce(Func<T4, Union<T1, T2, T3, T5, T6, T7, T8>> map)
        {
            // Drops T4. T5 through T8 each move one position earlier.
            return _type switch
            {
                1 => (T1)Value,
                2 => (T2)Value,
                3 => (T3)Value,
                4 => map((T4)Value),
                5 => (T5)Value,
                6 => (T6)Value,
                7 => (T7)Value,
                8 => (T8)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Reduces the value held in the union to a new union with different types.
        /// </summary>
        /// <param name="map">Function to reduce the value.</param>
        /// <returns>A new union with the reduced value.</returns>
        public Union<T1, T2, T3, T4, T6, T7, T8> Reduce(Func<T5, Union<T1, T2, T3, T4, T6, T7, T8>> map)
        {
            // Drops T5. T6 through T8 each move one position earlier.
            return _type switch
            {
                1 => (T1)Value,
                2 => (T2)Value,
                3 => (T3)Value,
                4 => (T4)Value,
                5 => map((T5)Value),
                6 => (T6)Value,
                7 => (T7)Value,
                8 => (T8)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Reduces the value held in the union to a new union with different types.
        /// </summary>
        /// <param name="map">Function to reduce the value.</param>
        /// <returns>A new union with the reduced value.</returns>
        public Union<T1, T2, T3, T4, T5, T7, T8> Reduce(Func<T6, Union<T1, T2, T3, T4, T5, T7, T8>> map)
        {
            // Drops T6. T7 and T8 each move one position earlier.
            return _type switch
            {
                1 => (T1)Value,
                2 => (T2)Value,
                3 => (T3)Value,
                4 => (T4)Value,
                5 => (T5)Value,
                6 => map((T6)Value),
                7 => (T7)Value,
                8 => (T8)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Reduces the value held in the union to a new union with different types.
        /// </summary>
        /// <param name="map">Function to reduce the value.</param>
        /// <returns>A new union with the reduced value.</returns>
        public Union<T1, T2, T3, T4, T5, T6, T8> Reduce(Func<T7, Union<T1, T2, T3, T4, T5, T6, T8>> map)
        {
            // Drops T7. T8 moves into the seventh position.
            return _type switch
            {
                1 => (T1)Value,
                2 => (T2)Value,
                3 => (T3)Value,
                4 => (T4)Value,
                5 => (T5)Value,
                6 => (T6)Value,
                7 => map((T7)Value),
                8 => (T8)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Reduces the value held in the union to a new union with different types.
        /// </summary>
        /// <param name="map">Function to reduce the value.</param>
        /// <returns>A new union with the reduced value.</returns>
        public Union<T1, T2, T3, T4, T5, T6, T7> Reduce(Func<T8, Union<T1, T2, T3, T4, T5, T6, T7>> map)
        {
            // Drops T8. T1 through T7 keep their positions.
            return _type switch
            {
                1 => (T1)Value,
                2 => (T2)Value,
                3 => (T3)Value,
                4 => (T4)Value,
                5 => (T5)Value,
                6 => (T6)Value,
                7 => (T7)Value,
                8 => map((T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronously reduces the value held in the union to a new union with different types.
        /// </summary>
        /// <param name="map">Asynchronous function to reduce the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the reduced union.</returns>
        public Task<Union<T2, T3, T4, T5, T6, T7, T8>> ReduceAsync(Func<T1, Task<Union<T2, T3, T4, T5, T6, T7, T8>>> map)
        {
            // Same type shift as Reduce over T1. The casts fix Task.FromResult's type argument to
            // the seven-type union. map's task is returned unawaited, so its synchronous throws
            // reach the caller directly.
            return _type switch
            {
                1 => map((T1)Value),
                2 => Task.FromResult((Union<T2, T3, T4, T5, T6, T7, T8>)(T2)Value),
                3 => Task.FromResult((Union<T2, T3, T4, T5, T6, T7, T8>)(T3)Value),
                4 => Task.FromResult((Union<T2, T3, T4, T5, T6, T7, T8>)(T4)Value),
                5 => Task.FromResult((Union<T2, T3, T4, T5, T6, T7, T8>)(T5)Value),
                6 => Task.FromResult((Union<T2, T3, T4, T5, T6, T7, T8>)(T6)Value),
                7 => Task.FromResult((Union<T2, T3, T4, T5, T6, T7, T8>)(T7)Value),
                8 => Task.FromResult((Union<T2, T3, T4, T5, T6, T7, T8>)(T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronously reduces the value held in the union to a new union with different types.
        /// </summary>
        /// <param name="map">Asynchronous function to reduce the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the reduced union.</returns>
        public Task<Union<T1, T3, T4, T5, T6, T7, T8>> ReduceAsync(Func<T2, Task<Union<T1, T3, T4, T5, T6, T7, T8>>> map)
        {
            // As ReduceAsync over T1, but dropping T2.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T3, T4, T5, T6, T7, T8>)(T1)Value),
                2 => map((T2)Value),
                3 => Task.FromResult((Union<T1, T3, T4, T5, T6, T7, T8>)(T3)Value),
                4 => Task.FromResult((Union<T1, T3, T4, T5, T6, T7, T8>)(T4)Value),
                5 => Task.FromResult((Union<T1, T3, T4, T5, T6, T7, T8>)(T5)Value),
                6 => Task.FromResult((Union<T1, T3, T4, T5, T6, T7, T8>)(T6)Value),
                7 => Task.FromResult((Union<T1, T3, T4, T5, T6, T7, T8>)(T7)Value),
                8 => Task.FromResult((Union<T1, T3, T4, T5, T6, T7, T8>)(T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronously reduces the value held in the union to a new union with different types.
        /// </summary>
        /// <param name="map">Asynchronous function to reduce the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the reduced union.</returns>
        public Task<Union<T1, T2, T4, T5, T6, T7, T8>> ReduceAsync(Func<T3, Task<Union<T1, T2, T4, T5, T6, T7, T8>>> map)
        {
            // As ReduceAsync over T1, but dropping T3.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T4, T5, T6, T7, T8>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T4, T5, T6, T7, T8>)(T2)Value),
                3 => map((T3)Value),
                4 => Task.FromResult((Union<T1, T2, T4, T5, T6, T7, T8>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T4, T5, T6, T7, T8>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T4, T5, T6, T7, T8>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, T4, T5, T6, T7, T8>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, T4, T5, T6, T7, T8>)(T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronously reduces the value held in the union to a new union with different types.
        /// </summary>
        /// <param name="map">Asynchronous function to reduce the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the reduced union.</returns>
        public Task<Union<T1, T2, T3, T5, T6, T7, T8>> ReduceAsync(Func<T4, Task<Union<T1, T2, T3, T5, T6, T7, T8>>> map)
        {
            // As ReduceAsync over T1, but dropping T4.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T5, T6, T7, T8>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T5, T6, T7, T8>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T5, T6, T7, T8>)(T3)Value),
                4 => map((T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T5, T6, T7, T8>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T5, T6, T7, T8>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, T5, T6, T7, T8>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, T5, T6, T7, T8>)(T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronously reduces the value held in the union to a new union with different types.
        /// </summary>
        /// <param name="map">Asynchronous function to reduce the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the reduced union.</returns>
        public Task<Union<T1, T2, T3, T4, T6, T7, T8>> ReduceAsync(Func<T5, Task<Union<T1, T2, T3, T4, T6, T7, T8>>> map)
        {
            // As ReduceAsync over T1, but dropping T5.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T6, T7, T8>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T6, T7, T8>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T6, T7, T8>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T6, T7, T8>)(T4)Value),
                5 => map((T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T4, T6, T7, T8>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, T4, T6, T7, T8>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, T4, T6, T7, T8>)(T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronously reduces the value held in the union to a new union with different types.
        /// </summary>
        /// <param name="map">Asynchronous function to reduce the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the reduced union.</returns>
        public Task<Union<T1, T2, T3, T4, T5, T7, T8>> ReduceAsync(Func<T6, Task<Union<T1, T2, T3, T4, T5, T7, T8>>> map)
        {
            // As ReduceAsync over T1, but dropping T6.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T5, T7, T8>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T5, T7, T8>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T5, T7, T8>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T5, T7, T8>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T4, T5, T7, T8>)(T5)Value),
                6 => map((T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, T4, T5, T7, T8>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, T4, T5, T7, T8>)(T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronously reduces the value held in the union to a new union with different types.
        /// </summary>
        /// <param name="map">Asynchronous function to reduce the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the reduced union.</returns>
        public Task<Union<T1, T2, T3, T4, T5, T6, T8>> ReduceAsync(Func<T7, Task<Union<T1, T2, T3, T4, T5, T6, T8>>> map)
        {
            // As ReduceAsync over T1, but dropping T7.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T8>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T8>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T8>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T8>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T8>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T8>)(T6)Value),
                7 => map((T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T8>)(T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronously reduces the value held in the union to a new union with different types.
        /// </summary>
        /// <param name="map">Asynchronous function to reduce the value.</param>
        /// <returns>A task representing the asynchronous operation, containing the reduced union.</returns>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7>> ReduceAsync(Func<T8, Task<Union<T1, T2, T3, T4, T5, T6, T7>>> map)
        {
            // As ReduceAsync over T1, but dropping T8.
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7>)(T7)Value),
                8 => map((T8)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }
    }
}
