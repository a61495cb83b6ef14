// Stand-in for ACadSharp's DwgReader and DwgWriter (ACadSharp is not served here). DWG is a
// binary format this stand-in does not take on: both refuse with a clear message.
namespace ACadSharp.IO;

public static class DwgReader
{
    public static CadDocument Read(string path)
        => throw new NotSupportedException(
            $"DWG files cannot be read by this ACadSharp stand-in ({Path.GetFileName(path)}); save the drawing as DXF.");
}

public static class DwgWriter
{
    public static void Write(string path, CadDocument document)
        => throw new NotSupportedException(
            $"DWG files cannot be written by this ACadSharp stand-in ({Path.GetFileName(path)}); choose DXF as output format.");
}
