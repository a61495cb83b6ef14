/*
 * Holds one value that may be any of nine types, tagged by the slot number 1 to 9 that each
 * constructor passes to the base Union alongside the declared type. Values come in through the
 * constructors or the implicit conversions, which wrap non-null input. They come out through the
 * explicit casts, which fall back to default on a slot mismatch, or through Match, which calls the
 * one handler for the stored slot. Map and MapAsync rewrite a single slot, either keeping the nine
 * types or replacing that slot's type with TResult, while Reduce and ReduceAsync drop one type and
 * yield an eight-way union. All of them only read the inherited _type and Value, and none of the
 * members here assigns either one.
 */
using System;
using System.Threading.Tasks;

namespace JalviVan.SpawnJS
{
    /// <summary>
    /// Each slot is bound to one type parameter by position, so a T4 value is always slot 4. Every
    /// switch below hard-codes those numbers, so they must stay in step with the numbers the
    /// constructors pass to the base.
    /// </summary>
    public class Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> : Union
    {
        /// <summary>
        /// Returns the value as T1 only when slot 1 is set. Any other slot yields default(T1)
        /// instead of throwing: a union holding a T2, cast to int, gives 0, and cast to a reference
        /// type gives null. The instance itself must not be null, because _type is read without a
        /// check.
        /// </summary>
        public static explicit operator T1(Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> instance) => instance._type == 1 ? (T1)instance.Value : default;
        /// <summary>
        /// The same rule applies to slot 2. A T2 that is itself default cannot be told apart from a
        /// union holding another type, so callers that need that distinction should use Match.
        /// </summary>
        public static explicit operator T2(Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> instance) => instance._type == 2 ? (T2)instance.Value : default;
        /// <summary>
        /// Slot 3 cast; a mismatch is silent and gives default(T3).
        /// </summary>
        public static explicit operator T3(Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> instance) => instance._type == 3 ? (T3)instance.Value : default;
        public static explicit operator T4(Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> instance) => instance._type == 4 ? (T4)instance.Value : default;
        /// <summary>
        /// Slot 5 cast. The (T5) conversion of Value runs only after the slot check passes, so a
        /// mismatched slot never attempts the conversion.
        /// </summary>
        public static explicit operator T5(Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> instance) => instance._type == 5 ? (T5)instance.Value : default;
        public static explicit operator T6(Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> instance) => instance._type == 6 ? (T6)instance.Value : default;
        public static explicit operator T7(Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> instance) => instance._type == 7 ? (T7)instance.Value : default;
        public static explicit operator T8(Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> instance) => instance._type == 8 ? (T8)instance.Value : default;
        /// <summary>
        /// Slot 9 is the highest. An instance whose _type lies outside 1 to 9 makes every one of
        /// these nine casts return default rather than report an error.
        /// </summary>
        public static explicit operator T9(Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> instance) => instance._type == 9 ? (T9)instance.Value : default;
        /// <summary>
        /// Wraps a T1 as slot 1. A null reference gives back a null union, not a union that holds
        /// null, so assigning a possibly-null T1 to a union variable can leave that variable null.
        /// For a value-type T1 the null comparison is always false, so the value is always wrapped.
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(T1 instance) => instance == null ? (Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>)null : new Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(instance);
        /// <summary>
        /// Wraps a T2 as slot 2. The Map&lt;TResult&gt; overloads below rely on this same
        /// conversion, in their result's instantiation, to rewrap the values they do not map.
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(T2 instance) => instance == null ? (Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>)null : new Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(instance);
        /// <summary>
        /// Slot 3 conversion; like the others, null in gives null out.
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(T3 instance) => instance == null ? (Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>)null : new Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(instance);
        public static implicit operator Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(T4 instance) => instance == null ? (Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>)null : new Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(instance);
        /// <summary>
        /// Slot 5 conversion. It builds a new instance through the matching constructor, so each
        /// assignment allocates a fresh union.
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(T5 instance) => instance == null ? (Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>)null : new Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(instance);
        public static implicit operator Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(T6 instance) => instance == null ? (Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>)null : new Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(instance);
        public static implicit operator Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(T7 instance) => instance == null ? (Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>)null : new Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(instance);
        public static implicit operator Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(T8 instance) => instance == null ? (Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>)null : new Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(instance);
        /// <summary>
        /// Slot 9 conversion, the last of the nine wrapping paths.
        /// </summary>
        public static implicit operator Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(T9 instance) => instance == null ? (Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>)null : new Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>(instance);

