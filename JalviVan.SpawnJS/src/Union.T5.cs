using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace JalviVan.SpawnJS;

/// <summary>
/// Represents a discriminated union of five types (C# only).
/// </summary>
/// <typeparam name="T1">The first possible type.</typeparam>
/// <typeparam name="T2">The second possible type.</typeparam>
/// <typeparam name="T3">The third possible type.</typeparam>
/// <typeparam name="T4">The fourth possible type.</typeparam>
/// <typeparam name="T5">The fifth possible type.</typeparam>
public class Union<T1, T2, T3, T4, T5> : Union
{
    /// <summary>
    /// Convert the union to its first possible type.
    /// </summary>
    /// <param name="instance"></param>
    public static explicit operator T1(Union<T1, T2, T3, T4, T5> instance)
    {
        // The tag is checked before the cast, so asking for a kind other than the stored one gives
        // default for T1 instead of throwing. For a Union<string, int, bool, double, char> holding
        // 5, (string)u is null and (int)u is 5. A stored default and a mismatch look the same to
        // the caller, so test the kind first where that difference matters. The instance itself
        // must not be null, because _type is read from it directly.
        return instance._type == 1 ? ((T1)instance.Value) : default;
    }

    /// <summary>
    /// Convert the union to its second possible type.
    /// </summary>
    /// <param name="instance"></param>
    public static explicit operator T2(Union<T1, T2, T3, T4, T5> instance)
    {
        // Same rule as the T1 conversion: tag 2 yields the stored T2, and any other tag yields
        // default for T2 with no exception.
        return instance._type == 2 ? ((T2)instance.Value) : default;
    }

    /// <summary>
    /// Convert the union to its third possible type.
    /// </summary>
    /// <param name="instance"></param>
    public static explicit operator T3(Union<T1, T2, T3, T4, T5> instance)
    {
        // Same rule as the T1 conversion: tag 3 yields the stored T3, and any other tag yields
        // default for T3.
        return instance._type == 3 ? ((T3)instance.Value) : default;
    }

    /// <summary>
    /// Convert the union to its fourth possible type.
    /// </summary>
    /// <param name="instance"></param>
    public static explicit operator T4(Union<T1, T2, T3, T4, T5> instance)
    {
        // Same rule as the T1 conversion: tag 4 yields the stored T4, and any other tag yields
        // default for T4.
        return instance._type == 4 ? ((T4)instance.Value) : default;
    }

    /// <summary>
    /// Convert the union to its fifth possible type.
    /// </summary>
    /// <param name="instance"></param>
    public static explicit operator T5(Union<T1, T2, T3, T4, T5> instance)
    {
        // Same rule as the T1 conversion: tag 5 yields the stored T5, and any other tag yields
        // default for T5.
        return instance._type == 5 ? ((T5)instance.Value) : default;
    }

    /// <summary>
    /// Convert an instance of the first possible type to a corresponding union instance.
    /// </summary>
    /// <param name="instance"></param>
    public static implicit operator Union<T1, T2, T3, T4, T5>(T1 instance)
    {
        // The value is boxed to object so the null test compiles for an unconstrained T1. A null
        // reference, or a Nullable<T> with no value, converts to default, which for this class is
        // a null union reference, not a union tagged 1. Any other value, including 0 or false,
        // produces a union tagged 1. The type-changing Map overloads carry unmatched values into
        // the new union through these conversions. So a union built directly from a null value
        // comes out of Map as a null reference.
        return (object?)instance != null ? new Union<T1, T2, T3, T4, T5>(instance) : default;
    }

    /// <summary>
    /// Convert an instance of the second possible type to a corresponding union instance.
    /// </summary>
    /// <param name="instance"></param>
    public static implicit operator Union<T1, T2, T3, T4, T5>(T2 instance)
    {
        // Same null rule as the T1 conversion: null gives a null union reference, and any other
        // value gives a union tagged 2.
        return (object?)instance != null ? new Union<T1, T2, T3, T4, T5>(instance) : default;
    }

    /// <summary>
    /// Convert an instance of the third possible type to a corresponding union instance.
    /// </summary>
    /// <param name="instance"></param>
    public static implicit operator Union<T1, T2, T3, T4, T5>(T3 instance)
    {
        // Same null rule as the T1 conversion: null gives a null union reference, and any other
        // value gives a union tagged 3.
        return (object?)instance != null ? new Union<T1, T2, T3, T4, T5>(instance) : default;
    }

