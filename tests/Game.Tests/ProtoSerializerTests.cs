/*
 * Writes config tables through ProtoSerializer into byte arrays and reads them back, comparing
 * every public property by reflection. Other tests pin the exact bytes: default values left out,
 * required fields kept, repeated fields appended when reading into an existing object, undeclared
 * fields carried through a read and write, and a stored bundleType outside one to eight refused on
 * both read and write.
 */
using System.Collections;
using System.IO;
using System.Linq;
using BundleData;
using Xunit;

// The config tables written and read back through the precompiled ProtoSerializer,
// called the way ProtoSerializerMgr calls it.
public class ProtoSerializerTests
{
    /// <summary>
    /// One instance serves all the tests.
    /// </summary>
    static readonly ProtoSerializer Serializer = new ProtoSerializer();

    static byte[] Write(object value)
    {
        var stream = new MemoryStream();
        Serializer.Serialize(stream, value);
        return stream.ToArray();
    }

    /// <summary>
    /// With into given, Deserialize reads into that object and the merge test shows the same object
    /// returned; with null it makes a new one. The as cast yields null if the result is another
    /// type.
    /// </summary>
    static T Read<T>(byte[] bytes, T into = null) where T : class
    {
        return Serializer.Deserialize(new MemoryStream(bytes), into, typeof(T)) as T;
    }

    /// <summary>
    /// Types must match first. List properties are compared by count, then element by element:
    /// strings and value types with Equals, anything else recursively. Every other property goes
    /// straight to Assert.Equal.
    /// </summary>
    static void AssertSameFields(object expected, object actual)
    {
        Assert.Equal(expected.GetType(), actual.GetType());
        foreach (var property in expected.GetType().GetProperties())
        {
            object want = property.GetValue(expected), got = property.GetValue(actual);
            if (want is IList wantList)
            {
                var gotList = (IList)got;
                Assert.Equal(wantList.Count, gotList.Count);
                for (int i = 0; i < wantList.Count; i++)
                {
                    if (wantList[i] is string || wantList[i].GetType().IsValueType) Assert.Equal(wantList[i], gotList[i]);
                    else AssertSameFields(wantList[i], gotList[i]);
                }
            }
            else Assert.Equal(want, got);
        }
    }

    /// <summary>
    /// Every field gets a value other than its default, so a field the serializer dropped would
    /// fail the comparison. The floats are exactly representable in binary, so equality after the
    /// round trip is exact.
    /// </summary>
    static BuildData.BuildData Building(int id)
    {
        var row = new BuildData.BuildData
        {
            ID = id, Name = "hall" + id, Type = 2, Kind = 3, Level = id, NeedPalaceLevel = 4, NeedLord = 5,
            NeedSectionID = 6, UpTime = 7, UpConsume = 8, LordExp = 9, Des = "d", HangPointOne = "h", matType = 10,
            Icon = "i", UpIcon = "u", OpenEffect = "o", LevelUpEffect = "l", Particle = "p", FunctionUINum = 11,
            InfoUI = true, UpgradeUI = true, GatherUI = true, CreateUI = true, EnterUI = true, UseItem = true,
            XOffset = 1.5f, YOffset = -2.25f, nameImage = "n", showDelay = 0.5f, attr = 12,
        };
        row.EffectPos.AddRange(new[] { 1f, 2f, 3f });
        row.buildPos.AddRange(new[] { -1f, 0.25f });
        return row;
    }

