/*
 * Declares the protobuf-net wrapper for a table of BuildData records: an optional tname string as
 * field 1 and the records as repeated field 2, each written as a length-prefixed nested message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace BuildData
{
	[Serializable, ProtoContract(Name = @"BuildDatatable")]
	public class BuildDatatable : IExtensible
	{
		private string _tname = "";

		/// <summary>
		/// The list has no setter, so readers fill it by adding and callers clear it or add to it
		/// in place.
		/// </summary>
		private readonly List<BuildData> _tlist = new List<BuildData>();
		private IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"tname",
			 DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string tname
		{
			get { return _tname; }
			set { _tname = value; }
		}

		[ProtoMember(2, Name = @"tlist", DataFormat = DataFormat.Default)]
		public List<BuildData> tlist
		{
			get { return _tlist; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
