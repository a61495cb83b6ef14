using JalviVan.SpawnJS;
using Xunit;

namespace JalviVan.SpawnJS.Tests;

public class UnionTests
{
    [Fact]
    public void Each_kind_is_held_under_its_own_tag_and_matched_once()
    {
        Union<string, int, bool, double, char>[] all = { "a", 5, true, 2.5, 'c' };
        var picked = all.Select(u => u.Match(s => "1" + s, i => "2" + i, b => "3" + b, d => "4" + d, c => "5" + c));
        Assert.Equal(new[] { "1a", "25", "3True", "42.5", "5c" }, picked);

        var calls = new List<string>();
        Union<string, int, bool, double, char, long> six = 7L;
        six.Match(_ => calls.Add("1"), _ => calls.Add("2"), _ => calls.Add("3"), _ => calls.Add("4"), _ => calls.Add("5"), l => calls.Add("6:" + l));
        Assert.Equal(new[] { "6:7" }, calls);
        Assert.Equal(typeof(long), six.ValueType);
    }

    [Fact]
    public void Explicit_conversion_to_another_kind_gives_default_and_null_makes_a_null_union()
    {
        // Documented in Union.T5.cs: for a union holding 5, (string)u is null and (int)u is 5.
        Union<string, int, bool, double, char> u = 5;
        Assert.Null((string)u);
        Assert.Equal(5, (int)u);
        Assert.False((bool)u);

        // A null value converts to a null union reference, not to a union holding null ...
        string? none = null;
        Union<string, int> fromNull = none!;
        Assert.Null(fromNull);
        // ... while the constructor stores null under its tag.
        var held = new Union<string, int, bool, double, char, long, float, byte, short>((string)null!);
        Assert.Null(held.Value);
        Assert.Equal("null", held.Match(s => s ?? "null", i => "", b => "", d => "", c => "", l => "", f => "", by => "", sh => ""));
    }

    [Fact]
    public void Map_changes_only_its_own_kind_and_carries_the_others()
    {
        Union<string, int, bool, double, char> text = "abc", number = 3;
        Assert.Same(number, number.Map((string s) => (Union<string, int, bool, double, char>)s.Length));
        Assert.Equal(3, (int)text.Map((string s) => (Union<string, int, bool, double, char>)s.Length));

        Union<long, int, bool, double, char> widened = number.Map<long>((string s) => s.Length);
        Assert.Equal(3, (int)widened);
        Assert.Equal(typeof(int), widened.ValueType);
    }

    [Fact]
    public async Task Reduce_removes_a_kind_down_to_the_smallest_union()
    {
        Union<string, int, bool, double, char, long, float, byte> eight = "12";
        Union<int, bool, double, char, long, float, byte> seven = eight.Reduce((string s) => int.Parse(s));
        Assert.Equal(12, (int)seven);

        Union<string, int, bool, double> four = true;
        Union<int, bool, double> three = four.Reduce((string s) => s.Length);
        Union<int, bool> two = three.Reduce((double d) => (int)d);
        Assert.True((bool)two);
        Assert.Equal(typeof(bool), two.ValueType);

        Union<string, int, bool> parsed = await new Union<string, int, bool>("4").MapAsync<string>((string s) => Task.FromResult<Union<string, int, bool>>(int.Parse(s)));
        Assert.Equal(4, (int)parsed);
    }
}