    [Fact]
    public void TablesRoundTripWithEveryField()
    {
        var bundles = new BundleData.BundleDatatable();
        for (int i = 1; i <= 2; i++)
        {
            var asset = new BundleData.AssetData { assetPath = "ui/a" + i, bundleName = "b" + i, bundleType = BundleData.BundleType.UI };
            asset.normalDependencies.Add("n" + i);
            asset.baseDependencies.AddRange(new[] { "x" + i, "y" + i });
            bundles.assets.Add(asset);
            // The sizes differ per row (1000, 2000), so rows read back in the wrong order would
            // fail.
            bundles.bundles.Add(new BundleData.BundleData { bundleName = "b" + i, md5 = "m" + i, bundleType = BundleData.BundleType.SCENE, bundlesize = 1000 * i });
        }
        var builds = new BuildData.BuildDatatable { tname = "build" };
        builds.tlist.Add(Building(1));
        builds.tlist.Add(Building(2));
        var textures = new AndroidTextureData.AndroidTextureDatatable { tname = "tex" };
        textures.tlist.Add(new AndroidTextureData.AndroidTextureData { ID = 1, Name = "a", TextureName = "ta", Channel = 0 });
        textures.tlist.Add(new AndroidTextureData.AndroidTextureData { ID = 2, Name = "b", TextureName = "tb", Channel = 3 });

        // Each table is written, read into a new instance of its own type and compared field by
        // field.
        AssertSameFields(bundles, Read<BundleData.BundleDatatable>(Write(bundles)));
        AssertSameFields(builds, Read<BuildData.BuildDatatable>(Write(builds)));
        AssertSameFields(textures, Read<AndroidTextureData.AndroidTextureDatatable>(Write(textures)));
    }

    /// <summary>
    /// Header 0x08 is field 1 with varint wire type. 300 has low seven bits 0x2C, and with the
    /// continuation bit set that is 0xAC. Then 300 &gt;&gt; 7 = 2 gives 0x02.
    /// </summary>
    [Fact]
    public void DefaultsAreNotWrittenButRequiredFieldsAre()
    {
        // ID 300: header 0x08, varint 0xAC 0x02; the zero, empty and false fields leave no bytes.
        Assert.Equal(new byte[] { 0x08, 0xAC, 0x02 }, Write(new BuildData.BuildData { ID = 300, Name = "" }));
        // Even an all-default row writes field 1 with value 0, so ID is emitted at its default
        // like a required field.
        Assert.Equal(new byte[] { 0x08, 0x00 }, Write(new BuildData.BuildData()));
        // bundleType and bundlesize are required: written even at their lowest values.
        Assert.Equal(new byte[] { 0x28, 0x01, 0x30, 0x00 }, Write(new BundleData.BundleData { bundleType = BundleData.BundleType.SCENE }));
    }

    [Fact]
    public void RepeatedFieldsAppendOnMerge()
    {
        // The target already holds row 7. Reading first's bytes into it appends row 1 after it and
        // keeps the same object.
        var first = new BuildData.BuildDatatable();
        first.tlist.Add(Building(1));
        var into = new BuildData.BuildDatatable();
        into.tlist.Add(Building(7));
        var merged = Read(Write(first), into);
        Assert.Same(into, merged);
        Assert.Equal(new[] { 7, 1 }, merged.tlist.Select(row => row.ID));
    }

    [Fact]
    public void UnknownFieldsSurviveAReadAndWrite()
    {
        // A bundle record carrying field 3 (varint 42), which BundleData does not declare.
        var bytes = new byte[] { 0x0A, 0x01, (byte)'b', 0x12, 0x01, (byte)'m', 0x18, 0x2A, 0x28, 0x04, 0x30, 0x07 };
        var bundle = Read<BundleData.BundleData>(bytes);
        Assert.Equal(BundleData.BundleType.UI, bundle.bundleType);
        var again = Write(bundle);
        // Same length, and 18-2A in BitConverter's hyphenated hex, show that the undeclared field
        // was written again, not dropped.
        Assert.Equal(bytes.Length, again.Length);
        Assert.Contains("18-2A", System.BitConverter.ToString(again));
    }

    [Fact]
    public void AStoredBundleTypeOutsideOneToEightIsRefused()
    {
        // Field 5 is bundleType, as 0x28 0x04 reading back as UI shows; a stored 9 is above the
        // allowed range.
        Assert.ThrowsAny<System.Exception>(() => Read<BundleData.BundleData>(new byte[] { 0x28, 0x09 }));
        // Left unset, bundleType keeps its enum default of 0, which is outside one to eight, so
        // writing must fail too.
        Assert.ThrowsAny<System.Exception>(() => Write(new BundleData.BundleData { bundleName = "b", md5 = "m" }));
    }
}
