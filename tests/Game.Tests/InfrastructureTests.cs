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

    [Fact]
    public void PackageMadeExpandedAndPatched()
    {
        string dir = TempDir("pack");
        string v1 = Path.Combine(dir, "v1"), v2 = Path.Combine(dir, "v2"), game = Path.Combine(dir, "game");
        Directory.CreateDirectory(Path.Combine(v1, "ui"));
        File.WriteAllText(Path.Combine(v1, "ui", "a.txt"), "one");
        File.WriteAllText(Path.Combine(v1, "gone.txt"), "old");
        Directory.CreateDirectory(Path.Combine(v2, "ui"));
        File.WriteAllText(Path.Combine(v2, "ui", "a.txt"), "two");
        File.WriteAllText(Path.Combine(v2, "ui", "b.txt"), "new");
        string package = Path.Combine(dir, "v1.pkg"), patch = Path.Combine(dir, "v2.patch");

        Assert.Equal(0, importer.CreatePackage(new[] { "ui", "gone.txt" }, package, v1));
        var seen = new System.Collections.Generic.List<string>();
        Assert.Equal(0, importer.ExpandPackage(package, game, (name, cur, total) => seen.Add(name + " " + cur + "/" + total)));
        Assert.Equal("one", File.ReadAllText(Path.Combine(game, "ui", "a.txt")));
        Assert.Equal(2, seen.Count);

        Assert.Equal(0, importer.CreatePatchFromDiffDir(v1, v2, new[] { "ui", "gone.txt" }, patch, ""));
        byte[] bytes = File.ReadAllBytes(patch);
        Assert.Equal(0, importer.ApplyPatchToFileFromBytes(bytes, bytes.Length, game));

        Assert.Equal("two", File.ReadAllText(Path.Combine(game, "ui", "a.txt")));
        Assert.Equal("new", File.ReadAllText(Path.Combine(game, "ui", "b.txt")));
        Assert.False(File.Exists(Path.Combine(game, "gone.txt")));
        Assert.Equal(100, importer.GetProgressing());
        Assert.NotEqual(0, importer.ExpandPackage(patch + ".missing", game));
    }
}
