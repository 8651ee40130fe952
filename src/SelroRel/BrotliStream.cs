// Compatibility file: .NET Framework has no System.IO.Compression.BrotliStream, so this one hands
// on to the fully managed BrotliSharpLib package.
namespace System.IO.Compression;

public class BrotliStream : BrotliSharpLib.BrotliStream
{
    public BrotliStream(Stream stream, CompressionMode mode) : base(stream, mode)
    {
    }
}
