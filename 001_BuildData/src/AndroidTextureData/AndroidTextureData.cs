/*
 * Declares the protobuf-net contracts for a table of texture records. Each AndroidTextureData
 * holds an integer ID, an integer Channel and two strings. AndroidTextureDatatable holds a tname
 * string and a repeated list of those records. All four record fields are marked required, so they
 * are written even when they are 0, while the table's tname is left off the wire when it equals
 * "".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace AndroidTextureData
{
	[Serializable, ProtoContract(Name = @"AndroidTextureData")]
	public class AndroidTextureData : IExtensible
	{
		private int _ID;
		/// <summary>
		/// _Name and _TextureName have no initializer, so they start as null, unlike the table's
		/// tname, which starts as "".
		/// </summary>
		private string _Name;
		private string _TextureName;
		private int _Channel;
		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		[ProtoMember(2, IsRequired = true, Name = @"Name", DataFormat = DataFormat.Default)]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		[ProtoMember(3, IsRequired = true, Name = @"TextureName", DataFormat = DataFormat.Default)]
		public string TextureName
		{
			get { return _TextureName; }
			set { _TextureName = value; }
		}

		[ProtoMember(4, IsRequired = true, Name = @"Channel", DataFormat = DataFormat.TwosComplement)]
		public int Channel
		{
			get { return _Channel; }
			set { _Channel = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}

	}

	[Serializable, ProtoContract(Name = @"AndroidTextureDatatable")]
	public class AndroidTextureDatatable : IExtensible
	{
		private string _tname = "";

		/// <summary>
		/// This list is get-only and readonly, so deserialization adds each record to it. Repeated
		/// field 2 writes one length-prefixed entry per record, in list order.
		/// </summary>
		private readonly List<AndroidTextureData> _tlist = new List<AndroidTextureData>();
		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = false, Name = @"tname", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string tname
		{
			get { return _tname; }
			set { _tname = value; }
		}

		[ProtoMember(2, Name = @"tlist", DataFormat = DataFormat.Default)]
		public List<AndroidTextureData> tlist
		{
			get { return _tlist; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
