/*
 * Declares a protobuf-net message holding a repeated list of BundleVersion entries, each pairing a
 * bundlePath string with an integer version. Both entry fields are optional: a path of "" or a
 * version of 0 is left off the wire and reads back as the field's initial value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace BuildData
{
	[Serializable, ProtoContract(Name = @"AllBundleVersions")]
	public class AllBundleVersions : IExtensible
	{
		/// <summary>
		/// The list is created once and never replaced, and readers add to it; an empty list
		/// serializes to nothing.
		/// </summary>
		private readonly List<BundleVersion> _bundleVersionList = new List<BundleVersion>();
		private IExtension extensionObject;
		[ProtoMember(1, Name = @"bundleVersionList", DataFormat = DataFormat.Default)]
		public List<BundleVersion> bundleVersionList
		{
			get { return _bundleVersionList; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name = @"BundleVersion")]
	public class BundleVersion : IExtensible
	{
		private string _bundlePath = "";
		private int _version;
		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = false, Name = @"bundlePath", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string bundlePath
		{
			get { return _bundlePath; }
			set { _bundlePath = value; }
		}

		[ProtoMember(2, IsRequired = false, Name = @"version", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int version
		{
			get { return _version; }
			set { _version = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