    /// <summary>
    /// Convert an instance of the fourth possible type to a corresponding union instance.
    /// </summary>
    /// <param name="instance"></param>
    public static implicit operator Union<T1, T2, T3, T4, T5>(T4 instance)
    {
        // Same null rule as the T1 conversion: null gives a null union reference, and any other
        // value gives a union tagged 4.
        return (object?)instance != null ? new Union<T1, T2, T3, T4, T5>(instance) : default;
    }

    /// <summary>
    /// Convert an instance of the fifth possible type to a corresponding union instance.
    /// </summary>
    /// <param name="instance"></param>
    public static implicit operator Union<T1, T2, T3, T4, T5>(T5 instance)
    {
        // Same null rule as the T1 conversion: null gives a null union reference, and any other
        // value gives a union tagged 5.
        return (object?)instance != null ? new Union<T1, T2, T3, T4, T5>(instance) : default;
    }

    /// <summary>
    /// Initializes a new instance of the union, holding a value of the specified type.
    /// </summary>
    /// <param name="value"></param>
    public Union(T1 value)
        : base(
            value,
            typeof(T1),
            1
        )
    { }

    /// <summary>
    /// Initializes a new instance of the union, holding a value of the specified type.
    /// </summary>
    /// <param name="value"></param>
    public Union(T2 value)
        : base(
            value,
            typeof(T2),
            2
        )
    { }

    /// <summary>
    /// Initializes a new instance of the union, holding a value of the specified type.
    /// </summary>
    /// <param name="value"></param>
    public Union(T3 value)
        : base(
            value,
            typeof(T3),
            3
        )
    { }

    /// <summary>
    /// Initializes a new instance of the union, holding a value of the specified type.
    /// </summary>
    /// <param name="value"></param>
    public Union(T4 value)
        : base(
            value,
            typeof(T4),
            4
        )
    { }

    /// <summary>
    /// Initializes a new instance of the union, holding a value of the specified type.
    /// </summary>
    /// <param name="value"></param>
    public Union(T5 value)
        : base(
            value,
            typeof(T5),
            5
        )
    { }

    /// <summary>
    /// Attempts to match the current value against the specified actions and executes the corresponding action if a
    /// match is found.
    /// </summary>
    /// <remarks>If the union is in an invalid state, an exception is thrown.</remarks>
    /// <param name="matchT1">An action to execute if the value is of type T1. Cannot be null.</param>
    /// <param name="matchT2">An action to execute if the value is of type T2. Cannot be null.</param>
    /// <param name="matchT3">An action to execute if the value is of type T3. Cannot be null.</param>
    /// <param name="matchT4">An action to execute if the value is of type T4. Cannot be null.</param>
    /// <param name="matchT5">An action to execute if the value is of type T5. Cannot be null.</param>
    public void Match(Action<T1> matchT1, Action<T2> matchT2, Action<T3> matchT3, Action<T4> matchT4, Action<T5> matchT5)
    {
        // The tag is the number each constructor passes to the base, 1 for T1 through 5 for T5.
        // Every switch in this class depends on that numbering. If a constructor's tag and the
        // case numbers stop agreeing, a value reaches the handler for another kind and the cast
        // below fails. For example, a Union<string, int, bool, double, char> built from true has
        // tag 3, so only matchT3 runs, with true.
        switch (_type)
        {
            // Exactly one handler runs for any valid tag; the other four are never invoked.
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
            default:
                // The constructors here only produce tags 1 to 5. Any other tag is reported as an
                // invalid state rather than silently running no handler.
                throw new InvalidOperationException(InvalidStateMessage);
        }
    }

