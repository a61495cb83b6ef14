/*
 * Carries an activation outcome: a success flag, plus an error message only when created through
 * Fail.
 */
namespace JalroLia.Services;

public class ActivationResult
{
    public bool Success { get; private init; }
    public string? ErrorMessage { get; private init; }

    public static ActivationResult Ok() => new() { Success = true };
    public static ActivationResult Fail(string nachricht) => new() { Success = false, ErrorMessage = nachricht };
}
