using System.IO;
using ICSharpCode.SharpZipLib.GZip;

/// <summary>
/// GZip codec of the packed tables and of the compressed bundle version list.
/// </summary>
public static class SharpZip
{
    public static void DeCompression(Stream input, Stream output)
    {
        GZip.Decompress(input, output, false);
    }

    public static void Compression(byte[] input, Stream output)
    {
        using (MemoryStream source = new MemoryStream(input))
        {
            GZip.Compress(source, output, false);
        }
    }
}
