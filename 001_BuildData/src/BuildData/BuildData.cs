/*
 * Defines the protobuf-net message for one record of 33 numbered fields: integer identifiers,
 * requirements and costs, asset and effect names as strings, UI flags as booleans, float offsets
 * and two repeated float lists. The serializer maps each public property to its wire field by its
 * ProtoMember number. It keeps fields it does not recognise in the extension object, so they
 * survive a read followed by a write. Optional fields whose value equals their DefaultValue are
 * left off the wire, so each field initializer has to agree with its DefaultValue attribute.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace BuildData
{
	[Serializable, ProtoContract(Name=@"BuildData")]
	public class BuildData : IExtensible
	{
		/// <summary>
		/// _Name starts as "" to match its DefaultValue(""), so a message that omits field 2 reads
		/// back with Name as "", not null.
		/// </summary>
		private string _Name = "";
		/// <summary>
		/// _ID, _Type and _Kind have no initializer but still hold 0, the same as default(int), so
		/// they behave like the fields below that spell it out.
		/// </summary>
		private int _ID;
		private int _Type;
		private int _Kind;
		private int _Level = default(int);
		private int _NeedPalaceLevel = default(int);
		private int _NeedLord = default(int);
		private int _NeedSectionID = default(int);
		private int _UpTime = default(int);
		private int _UpConsume = default(int);
		private int _LordExp = default(int);
		private string _Des = "";
		private string _HangPointOne = "";
		private int _matType = default(int);
		private string _Icon = "";
		private string _UpIcon = "";
		private string _OpenEffect = "";
		private string _LevelUpEffect = "";
		/// <summary>
		/// Both float lists are readonly and created here because their properties have no setter.
		/// protobuf-net fills them by adding to the existing list, so merging a message into an
		/// instance that already holds items appends to those items rather than replacing them.
		/// </summary>
		private readonly List<float> _EffectPos = new List<float>();
		private string _Particle = "";
		private int _FunctionUINum = default(int);
		private bool _InfoUI = false;
		private bool _UpgradeUI = false;
		private bool _GatherUI = false;
		private bool _CreateUI = false;
		private bool _EnterUI = false;
		private bool _UseItem = false;
		private float _XOffset = default(float);
		private float _YOffset = default(float);
		private string _nameImage = "";
		private float _showDelay = default(float);
		private int _attr = default(int);
		private readonly List<float> _buildPos = new List<float>();
		private IExtension extensionObject;
		/// <summary>
		/// protobuf-net builds each instance through this parameterless constructor before it reads
		/// the fields, so the initializers above decide what absent fields read back as.
		/// </summary>
		public BuildData() {}
		
		/// <summary>
		/// IsRequired makes ID be written even when it is 0. As a varint, 300 takes two bytes (0xAC
		/// 0x02), while any negative value takes ten.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"ID", DataFormat = DataFormat.TwosComplement)]
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		/// <summary>
		/// Field numbers are the wire identity: renaming a property is harmless, but renumbering a
		/// field or reusing a number breaks data written earlier. Fields 1 to 15 get a one-byte
		/// key, and fields 16 and up get a two-byte key.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Type
		{
			get { return _Type; }
			set { _Type = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Kind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Kind
		{
			get { return _Kind; }
			set { _Kind = value; }
		}
 
		/// <summary>
		/// A Level of 0 equals the default and is never written; it reads back as 0 from the
		/// initializer, so only non-zero levels cost bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Level
		{
			get { return _Level; }
			set { _Level = value; }
		}

		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"NeedPalaceLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int NeedPalaceLevel
		{
			get { return _NeedPalaceLevel; }
			set { _NeedPalaceLevel = value; }
		}

		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"NeedLord", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int NeedLord
		{
			get { return _NeedLord; }
			set { _NeedLord = value; }
		}

		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"NeedSectionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int NeedSectionID
		{
			get { return _NeedSectionID; }
			set { _NeedSectionID = value; }
		}

		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"UpTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int UpTime
		{
			get { return _UpTime; }
			set { _UpTime = value; }
		}

		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"UpConsume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int UpConsume
		{
			get { return _UpConsume; }
			set { _UpConsume = value; }
		}

		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"LordExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int LordExp
		{
			get { return _LordExp; }
			set { _LordExp = value; }
		}

		/// <summary>
		/// Strings are written as a length prefix followed by UTF-8 bytes; an empty string matches
		/// the default and is skipped.
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"Des", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Des
		{
			get { return _Des; }
			set { _Des = value; }
		}

		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"HangPointOne", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string HangPointOne
		{
			get { return _HangPointOne; }
			set { _HangPointOne = value; }
		}

		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"matType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int matType
		{
			get { return _matType; }
			set { _matType = value; }
		}
		
		/// <summary>
		/// Icon is the last field with a one-byte key: (15&lt;&lt;3)|2 = 122 fits in seven bits,
		/// while UpIcon's key (16&lt;&lt;3)|2 = 130 needs two bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"Icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Icon
		{
			get { return _Icon; }
			set { _Icon = value; }
		}
		
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"UpIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string UpIcon
		{
			get { return _UpIcon; }
			set { _UpIcon = value; }
		}
		
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"OpenEffect", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string OpenEffect
		{
			get { return _OpenEffect; }
			set { _OpenEffect = value; }
		}

		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"LevelUpEffect", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string LevelUpEffect
		{
			get { return _LevelUpEffect; }
			set { _LevelUpEffect = value; }
		}
		
		/// <summary>
		/// The list is not packed, so each float goes out with its own key. At field 19 the key
		/// (19&lt;&lt;3)|5 = 157 takes two bytes, so three floats cost 3 × (2 + 4) = 18 bytes, and
		/// an empty list writes nothing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(19, Name=@"EffectPos", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public List<float> EffectPos
		{
			get { return _EffectPos; }
		}

		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"Particle", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Particle
		{
			get { return _Particle; }
			set { _Particle = value; }
		}

		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"FunctionUINum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int FunctionUINum
		{
			get { return _FunctionUINum; }
			set { _FunctionUINum = value; }
		}
		
		/// <summary>
		/// Booleans are varints of 0 or 1; false matches the default and is omitted.
		/// </summary>
		[global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"InfoUI", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool InfoUI
		{
			get { return _InfoUI; }
			set { _InfoUI = value; }
		}
		
		[global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"UpgradeUI", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool UpgradeUI
		{
			get { return _UpgradeUI; }
			set { _UpgradeUI = value; }
		}
		
		[global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"GatherUI", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool GatherUI
		{
			get { return _GatherUI; }
			set { _GatherUI = value; }
		}
		
		[global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"CreateUI", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool CreateUI
		{
			get { return _CreateUI; }
			set { _CreateUI = value; }
		}
		
		[global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"EnterUI", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool EnterUI
		{
			get { return _EnterUI; }
			set { _EnterUI = value; }
		}
		
		[global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"UseItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool UseItem
		{
			get { return _UseItem; }
			set { _UseItem = value; }
		}
		
		/// <summary>
		/// FixedSize stores the float as four little-endian bytes; 0.0 equals the default and is
		/// not written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"XOffset", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float XOffset
		{
			get { return _XOffset; }
			set { _XOffset = value; }
		}

		[global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"YOffset", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float YOffset
		{
			get { return _YOffset; }
			set { _YOffset = value; }
		}

		[global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"nameImage", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string nameImage
		{
			get { return _nameImage; }
			set { _nameImage = value; }
		}

		[global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"showDelay", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float showDelay
		{
			get { return _showDelay; }
			set { _showDelay = value; }
		}

		[global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"attr", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int attr
		{
			get { return _attr; }
			set { _attr = value; }
		}

		/// <summary>
		/// Encoded like EffectPos, one float per entry. Its key (33&lt;&lt;3)|5 = 269 also needs
		/// two bytes, so each element costs six bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(33, Name=@"buildPos", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public List<float> buildPos
		{
			get { return _buildPos; }
		}
		
		/// <summary>
		/// protobuf-net calls this to store fields that no member maps to. Passing false for
		/// createIfMissing lets it ask without allocating, so extensionObject stays null until an
		/// unknown field arrives.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
