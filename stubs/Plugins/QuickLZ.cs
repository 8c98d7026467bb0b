// Stands in for the QuickLZ compression library. The packet header around the payload carries
// its length (socketplugin/PacketMessage.cs, Session.cs), so the compressed bytes need no header
// of their own: they are a zlib stream (RFC 1950) made by System.IO.Compression.
using System.IO;
using System.IO.Compression;

public static class QuickLZ
{
    // level 1 is the fast setting; higher levels compress harder.
    public static byte[] compress(byte[] source, int level)
    {
        MemoryStream output = new MemoryStream();
        using (ZLibStream z = new ZLibStream(output, level <= 1 ? CompressionLevel.Fastest : CompressionLevel.Optimal))
        {
            z.Write(source, 0, source.Length);
        }
        return output.ToArray();
    }

    public static byte[] decompress(byte[] source)
    {
        MemoryStream output = new MemoryStream();
        using (ZLibStream z = new ZLibStream(new MemoryStream(source), CompressionMode.Decompress))
        {
            z.CopyTo(output);
        }
        return output.ToArray();
    }
}
