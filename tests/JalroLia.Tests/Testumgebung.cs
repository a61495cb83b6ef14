using System.Runtime.CompilerServices;

namespace JalroLia.Tests;

internal static class Testumgebung
{
    /// <summary>Activation file and settings go to a fresh folder, not into the user's own.</summary>
    [ModuleInitializer]
    internal static void Einrichten()
        => Environment.SetEnvironmentVariable("XDG_DATA_HOME",
            Directory.CreateTempSubdirectory("jalrolia-test-").FullName);
}