        /// <summary>
        /// Records the value under slot 1 with typeof(T1), which is the declared type and not the
        /// runtime type of value. This constructor makes no null check of its own, unlike the
        /// implicit conversion, so it is the route that can put a null into a slot.
        /// </summary>
        public Union(T1 value) : base(value, typeof(T1), 1) { }
        /// <summary>
        /// Slot 2. If T1 and T2 are given the same type argument, these two constructors share one
        /// signature in that instantiation, and a call with such a value is ambiguous at compile
        /// time.
        /// </summary>
        public Union(T2 value) : base(value, typeof(T2), 2) { }
        /// <summary>
        /// Slot 3, tagged with typeof(T3).
        /// </summary>
        public Union(T3 value) : base(value, typeof(T3), 3) { }
        public Union(T4 value) : base(value, typeof(T4), 4) { }
        /// <summary>
        /// Slot 5; the number passed here is the one the switch arms below test for T5.
        /// </summary>
        public Union(T5 value) : base(value, typeof(T5), 5) { }
        public Union(T6 value) : base(value, typeof(T6), 6) { }
        /// <summary>
        /// Slot 7, paired with typeof(T7).
        /// </summary>
        public Union(T7 value) : base(value, typeof(T7), 7) { }
        public Union(T8 value) : base(value, typeof(T8), 8) { }
        /// <summary>
        /// Slot 9, the highest number any dispatch in this class accepts.
        /// </summary>
        public Union(T9 value) : base(value, typeof(T9), 9) { }

        /// <summary>
        /// Calls exactly one handler, the one whose position matches _type, with Value converted to
        /// that type. The other eight delegates are never invoked, so passing null for a slot known
        /// to be empty does nothing, but a null for the chosen slot raises NullReferenceException
        /// when it is called.
        /// </summary>
        public void Match(Action<T1> matchT1, Action<T2> matchT2, Action<T3> matchT3, Action<T4> matchT4, Action<T5> matchT5, Action<T6> matchT6, Action<T7> matchT7, Action<T8> matchT8, Action<T9> matchT9)
        {
            // The dispatch relies on _type being the slot number set at construction, so case 1
            // pairs with T1, and so on.
            switch (_type)
            {
                // Example: a union built from a T1 value reaches only this arm, and matchT1
                // receives that value.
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
                case 9:
                    matchT9((T9)Value);
                    break;
                // Any number outside 1 to 9, including 0, lands here. That malformed state is
                // reported with the base class's message instead of being silently skipped.
                default:
                    throw new InvalidOperationException(InvalidStateMessage);
            }
        }