    /// <summary>
    /// Matches the value contained in the union and applies the corresponding function.
    /// </summary>
    /// <remarks>
    /// The appropriate function is selected based on the type of the value contained in the union. Functions
    /// should be provided for all possible types the union can contain.
    /// </remarks>
    /// <typeparam name="T">The type of the result produced by the matching functions.</typeparam>
    /// <param name="matchT1">The function to apply if the value is of type T1.</param>
    /// <param name="matchT2">The function to apply if the value is of type T2.</param>
    /// <param name="matchT3">The function to apply if the value is of type T3.</param>
    /// <param name="matchT4">The function to apply if the value is of type T4.</param>
    /// <param name="matchT5">The function to apply if the value is of type T5.</param>
    /// <returns>The result of the application of the matching function corresponding to the union's value type.</returns>
    public T Match<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] T>(Func<T1, T> matchT1, Func<T2, T> matchT2, Func<T3, T> matchT3, Func<T4, T> matchT4, Func<T5, T> matchT5)
    {
        // Uses the same tag numbering as the Action overload. The chosen function's result is
        // returned exactly as the handler gives it, and the other four functions are not called.
        // Any tag outside 1 to 5 throws instead of producing a default T.
        return _type switch
        {
            1 => matchT1((T1)Value),
            2 => matchT2((T2)Value),
            3 => matchT3((T3)Value),
            4 => matchT4((T4)Value),
            5 => matchT5((T5)Value),
            _ => throw new InvalidOperationException(InvalidStateMessage),
        };
    }

    /// <summary>
    /// Applies the mapping function if the value is of type T1; otherwise returns this union unchanged.
    /// </summary>
    /// <param name="map"></param>
    public Union<T1, T2, T3, T4, T5> Map(Func<T1, Union<T1, T2, T3, T4, T5>> map)
        => _type == 1 ? map((T1)Value) : this;

    /// <summary>
    /// Applies the mapping function if the value is of type T2; otherwise returns this union unchanged.
    /// </summary>
    /// <param name="map"></param>
    public Union<T1, T2, T3, T4, T5> Map(Func<T2, Union<T1, T2, T3, T4, T5>> map)
        => _type == 2 ? map((T2)Value) : this;

    /// <summary>
    /// Applies the mapping function if the value is of type T3; otherwise returns this union unchanged.
    /// </summary>
    /// <param name="map"></param>
    public Union<T1, T2, T3, T4, T5> Map(Func<T3, Union<T1, T2, T3, T4, T5>> map)
        => _type == 3 ? map((T3)Value) : this;

    /// <summary>
    /// Applies the mapping function if the value is of type T4; otherwise returns this union unchanged.
    /// </summary>
    /// <param name="map"></param>
    public Union<T1, T2, T3, T4, T5> Map(Func<T4, Union<T1, T2, T3, T4, T5>> map)
        => _type == 4 ? map((T4)Value) : this;

    /// <summary>
    /// Applies the mapping function if the value is of type T5; otherwise returns this union unchanged.
    /// </summary>
    /// <param name="map"></param>
    public Union<T1, T2, T3, T4, T5> Map(Func<T5, Union<T1, T2, T3, T4, T5>> map)
        => _type == 5 ? map((T5)Value) : this;

    /// <summary>
    /// Asynchronously applies the mapping function if the value is of type T1; otherwise returns a completed task holding this union.
    /// </summary>
    /// <param name="map"></param>
    public Task<Union<T1, T2, T3, T4, T5>> MapAsync(Func<T1, Task<Union<T1, T2, T3, T4, T5>>> map)
        => _type == 1 ? map((T1)Value) : Task.FromResult(this);

    /// <summary>
    /// Asynchronously applies the mapping function if the value is of type T2; otherwise returns a completed task holding this union.
    /// </summary>
    /// <param name="map"></param>
    public Task<Union<T1, T2, T3, T4, T5>> MapAsync(Func<T2, Task<Union<T1, T2, T3, T4, T5>>> map)
        => _type == 2 ? map((T2)Value) : Task.FromResult(this);

    /// <summary>
    /// Asynchronously applies the mapping function if the value is of type T3; otherwise returns a completed task holding this union.
    /// </summary>
    /// <param name="map"></param>
    public Task<Union<T1, T2, T3, T4, T5>> MapAsync(Func<T3, Task<Union<T1, T2, T3, T4, T5>>> map)
        => _type == 3 ? map((T3)Value) : Task.FromResult(this);

    /// <summary>
    /// Asynchronously applies the mapping function if the value is of type T4; otherwise returns a completed task holding this union.
    /// </summary>
    /// <param name="map"></param>
    public Task<Union<T1, T2, T3, T4, T5>> MapAsync(Func<T4, Task<Union<T1, T2, T3, T4, T5>>> map)
        => _type == 4 ? map((T4)Value) : Task.FromResult(this);

    /// <summary>
    /// Asynchronously applies the mapping function if the value is of type T5; otherwise returns a completed task holding this union.
    /// </summary>
    /// <param name="map"></param>
    public Task<Union<T1, T2, T3, T4, T5>> MapAsync(Func<T5, Task<Union<T1, T2, T3, T4, T5>>> map)
        => _type == 5 ? map((T5)Value) : Task.FromResult(this);

    /// <summary>
    /// Maps a value of type T1 into a union where T1 is replaced by TResult; values of the other types are carried over.
    /// </summary>
    /// <param name="map"></param>
    public Union<TResult, T2, T3, T4, T5> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T1, Union<TResult, T2, T3, T4, T5>> map)
        => _type switch
        {
            1 => map((T1)Value),
            2 => (Union<TResult, T2, T3, T4, T5>)(T2)Value,
            3 => (Union<TResult, T2, T3, T4, T5>)(T3)Value,
            4 => (Union<TResult, T2, T3, T4, T5>)(T4)Value,
            5 => (Union<TResult, T2, T3, T4, T5>)(T5)Value,
            _ => throw new InvalidOperationException(InvalidStateMessage),
        };

    /// <summary>
    /// Maps a value of type T2 into a union where T2 is replaced by TResult; values of the other types are carried over.
    /// </summary>
    /// <param name="map"></param>
    public Union<T1, TResult, T3, T4, T5> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T2, Union<T1, TResult, T3, T4, T5>> map)
        => _type switch
        {
            1 => (Union<T1, TResult, T3, T4, T5>)(T1)Value,
            2 => map((T2)Value),
            3 => (Union<T1, TResult, T3, T4, T5>)(T3)Value,
            4 => (Union<T1, TResult, T3, T4, T5>)(T4)Value,
            5 => (Union<T1, TResult, T3, T4, T5>)(T5)Value,
            _ => throw new InvalidOperationException(InvalidStateMessage),
        };

    /// <summary>
    /// Maps a value of type T3 into a union where T3 is replaced by TResult; values of the other types are carried over.
    /// </summary>
    /// <param name="map"></param>
    public Union<T1, T2, TResult, T4, T5> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T3, Union<T1, T2, TResult, T4, T5>> map)
        => _type switch
        {
            1 => (Union<T1, T2, TResult, T4, T5>)(T1)Value,
            2 => (Union<T1, T2, TResult, T4, T5>)(T2)Value,
            3 => map((T3)Value),
            4 => (Union<T1, T2, TResult, T4, T5>)(T4)Value,
            5 => (Union<T1, T2, TResult, T4, T5>)(T5)Value,
            _ => throw new InvalidOperationException(InvalidStateMessage),
        };

    /// <summary>
    /// Maps a value of type T4 into a union where T4 is replaced by TResult; values of the other types are carried over.
    /// </summary>
    /// <param name="map"></param>
    public Union<T1, T2, T3, TResult, T5> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T4, Union<T1, T2, T3, TResult, T5>> map)
        => _type switch
        {
            1 => (Union<T1, T2, T3, TResult, T5>)(T1)Value,
            2 => (Union<T1, T2, T3, TResult, T5>)(T2)Value,
            3 => (Union<T1, T2, T3, TResult, T5>)(T3)Value,
            4 => map((T4)Value),
            5 => (Union<T1, T2, T3, TResult, T5>)(T5)Value,
            _ => throw new InvalidOperationException(InvalidStateMessage),
        };

    /// <summary>
    /// Maps a value of type T5 into a union where T5 is replaced by TResult; values of the other types are carried over.
    /// </summary>
    /// <param name="map"></param>
    public Union<T1, T2, T3, T4, TResult> Map<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TResult>(Func<T5, Union<T1, T2, T3, T4, TResult>> map)
        => _type switch
        {
            1 => (Union<T1, T2, T3, T4, TResult>)(T1)Value,
            2 => (Union<T1, T2, T3, T4, TResult>)(T2)Value,
            3 => (Union<T1, T2, T3, T4, TResult>)(T3)Value,
            4 => (Union<T1, T2, T3, T4, TResult>)(T4)Value,
            5 => map((T5)Value),
            _ => throw new InvalidOperationException(InvalidStateMessage),
        };

    /// <summary>
    /// Asynchronously maps a value of type T1 into a union where T1 is replaced by TResult; values of the other types are carried over.
    /// </summary>
    /// <param name="map"></param>
    public Task<Union<TResult, T2, T3, T4, T5>> MapAsync<TResult>(Func<T1, Task<Union<TResult, T2, T3, T4, T5>>> map)
        => (_type) switch
        {
            1 => map((T1)Value),
            2 => Task.FromResult((Union<TResult, T2, T3, T4, T5>)(T2)Value),
            3 => Task.FromResult((Union<TResult, T2, T3, T4, T5>)(T3)Value),
            4 => Task.FromResult((Union<TResult, T2, T3, T4, T5>)(T4)Value),
            5 => Task.FromResult((Union<TResult, T2, T3, T4, T5>)(T5)Value),
            _ => throw new InvalidOperationException(InvalidStateMessage)
        };

    /// <summary>
    /// Asynchronously maps a value of type T2 into a union where T2 is replaced by TResult; values of the other types are carried over.
    /// </summary>
    /// <param name="map"></param>
    public Task<Union<T1, TResult, T3, T4, T5>> MapAsync<TResult>(Func<T2, Task<Union<T1, TResult, T3, T4, T5>>> map)
        => (_type) switch
        {
            1 => Task.FromResult((Union<T1, TResult, T3, T4, T5>)(T1)Value),
            2 => map((T2)Value),
            3 => Task.FromResult((Union<T1, TResult, T3, T4, T5>)(T3)Value),
            4 => Task.FromResult((Union<T1, TResult, T3, T4, T5>)(T4)Value),
            5 => Task.FromResult((Union<T1, TResult, T3, T4, T5>)(T5)Value),
            _ => throw new InvalidOperationException(InvalidStateMessage)
        };

    /// <summary>
    /// Asynchronously maps a value of type T3 into a union where T3 is replaced by TResult; values of the other types are carried over.
    /// </summary>
    /// <param name="map"></param>
    public Task<Union<T1, T2, TResult, T4, T5>> MapAsync<TResult>(Func<T3, Task<Union<T1, T2, TResult, T4, T5>>> map)
        => (_type) switch
        {
            1 => Task.FromResult((Union<T1, T2, TResult, T4, T5>)(T1)Value),
            2 => Task.FromResult((Union<T1, T2, TResult, T4, T5>)(T2)Value),
            3 => map((T3)Value),
            4 => Task.FromResult((Union<T1, T2, TResult, T4, T5>)(T4)Value),
            5 => Task.FromResult((Union<T1, T2, TResult, T4, T5>)(T5)Value),
            _ => throw new InvalidOperationException(InvalidStateMessage)
        };

    /// <summary>
    /// Asynchronously maps a value of type T4 into a union where T4 is replaced by TResult; values of the other types are carried over.
    /// </summary>
    /// <param name="map"></param>
    public Task<Union<T1, T2, T3, TResult, T5>> MapAsync<TResult>(Func<T4, Task<Union<T1, T2, T3, TResult, T5>>> map)
        => (_type) switch
        {
            1 => Task.FromResult((Union<T1, T2, T3, TResult, T5>)(T1)Value),
            2 => Task.FromResult((Union<T1, T2, T3, TResult, T5>)(T2)Value),
            3 => Task.FromResult((Union<T1, T2, T3, TResult, T5>)(T3)Value),
            4 => map((T4)Value),
            5 => Task.FromResult((Union<T1, T2, T3, TResult, T5>)(T5)Value),
            _ => throw new InvalidOperationException(InvalidStateMessage)
        };

    /// <summary>
    /// Asynchronously maps a value of type T5 into a union where T5 is replaced by TResult; values of the other types are carried over.
    /// </summary>
    /// <param name="map"></param>
    public Task<Union<T1, T2, T3, T4, TResult>> MapAsync<TResult>(Func<T5, Task<Union<T1, T2, T3, T4, TResult>>> map)
        => (_type) switch
        {
            1 => Task.FromResult((Union<T1, T2, T3, T4, TResult>)(T1)Value),
            2 => Task.FromResult((Union<T1, T2, T3, T4, TResult>)(T2)Value),
            3 => Task.FromResult((Union<T1, T2, T3, T4, TResult>)(T3)Value),
            4 => Task.FromResult((Union<T1, T2, T3, T4, TResult>)(T4)Value),
            5 => map((T5)Value),
            _ => throw new InvalidOperationException(InvalidStateMessage)
        };

    /// <summary>
    /// Reduces the union by handling a value of type T1 with the given function; values of the other types are carried over into a union of the remaining types.
    /// </summary>
    /// <param name="map"></param>
    public Union<T2, T3, T4, T5> Reduce(Func<T1, Union<T2, T3, T4, T5>> map)
        => _type switch
        {
            1 => map((T1)Value),
            2 => ((Union<T2, T3, T4, T5>)(T2)Value),
            3 => ((Union<T2, T3, T4, T5>)(T3)Value),
            4 => ((Union<T2, T3, T4, T5>)(T4)Value),
            5 => ((Union<T2, T3, T4, T5>)(T5)Value),
            _ => throw new InvalidOperationException(InvalidStateMessage),
        };

    /// <summary>
    /// Reduces the union by handling a value of type T2 with the given function; values of the other types are carried over into a union of the remaining types.
    /// </summary>
    /// <param name="map"></param>
    public Union<T1, T3, T4, T5> Reduce(Func<T2, Union<T1, T3, T4, T5>> map)
        => _type switch
        {
            1 => ((Union<T1, T3, T4, T5>)(T1)Value),
            2 => map((T2)Value),
            3 => ((Union<T1, T3, T4, T5>)(T3)Value),
            4 => ((Union<T1, T3, T4, T5>)(T4)Value),
            5 => ((Union<T1, T3, T4, T5>)(T5)Value),
            _ => throw new InvalidOperationException(InvalidStateMessage),
        };

    /// <summary>
    /// Reduces the union by handling a value of type T3 with the given function; values of the other types are carried over into a union of the remaining types.
    /// </summary>
    /// <param name="map"></param>
    public Union<T1, T2, T4, T5> Reduce(Func<T3, Union<T1, T2, T4, T5>> map)
        => _type switch
        {
            1 => ((Union<T1, T2, T4, T5>)(T1)Value),
            2 => ((Union<T1, T2, T4, T5>)(T2)Value),
            3 => map((T3)Value),
            4 => ((Union<T1, T2, T4, T5>)(T4)Value),
            5 => ((Union<T1, T2, T4, T5>)(T5)Value),
            _ => throw new InvalidOperationException(InvalidStateMessage),
        };

    /// <summary>
    /// Reduces the union by handling a value of type T4 with the given function; values of the other types are carried over into a union of the remaining types.
    /// </summary>
    /// <param name="map"></param>
    public Union<T1, T2, T3, T5> Reduce(Func<T4, Union<T1, T2, T3, T5>> map)
        => _type switch
        {
            1 => ((Union<T1, T2, T3, T5>)(T1)Value),
            2 => ((Union<T1, T2, T3, T5>)(T2)Value),
            3 => ((Union<T1, T2, T3, T5>)(T3)Value),
            4 => map((T4)Value),
            5 => ((Union<T1, T2, T3, T5>)(T5)Value),
            _ => throw new InvalidOperationException(InvalidStateMessage),
        };

    /// <summary>
    /// Reduces the union by handling a value of type T5 with the given function; values of the other types are carried over into a union of the remaining types.
    /// </summary>
    /// <param name="map"></param>
    public Union<T1, T2, T3, T4> Reduce(Func<T5, Union<T1, T2, T3, T4>> map)
        => _type switch
        {
            1 => ((Union<T1, T2, T3, T4>)(T1)Value),
            2 => ((Union<T1, T2, T3, T4>)(T2)Value),
            3 => ((Union<T1, T2, T3, T4>)(T3)Value),
            4 => ((Union<T1, T2, T3, T4>)(T4)Value),
            5 => map((T5)Value),
            _ => throw new InvalidOperationException(InvalidStateMessage),
        };

    /// <summary>
    /// Asynchronously reduces the union by handling a value of type T1 with the given function; values of the other types are carried over into a union of the remaining types.
    /// </summary>
    /// <param name="map"></param>
    public Task<Union<T2, T3, T4, T5>> ReduceAsync(Func<T1, Task<Union<T2, T3, T4, T5>>> map)
        => (_type) switch
        {
            1 => map((T1)Value),
            2 => Task.FromResult((Union<T2, T3, T4, T5>)(T2)Value),
            3 => Task.FromResult((Union<T2, T3, T4, T5>)(T3)Value),
            4 => Task.FromResult((Union<T2, T3, T4, T5>)(T4)Value),
            5 => Task.FromResult((Union<T2, T3, T4, T5>)(T5)Value),
            _ => throw new InvalidOperationException(InvalidStateMessage)
        };

    /// <summary>
    /// Asynchronously reduces the union by handling a value of type T2 with the given function; values of the other types are carried over into a union of the remaining types.
    /// </summary>
    /// <param name="map"></param>
    public Task<Union<T1, T3, T4, T5>> ReduceAsync(Func<T2, Task<Union<T1, T3, T4, T5>>> map)
        => (_type) switch
        {
            1 => Task.FromResult((Union<T1, T3, T4, T5>)(T1)Value),
            2 => map((T2)Value),
            3 => Task.FromResult((Union<T1, T3, T4, T5>)(T3)Value),
            4 => Task.FromResult((Union<T1, T3, T4, T5>)(T4)Value),
            5 => Task.FromResult((Union<T1, T3, T4, T5>)(T5)Value),
            _ => throw new InvalidOperationException(InvalidStateMessage)
        };

    /// <summary>
    /// Asynchronously reduces the union by handling a value of type T3 with the given function; values of the other types are carried over into a union of the remaining types.
    /// </summary>
    /// <param name="map"></param>
    public Task<Union<T1, T2, T4, T5>> ReduceAsync(Func<T3, Task<Union<T1, T2, T4, T5>>> map)
        => (_type) switch
        {
            1 => Task.FromResult((Union<T1, T2, T4, T5>)(T1)Value),
            2 => Task.FromResult((Union<T1, T2, T4, T5>)(T2)Value),
            3 => map((T3)Value),
            4 => Task.FromResult((Union<T1, T2, T4, T5>)(T4)Value),
            5 => Task.FromResult((Union<T1, T2, T4, T5>)(T5)Value),
            _ => throw new InvalidOperationException(InvalidStateMessage)
        };

    /// <summary>
    /// Asynchronously reduces the union by handling a value of type T4 with the given function; values of the other types are carried over into a union of the remaining types.
    /// </summary>
    /// <param name="map"></param>
    public Task<Union<T1, T2, T3, T5>> ReduceAsync(Func<T4, Task<Union<T1, T2, T3, T5>>> map)
        => (_type) switch
        {
            1 => Task.FromResult((Union<T1, T2, T3, T5>)(T1)Value),
            2 => Task.FromResult((Union<T1, T2, T3, T5>)(T2)Value),
            3 => Task.FromResult((Union<T1, T2, T3, T5>)(T3)Value),
            4 => map((T4)Value),
            5 => Task.FromResult((Union<T1, T2, T3, T5>)(T5)Value),
            _ => throw new InvalidOperationException(InvalidStateMessage)
        };

    /// <summary>
    /// Asynchronously reduces the union by handling a value of type T5 with the given function; values of the other types are carried over into a union of the remaining types.
    /// </summary>
    /// <param name="map"></param>
    public Task<Union<T1, T2, T3, T4>> ReduceAsync(Func<T5, Task<Union<T1, T2, T3, T4>>> map)
        => (_type) switch
        {
            1 => Task.FromResult((Union<T1, T2, T3, T4>)(T1)Value),
            2 => Task.FromResult((Union<T1, T2, T3, T4>)(T2)Value),
            3 => Task.FromResult((Union<T1, T2, T3, T4>)(T3)Value),
            4 => Task.FromResult((Union<T1, T2, T3, T4>)(T4)Value),
            5 => map((T5)Value),
            _ => throw new InvalidOperationException(InvalidStateMessage)
        };
}
