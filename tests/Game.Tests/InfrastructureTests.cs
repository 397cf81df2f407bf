using System.IO;
using System.Linq;
using Xunit;

// The infrastructure the screens rest on: compression, packages and patches, scripts, JSON, tables,
// local saves.
public class InfrastructureTests
{
    static string TempDir(string name)
    {
        string dir = Path.Combine(Path.GetTempPath(), "infra-" + name + "-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void FileLzmaCompressedAndDecompressedGivesTheSameBytes()
    {
        string dir = TempDir("lzma");
        byte[] data = Enumerable.Range(0, 20000).Select(i => (byte)(i % 7 == 0 ? i * 31 : i % 13)).ToArray();
        File.WriteAllBytes(Path.Combine(dir, "cfg.bytes"), data);

        SevenZip.SevenZipHelper.SevenZipCompressFile(Path.Combine(dir, "cfg.bytes"), Path.Combine(dir, "cfg.bytes.7z"), true);
        SevenZip.SevenZipHelper.SevenZipUnCompressFile(Path.Combine(dir, "cfg.bytes.7z"), Path.Combine(dir, "cfg.bytes.7z"), true);

        Assert.True(new FileInfo(Path.Combine(dir, "cfg.bytes")).Length > 0);
        Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "cfg.bytes")));
        Assert.False(File.Exists(Path.Combine(dir, "cfg.bytes.7z")));
    }
}
