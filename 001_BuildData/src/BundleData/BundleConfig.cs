/*
 * Declares the protobuf-net contracts for bundle and asset records. BundleDatatable holds one
 * repeated list of AssetData and one of BundleData, and both record kinds carry a BundleType.
 * AssetData names its bundle by bundleName and keeps its dependencies in two repeated string
 * lists. BundleData carries an md5 string and an integer size for each bundle name. Every scalar
 * field of both records is marked required, so it is always written.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace BundleData
{
	[ProtoContract(Name = @"BundleType")]
	public enum BundleType
	{
		[global::ProtoBuf.ProtoEnum(Name = @"SCENE", Value = 1)] SCENE = 1,
		[global::ProtoBuf.ProtoEnum(Name = @"EFFECT", Value = 2)] EFFECT = 2,
		[global::ProtoBuf.ProtoEnum(Name = @"MODEL", Value = 3)] MODEL = 3,
		[global::ProtoBuf.ProtoEnum(Name = @"UI", Value = 4)] UI = 4,
		[global::ProtoBuf.ProtoEnum(Name = @"SOUND", Value = 5)] SOUND = 5,
		[global::ProtoBuf.ProtoEnum(Name = @"BYTES", Value = 6)] BYTES = 6,
		[global::ProtoBuf.ProtoEnum(Name = @"MATERIAL", Value = 7)] MATERIAL = 7,
		[global::ProtoBuf.ProtoEnum(Name = @"COMMON", Value = 8)] COMMON = 8,
		// The names ProtoSerializer writes and reads, on the same stored values 1-8.
		World = SCENE, NGUI = EFFECT, UGUI = MODEL, Fx = UI, Prefab = SOUND, Texture = BYTES, Animator = MATERIAL, Atlas = COMMON,
		// The names the asset index writes for its byte-code and material bundles.
		CODE = BYTES, MATERIALS = MATERIAL,
	}

	[Serializable, ProtoContract(Name = @"BundleData")]
	public class BundleData : IExtensible
	{
		private string _bundleName;
		private string _md5;
		/// <summary>
		/// _bundleType starts as 0, a value that no BundleType member names.
		/// </summary>
		private BundleType _bundleType;
		private int _bundlesize;
		private IExtension extensionObject;
		[ProtoMember(1, IsRequired = true, Name = @"bundleName", DataFormat = DataFormat.Default)]
		public string bundleName
		{
			get { return _bundleName; }
			set { _bundleName = value; }
		}

		[ProtoMember(2, IsRequired = true, Name = @"md5", DataFormat = DataFormat.Default)]
		public string md5
		{
			get { return _md5; }
			set { _md5 = value; }
		}

		/// <summary>
		/// The wire keys here are 1, 2, 5 and 6; the numbers, not the order of declaration, decide
		/// which field existing data decodes into.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name = @"bundleType", DataFormat = DataFormat.TwosComplement)]
		public BundleType bundleType
		{
			get { return _bundleType; }
			set { _bundleType = value; }
		}

		/// <summary>
		/// bundlesize is written as an int varint: a 70000-byte bundle takes three bytes on the
		/// wire, and sizes above int.MaxValue (2147483647) cannot be held.
		/// </summary>
		[ProtoMember(6, IsRequired = true, Name = @"bundlesize", DataFormat = DataFormat.TwosComplement)]
		public int bundlesize
		{
			get { return _bundlesize; }
			set { _bundlesize = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name = @"AssetData")]
	public class AssetData : IExtensible
	{
		private string _assetPath;
		private string _bundleName;
		private BundleType _bundleType;
		/// <summary>
		/// Both dependency lists are get-only and filled by adding. Each entry is written as its
		/// own length-prefixed string under field 4 or 5, so an empty list writes nothing and
		/// duplicate entries are kept.
		/// </summary>
		private readonly List<string> _normalDependencies = new List<string>();
		private readonly List<string> _baseDependencies = new List<string>();
		private IExtension extensionObject;
		[ProtoMember(1, IsRequired = true, Name = @"assetPath", DataFormat = DataFormat.Default)]
		public string assetPath
		{
			get { return _assetPath; }
			set { _assetPath = value; }
		}

		[ProtoMember(2, IsRequired = true, Name = @"bundleName", DataFormat = DataFormat.Default)]
		public string bundleName
		{
			get { return _bundleName; }
			set { _bundleName = value; }
		}

		[ProtoMember(3, IsRequired = true, Name = @"bundleType", DataFormat = DataFormat.TwosComplement)]
		public BundleType bundleType
		{
			get { return _bundleType; }
			set { _bundleType = value; }
		}

		[ProtoMember(4, Name = @"normalDependencies", DataFormat = DataFormat.Default)]
		public List<string> normalDependencies
		{
			get { return _normalDependencies; }
		}

		[ProtoMember(5, Name = @"baseDependencies", DataFormat = DataFormat.Default)]
		public List<string> baseDependencies
		{
			get { return _baseDependencies; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name = @"BundleDatatable")]
	public class BundleDatatable : IExtensible
	{
		/// <summary>
		/// Assets and bundles sit in separate repeated fields and relate only through equal
		/// bundleName strings.
		/// </summary>
		private readonly List<AssetData> _assets = new List<AssetData>();

		private readonly List<BundleData> _bundles = new List<BundleData>();
		private IExtension extensionObject;

		[ProtoMember(1, Name = @"assets", DataFormat = DataFormat.Default)]
		public List<AssetData> assets
		{
			get { return _assets; }
		}

		[ProtoMember(2, Name = @"bundles", DataFormat = DataFormat.Default)]
		public List<BundleData> bundles
		{
			get { return _bundles; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