        /// <summary>
        /// The value-returning form of the dispatch above. For a union holding the string "abc" in
        /// slot 3 and matchT3 = s =&gt; s.Length, the result is 3 and no other handler runs. The
        /// DynamicallyAccessedMembers attribute tells .NET trimming analysis to keep T's public
        /// constructors.
        /// </summary>
        public T Match<[System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers(
  System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicConstructors)] T>(Func<T1, T> matchT1, Func<T2, T> matchT2, Func<T3, T> matchT3, Func<T4, T> matchT4, Func<T5, T> matchT5, Func<T6, T> matchT6, Func<T7, T> matchT7, Func<T8, T> matchT8, Func<T9, T> matchT9)
        {
            // The discard arm covers every other int, so the switch expression is exhaustive and
            // an out-of-range tag throws instead of producing a value.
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
                9 => matchT9((T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Replaces a slot-1 value with whatever the callback returns, and the result may hold any
        /// of the nine types. For every other slot, the same instance comes back rather than a
        /// copy. There is no range check here, so an instance whose _type is outside 1 to 9 is also
        /// returned unchanged instead of throwing as Match does.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> Map(Func<T1, Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> map)
        {
            // Returning this means the result can be reference-equal to the input, which matters
            // to callers that compare instances.
            if (_type != 1) return this;
            // The callback's result is passed through untouched, including a null union if the
            // callback returns one.
            return map((T1)Value);

        }

        /// <summary>
        /// Example with T2 as int: a union holding 5 in slot 2, mapped with x =&gt; x + 1, returns
        /// the union made by the implicit T2 conversion, which is slot 2 holding 6. A union holding
        /// a T7 skips the callback and comes back as the same object.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> Map(Func<T2, Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> map)
        {
            // The slot test comes before the conversion, so Value is only converted to T2 when it
            // was stored as one.
            if (_type != 2) return this;
            return map((T2)Value);

        }

        /// <summary>
        /// Slot 3 version; the callback may move the value to another slot, for example by
        /// returning a T1, since it returns the full nine-way union.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> Map(Func<T3, Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> map)
        {
            if (_type != 3) return this;
            return map((T3)Value);

        }

        /// <summary>
        /// Slot 4 version; values in other slots flow through untouched, so several calls can be
        /// chained, each handling one slot.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> Map(Func<T4, Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> map)
        {
            if (_type != 4) return this;
            return map((T4)Value);

        }

        /// <summary>
        /// Slot 5 version of the same-type rewrite.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> Map(Func<T5, Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> map)
        {
            if (_type != 5) return this;
            return map((T5)Value);

        }

        /// <summary>
        /// Slot 6 version; like the others, it neither reads nor checks the handler when the slot
        /// does not match.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> Map(Func<T6, Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> map)
        {
            if (_type != 6) return this;
            return map((T6)Value);

        }

        /// <summary>
        /// Slot 7 version.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> Map(Func<T7, Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> map)
        {
            if (_type != 7) return this;
            return map((T7)Value);

        }

        /// <summary>
        /// Slot 8 version; a null map delegate only fails when slot 8 is actually set.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> Map(Func<T8, Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> map)
        {
            if (_type != 8) return this;
            return map((T8)Value);

        }

        /// <summary>
        /// Slot 9 version, the last of the same-type rewrites.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8, T9> Map(Func<T9, Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> map)
        {
            if (_type != 9) return this;
            return map((T9)Value);

        }

        /// <summary>
        /// Asynchronous form of the slot-1 Map. The method is not async, so the callback's task is
        /// handed back without an await. An exception the callback throws before it returns its
        /// task therefore comes straight out of this call instead of being stored in the task.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> MapAsync(Func<T1, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>>> map)
        {
            // Task.FromResult gives an already completed task that carries this same instance, so
            // awaiting a non-matching union finishes at once.
            if (_type != 1) return Task.FromResult(this);
            return map((T1)Value);

        }

        /// <summary>
        /// Slot 2 version. For a matching slot, the returned task is the callback's own task, with
        /// the same completion, fault or cancellation.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> MapAsync(Func<T2, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>>> map)
        {
            if (_type != 2) return Task.FromResult(this);
            return map((T2)Value);

        }

        /// <summary>
        /// Slot 3 version of the pass-through-or-delegate pattern.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> MapAsync(Func<T3, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>>> map)
        {
            if (_type != 3) return Task.FromResult(this);
            return map((T3)Value);

        }

        /// <summary>
        /// Slot 4 version.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> MapAsync(Func<T4, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>>> map)
        {
            if (_type != 4) return Task.FromResult(this);
            return map((T4)Value);

        }

        /// <summary>
        /// Slot 5 version; a null task returned by the callback is passed straight through.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> MapAsync(Func<T5, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>>> map)
        {
            if (_type != 5) return Task.FromResult(this);
            return map((T5)Value);

        }

        /// <summary>
        /// Slot 6 version.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> MapAsync(Func<T6, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>>> map)
        {
            if (_type != 6) return Task.FromResult(this);
            return map((T6)Value);

        }

        /// <summary>
        /// Slot 7 version.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> MapAsync(Func<T7, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>>> map)
        {
            if (_type != 7) return Task.FromResult(this);
            return map((T7)Value);

        }

        /// <summary>
        /// Slot 8 version.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> MapAsync(Func<T8, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>>> map)
        {
            if (_type != 8) return Task.FromResult(this);
            return map((T8)Value);

        }

        /// <summary>
        /// Slot 9 version, where non-matching values again come back in a completed task.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>> MapAsync(Func<T9, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, T9>>> map)
        {
            if (_type != 9) return Task.FromResult(this);
            return map((T9)Value);

        }

        /// <summary>
        /// Changes the type of slot 1 to TResult. A slot-1 value goes through the callback, and any
        /// other value is rewrapped in a new union of the result type while keeping its slot
        /// number. Example with T3 as string: a union holding "x" in slot 3, mapped with TResult =
        /// long, becomes a Union&lt;long, T2, string, …&gt; holding "x" in slot 3, and the callback
        /// is never called.
        /// </summary>
        public Union<TResult, T2, T3, T4, T5, T6, T7, T8, T9> Map<
  [System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers(
  System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicConstructors)] TResult
      >(Func<T1, Union<TResult, T2, T3, T4, T5, T6, T7, T8, T9>> map)
        {
            // Each arm except the mapped one yields a bare value that the switch converts to the
            // declared return type through that union's implicit operator. Because that operator
            // turns null into null, a slot holding null comes back as a null union rather than a
            // wrapped null.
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
                9 => (T9)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Changes slot 2's type to TResult. Values in slots 1 and 3 to 9 are copied into a fresh
        /// union of the new type, so the result is never the original instance.
        /// </summary>
        public Union<T1, TResult, T3, T4, T5, T6, T7, T8, T9> Map<
      [System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicConstructors)] TResult
          >(Func<T2, Union<T1, TResult, T3, T4, T5, T6, T7, T8, T9>> map)
        {
            // The mapped arm returns the callback's union as is, and the rewrapped arms each
            // allocate a new one.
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
                9 => (T9)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Changes slot 3's type; example: with T3 as int and TResult as string, a slot-3 value 7
        /// mapped with n =&gt; n.ToString() yields "7" in slot 3 of the new union.
        /// </summary>
        public Union<T1, T2, TResult, T4, T5, T6, T7, T8, T9> Map<
      [System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicConstructors)] TResult
          >(Func<T3, Union<T1, T2, TResult, T4, T5, T6, T7, T8, T9>> map)
        {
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
                9 => (T9)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Changes slot 4's type; the other eight values keep both their types and their positions.
        /// </summary>
        public Union<T1, T2, T3, TResult, T5, T6, T7, T8, T9> Map<
      [System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicConstructors)] TResult
          >(Func<T4, Union<T1, T2, T3, TResult, T5, T6, T7, T8, T9>> map)
        {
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
                9 => (T9)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Changes slot 5's type to TResult.
        /// </summary>
        public Union<T1, T2, T3, T4, TResult, T6, T7, T8, T9> Map<
      [System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicConstructors)] TResult
          >(Func<T5, Union<T1, T2, T3, T4, TResult, T6, T7, T8, T9>> map)
        {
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
                9 => (T9)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Changes slot 6's type; an out-of-range _type throws here, unlike the same-type Map,
        /// which returns the instance.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, TResult, T7, T8, T9> Map<
      [System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicConstructors)] TResult
          >(Func<T6, Union<T1, T2, T3, T4, T5, TResult, T7, T8, T9>> map)
        {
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
                9 => (T9)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Changes slot 7's type to TResult.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6, TResult, T8, T9> Map<
      [System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicConstructors)] TResult
          >(Func<T7, Union<T1, T2, T3, T4, T5, T6, TResult, T8, T9>> map)
        {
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
                9 => (T9)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Changes slot 8's type to TResult.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6, T7, TResult, T9> Map<
      [System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicConstructors)] TResult
          >(Func<T8, Union<T1, T2, T3, T4, T5, T6, T7, TResult, T9>> map)
        {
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
                9 => (T9)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Changes slot 9's type; slots 1 to 8 are rewrapped and only a slot-9 value reaches the
        /// callback.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8, TResult> Map<
      [System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicConstructors)] TResult
          >(Func<T9, Union<T1, T2, T3, T4, T5, T6, T7, T8, TResult>> map)
        {
            return _type switch
            {
                1 => (T1)Value,
                2 => (T2)Value,
                3 => (T3)Value,
                4 => (T4)Value,
                5 => (T5)Value,
                6 => (T6)Value,
                7 => (T7)Value,
                8 => (T8)Value,
                9 => map((T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronous form that changes slot 1's type. Only a slot-1 value reaches the callback,
        /// whose task is returned without an await, while every other value is rewrapped and
        /// returned in a completed task.
        /// </summary>
        public Task<Union<TResult, T2, T3, T4, T5, T6, T7, T8, T9>> MapAsync<TResult>(Func<T1, Task<Union<TResult, T2, T3, T4, T5, T6, T7, T8, T9>>> map)
        {
            // Each rewrapping arm casts to the result union before calling Task.FromResult.
            // Without that cast, FromResult would infer Task<T2> and the like, and the arms would
            // not share the task type the method returns.
            return _type switch
            {
                1 => map((T1)Value),
                2 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6, T7, T8, T9>)(T2)Value),
                3 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6, T7, T8, T9>)(T3)Value),
                4 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6, T7, T8, T9>)(T4)Value),
                5 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6, T7, T8, T9>)(T5)Value),
                6 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6, T7, T8, T9>)(T6)Value),
                7 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6, T7, T8, T9>)(T7)Value),
                8 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6, T7, T8, T9>)(T8)Value),
                9 => Task.FromResult((Union<TResult, T2, T3, T4, T5, T6, T7, T8, T9>)(T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Slot 2 async type change; a synchronous throw inside the callback surfaces from this
        /// call, not from the task.
        /// </summary>
        public Task<Union<T1, TResult, T3, T4, T5, T6, T7, T8, T9>> MapAsync<TResult>(Func<T2, Task<Union<T1, TResult, T3, T4, T5, T6, T7, T8, T9>>> map)
        {
            return _type switch
            {
                1 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6, T7, T8, T9>)(T1)Value),
                2 => map((T2)Value),
                3 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6, T7, T8, T9>)(T3)Value),
                4 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6, T7, T8, T9>)(T4)Value),
                5 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6, T7, T8, T9>)(T5)Value),
                6 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6, T7, T8, T9>)(T6)Value),
                7 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6, T7, T8, T9>)(T7)Value),
                8 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6, T7, T8, T9>)(T8)Value),
                9 => Task.FromResult((Union<T1, TResult, T3, T4, T5, T6, T7, T8, T9>)(T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Slot 3 async type change.
        /// </summary>
        public Task<Union<T1, T2, TResult, T4, T5, T6, T7, T8, T9>> MapAsync<TResult>(Func<T3, Task<Union<T1, T2, TResult, T4, T5, T6, T7, T8, T9>>> map)
        {
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6, T7, T8, T9>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6, T7, T8, T9>)(T2)Value),
                3 => map((T3)Value),
                4 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6, T7, T8, T9>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6, T7, T8, T9>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6, T7, T8, T9>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6, T7, T8, T9>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6, T7, T8, T9>)(T8)Value),
                9 => Task.FromResult((Union<T1, T2, TResult, T4, T5, T6, T7, T8, T9>)(T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Slot 4 async type change; the non-matching arms never start any asynchronous work.
        /// </summary>
        public Task<Union<T1, T2, T3, TResult, T5, T6, T7, T8, T9>> MapAsync<TResult>(Func<T4, Task<Union<T1, T2, T3, TResult, T5, T6, T7, T8, T9>>> map)
        {
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6, T7, T8, T9>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6, T7, T8, T9>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6, T7, T8, T9>)(T3)Value),
                4 => map((T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6, T7, T8, T9>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6, T7, T8, T9>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6, T7, T8, T9>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6, T7, T8, T9>)(T8)Value),
                9 => Task.FromResult((Union<T1, T2, T3, TResult, T5, T6, T7, T8, T9>)(T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Slot 5 async type change.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, TResult, T6, T7, T8, T9>> MapAsync<TResult>(Func<T5, Task<Union<T1, T2, T3, T4, TResult, T6, T7, T8, T9>>> map)
        {
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6, T7, T8, T9>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6, T7, T8, T9>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6, T7, T8, T9>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6, T7, T8, T9>)(T4)Value),
                5 => map((T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6, T7, T8, T9>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6, T7, T8, T9>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6, T7, T8, T9>)(T8)Value),
                9 => Task.FromResult((Union<T1, T2, T3, T4, TResult, T6, T7, T8, T9>)(T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Slot 6 async type change.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, TResult, T7, T8, T9>> MapAsync<TResult>(Func<T6, Task<Union<T1, T2, T3, T4, T5, TResult, T7, T8, T9>>> map)
        {
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult, T7, T8, T9>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult, T7, T8, T9>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult, T7, T8, T9>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult, T7, T8, T9>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult, T7, T8, T9>)(T5)Value),
                6 => map((T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult, T7, T8, T9>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult, T7, T8, T9>)(T8)Value),
                9 => Task.FromResult((Union<T1, T2, T3, T4, T5, TResult, T7, T8, T9>)(T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Slot 7 async type change.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6, TResult, T8, T9>> MapAsync<TResult>(Func<T7, Task<Union<T1, T2, T3, T4, T5, T6, TResult, T8, T9>>> map)
        {
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, TResult, T8, T9>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, TResult, T8, T9>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, TResult, T8, T9>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, TResult, T8, T9>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, TResult, T8, T9>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, TResult, T8, T9>)(T6)Value),
                7 => map((T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, TResult, T8, T9>)(T8)Value),
                9 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, TResult, T8, T9>)(T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Slot 8 async type change.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, TResult, T9>> MapAsync<TResult>(Func<T8, Task<Union<T1, T2, T3, T4, T5, T6, T7, TResult, T9>>> map)
        {
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, TResult, T9>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, TResult, T9>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, TResult, T9>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, TResult, T9>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, TResult, T9>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, TResult, T9>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, TResult, T9>)(T7)Value),
                8 => map((T8)Value),
                9 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, TResult, T9>)(T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Slot 9 async type change; slots 1 to 8 come back already completed.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, TResult>> MapAsync<TResult>(Func<T9, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8, TResult>>> map)
        {
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)(T8)Value),
                9 => map((T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Removes T1 from the type list. The callback must turn a slot-1 value into the eight-way
        /// union of the remaining types, and every other value is converted into that union
        /// directly. The remaining types keep their order, so a T3 value, the third type argument
        /// here, becomes the second type argument of the result.
        /// </summary>
        public Union<T2, T3, T4, T5, T6, T7, T8, T9> Reduce(Func<T1, Union<T2, T3, T4, T5, T6, T7, T8, T9>> map)
        {
            // As in Match, an out-of-range _type throws instead of producing a partial eight-way
            // union.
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
                9 => (T9)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Drops T2. A T1 value stays first in the result, while T3 to T9 each move one position to
        /// the left.
        /// </summary>
        public Union<T1, T3, T4, T5, T6, T7, T8, T9> Reduce(Func<T2, Union<T1, T3, T4, T5, T6, T7, T8, T9>> map)
        {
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
                9 => (T9)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Drops T3. Applied one after another, Reduce calls let a caller handle the types one at a
        /// time until a single type remains.
        /// </summary>
        public Union<T1, T2, T4, T5, T6, T7, T8, T9> Reduce(Func<T3, Union<T1, T2, T4, T5, T6, T7, T8, T9>> map)
        {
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
                9 => (T9)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Drops T4; T1 to T3 keep their positions, and T5 to T9 shift one place left.
        /// </summary>
        public Union<T1, T2, T3, T5, T6, T7, T8, T9> Reduce(Func<T4, Union<T1, T2, T3, T5, T6, T7, T8, T9>> map)
        {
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
                9 => (T9)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Drops T5 from the middle of the list.
        /// </summary>
        public Union<T1, T2, T3, T4, T6, T7, T8, T9> Reduce(Func<T5, Union<T1, T2, T3, T4, T6, T7, T8, T9>> map)
        {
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
                9 => (T9)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Drops T6. The callback's result must already be the eight-way union, so it cannot bring
        /// back a T6.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T7, T8, T9> Reduce(Func<T6, Union<T1, T2, T3, T4, T5, T7, T8, T9>> map)
        {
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
                9 => (T9)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Drops T7.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6, T8, T9> Reduce(Func<T7, Union<T1, T2, T3, T4, T5, T6, T8, T9>> map)
        {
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
                9 => (T9)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Drops T8; only T9 moves, from ninth to eighth.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6, T7, T9> Reduce(Func<T8, Union<T1, T2, T3, T4, T5, T6, T7, T9>> map)
        {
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
                9 => (T9)Value,
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Drops T9, the last type argument, so T1 to T8 keep their positions and only slot-9
        /// values go through the callback.
        /// </summary>
        public Union<T1, T2, T3, T4, T5, T6, T7, T8> Reduce(Func<T9, Union<T1, T2, T3, T4, T5, T6, T7, T8>> map)
        {
            return _type switch
            {
                1 => (T1)Value,
                2 => (T2)Value,
                3 => (T3)Value,
                4 => (T4)Value,
                5 => (T5)Value,
                6 => (T6)Value,
                7 => (T7)Value,
                8 => (T8)Value,
                9 => map((T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Asynchronous Reduce for T1. The callback's task for a slot-1 value is returned without
        /// an await, and any other value is converted to the eight-way union and wrapped in a
        /// completed task.
        /// </summary>
        public Task<Union<T2, T3, T4, T5, T6, T7, T8, T9>> ReduceAsync(Func<T1, Task<Union<T2, T3, T4, T5, T6, T7, T8, T9>>> map)
        {
            // The explicit cast to the eight-way union sets the conversion target, so
            // Task.FromResult produces the same task type as the callback.
            return _type switch
            {
                1 => map((T1)Value),
                2 => Task.FromResult((Union<T2, T3, T4, T5, T6, T7, T8, T9>)(T2)Value),
                3 => Task.FromResult((Union<T2, T3, T4, T5, T6, T7, T8, T9>)(T3)Value),
                4 => Task.FromResult((Union<T2, T3, T4, T5, T6, T7, T8, T9>)(T4)Value),
                5 => Task.FromResult((Union<T2, T3, T4, T5, T6, T7, T8, T9>)(T5)Value),
                6 => Task.FromResult((Union<T2, T3, T4, T5, T6, T7, T8, T9>)(T6)Value),
                7 => Task.FromResult((Union<T2, T3, T4, T5, T6, T7, T8, T9>)(T7)Value),
                8 => Task.FromResult((Union<T2, T3, T4, T5, T6, T7, T8, T9>)(T8)Value),
                9 => Task.FromResult((Union<T2, T3, T4, T5, T6, T7, T8, T9>)(T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Async drop of T2; a T1 value is returned at once in the first position of the result.
        /// </summary>
        public Task<Union<T1, T3, T4, T5, T6, T7, T8, T9>> ReduceAsync(Func<T2, Task<Union<T1, T3, T4, T5, T6, T7, T8, T9>>> map)
        {
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T3, T4, T5, T6, T7, T8, T9>)(T1)Value),
                2 => map((T2)Value),
                3 => Task.FromResult((Union<T1, T3, T4, T5, T6, T7, T8, T9>)(T3)Value),
                4 => Task.FromResult((Union<T1, T3, T4, T5, T6, T7, T8, T9>)(T4)Value),
                5 => Task.FromResult((Union<T1, T3, T4, T5, T6, T7, T8, T9>)(T5)Value),
                6 => Task.FromResult((Union<T1, T3, T4, T5, T6, T7, T8, T9>)(T6)Value),
                7 => Task.FromResult((Union<T1, T3, T4, T5, T6, T7, T8, T9>)(T7)Value),
                8 => Task.FromResult((Union<T1, T3, T4, T5, T6, T7, T8, T9>)(T8)Value),
                9 => Task.FromResult((Union<T1, T3, T4, T5, T6, T7, T8, T9>)(T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Async drop of T3.
        /// </summary>
        public Task<Union<T1, T2, T4, T5, T6, T7, T8, T9>> ReduceAsync(Func<T3, Task<Union<T1, T2, T4, T5, T6, T7, T8, T9>>> map)
        {
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T4, T5, T6, T7, T8, T9>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T4, T5, T6, T7, T8, T9>)(T2)Value),
                3 => map((T3)Value),
                4 => Task.FromResult((Union<T1, T2, T4, T5, T6, T7, T8, T9>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T4, T5, T6, T7, T8, T9>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T4, T5, T6, T7, T8, T9>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, T4, T5, T6, T7, T8, T9>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, T4, T5, T6, T7, T8, T9>)(T8)Value),
                9 => Task.FromResult((Union<T1, T2, T4, T5, T6, T7, T8, T9>)(T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Async drop of T4.
        /// </summary>
        public Task<Union<T1, T2, T3, T5, T6, T7, T8, T9>> ReduceAsync(Func<T4, Task<Union<T1, T2, T3, T5, T6, T7, T8, T9>>> map)
        {
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T5, T6, T7, T8, T9>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T5, T6, T7, T8, T9>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T5, T6, T7, T8, T9>)(T3)Value),
                4 => map((T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T5, T6, T7, T8, T9>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T5, T6, T7, T8, T9>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, T5, T6, T7, T8, T9>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, T5, T6, T7, T8, T9>)(T8)Value),
                9 => Task.FromResult((Union<T1, T2, T3, T5, T6, T7, T8, T9>)(T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Async drop of T5; only a slot-5 value waits on the callback.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T6, T7, T8, T9>> ReduceAsync(Func<T5, Task<Union<T1, T2, T3, T4, T6, T7, T8, T9>>> map)
        {
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T6, T7, T8, T9>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T6, T7, T8, T9>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T6, T7, T8, T9>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T6, T7, T8, T9>)(T4)Value),
                5 => map((T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T4, T6, T7, T8, T9>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, T4, T6, T7, T8, T9>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, T4, T6, T7, T8, T9>)(T8)Value),
                9 => Task.FromResult((Union<T1, T2, T3, T4, T6, T7, T8, T9>)(T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Async drop of T6.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T7, T8, T9>> ReduceAsync(Func<T6, Task<Union<T1, T2, T3, T4, T5, T7, T8, T9>>> map)
        {
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T5, T7, T8, T9>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T5, T7, T8, T9>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T5, T7, T8, T9>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T5, T7, T8, T9>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T4, T5, T7, T8, T9>)(T5)Value),
                6 => map((T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, T4, T5, T7, T8, T9>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, T4, T5, T7, T8, T9>)(T8)Value),
                9 => Task.FromResult((Union<T1, T2, T3, T4, T5, T7, T8, T9>)(T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Async drop of T7.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6, T8, T9>> ReduceAsync(Func<T7, Task<Union<T1, T2, T3, T4, T5, T6, T8, T9>>> map)
        {
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T8, T9>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T8, T9>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T8, T9>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T8, T9>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T8, T9>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T8, T9>)(T6)Value),
                7 => map((T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T8, T9>)(T8)Value),
                9 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T8, T9>)(T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Async drop of T8.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T9>> ReduceAsync(Func<T8, Task<Union<T1, T2, T3, T4, T5, T6, T7, T9>>> map)
        {
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T9>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T9>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T9>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T9>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T9>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T9>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T9>)(T7)Value),
                8 => map((T8)Value),
                9 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T9>)(T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }

        /// <summary>
        /// Async drop of T9, where slots 1 to 8 keep their positions in the eight-way result.
        /// </summary>
        public Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>> ReduceAsync(Func<T9, Task<Union<T1, T2, T3, T4, T5, T6, T7, T8>>> map)
        {
            return _type switch
            {
                1 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T8>)(T1)Value),
                2 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T8>)(T2)Value),
                3 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T8>)(T3)Value),
                4 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T8>)(T4)Value),
                5 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T8>)(T5)Value),
                6 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T8>)(T6)Value),
                7 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T8>)(T7)Value),
                8 => Task.FromResult((Union<T1, T2, T3, T4, T5, T6, T7, T8>)(T8)Value),
                9 => map((T9)Value),
                _ => throw new InvalidOperationException(InvalidStateMessage),
            };
        }
    }
}
