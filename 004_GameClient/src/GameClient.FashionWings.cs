using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// The fashion and wings tables that the player screen, its fashion pages and the dye shop read
/// from the native core (see ClientImport), and the records they come back as. Each lookup gives
/// null (or nothing) where the core has no row.
/// </summary>
public abstract partial class GameClient
{
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SAppearaceEffects
	{
		public int specific_type_;
		public string desc_;
		public int effect_quality;
		public byte specific_category_;
		public byte specific_category_1_;
		public int specific_value_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SAppearaceFuseFix
	{
		public int item_id_;
		public int appearace_type_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SAppearaceFuseOdds
	{
		public int appearace_type_;
		public int appearace_id_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SAppearaceFuseStone
	{
		public int fused_id_;
		public int id_;
		public int num_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SAppearanceEffectData
	{
		public int effect_id_;
		public string card_ids_;
		public int add_param_x_;
		public string attri_param_s_;
		public int add_value_type_;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SAppearanceItems
	{
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SAppearanceShop
	{
		public int Item_id_;
		public int guid_;
		public int cost_money_type_;
		public int cost_money_num_;
		public int cost_ticket_type_;
		public int cost_ticket_num_;
	}

	/// <summary>
	/// The most a property of a fashion or wings of one quality can reach.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SAppearanceAttriValue
	{
		public float max_;
	}

	static T readRecord<T>(IntPtr ptr) where T : class
	{
		return ptr == IntPtr.Zero ? null : (T)Marshal.PtrToStructure(ptr, typeof(T));
	}

	public int getCountOfFashionShop()
	{
		return ClientImport.getSCountOfFashionShop();
	}

	public SAppearanceShop getOneOfFashionShop(int index)
	{
		return readRecord<SAppearanceShop>(ClientImport.getSOneOfFashionShop(index));
	}

	public int getCountOfFashionData()
	{
		return ClientImport.getSCountOfFashionData();
	}

	public SFashionData getOneOfFashionData(int index)
	{
		return readRecord<SFashionData>(ClientImport.getSOneOfFashionData(index));
	}

	public int getCountOfWingsShop()
	{
		return ClientImport.getSCountOfWingsShop();
	}

	public SAppearanceShop getOneOfWingsShop(int index)
	{
		return readRecord<SAppearanceShop>(ClientImport.getSOneOfWingsShop(index));
	}

	public int getCountOfWingsData()
	{
		return ClientImport.getSCountOfWingsData();
	}

	public SWingsData getOneOfWingsData(int index)
	{
		return readRecord<SWingsData>(ClientImport.getSOneOfWingsData(index));
	}

	public int getCountOfAppearaceFuseFix()
	{
		return ClientImport.getSCountOfAppearaceFuseFix();
	}

	public SAppearaceFuseFix getOneOfAppearaceFuseFix(int index)
	{
		return readRecord<SAppearaceFuseFix>(ClientImport.getSOneOfAppearaceFuseFix(index));
	}

	public int getCountOfAppearaceFuseOdds()
	{
		return ClientImport.getSCountOfAppearaceFuseOdds();
	}

	public SAppearaceFuseOdds getOneOfAppearaceFuseOdds(int index)
	{
		return readRecord<SAppearaceFuseOdds>(ClientImport.getSOneOfAppearaceFuseOdds(index));
	}

	/// <summary>
	/// Every row of the fuse-stone table (at most 5).
	/// </summary>
	public void getAppearaceFuseStoneAll(out SAppearaceFuseStone[] stones)
	{
		IntPtr[] items = new IntPtr[5];
		ClientImport.getSAppearaceFuseStoneAll(items);
		stones = readRecords<SAppearaceFuseStone>(items).ToArray();
	}

	/// <summary>
	/// A fashion's or wings' effects and base properties by its item guid; false when the core has
	/// no such appearance.
	/// </summary>
	public bool getAppearanceItems(int guid, out List<SAppearanceEffectData> effect_data, out SAppearanceItems items,
		out int[] prop_types, out double[] prop_values, out int prop_num)
	{
		int num = 0;
		IntPtr[] effects = new IntPtr[4];
		prop_num = 0;
		prop_types = new int[20];
		prop_values = new double[20];
		items = readRecord<SAppearanceItems>(ClientImport.getSAppearanceItems(guid, ref num, effects, ref prop_num, prop_types, prop_values));
		effect_data = readRecords<SAppearanceEffectData>(effects);
		return items != null;
	}

	/// <summary>
	/// One effect of the appearance table: the qualities it comes with (quality_num of quality) and
	/// its two x and i parameters.
	/// </summary>
	public SAppearaceEffects getAppearaceEffects(int guid, out int quality_num, out int[] quality, out int[] param_x, out int[] param_i)
	{
		quality_num = 0;
		quality = new int[10];
		param_x = new int[2];
		param_i = new int[2];
		return readRecord<SAppearaceEffects>(ClientImport.getSAppearaceEffects(guid, ref quality_num, quality, param_x, param_i));
	}

	public SSkillData getSkillDataByRawId(int skill_raw_id, ETalentLevelMolde level)
	{
		return readRecord<SSkillData>(ClientImport.getSSkillDataByRawId(skill_raw_id, (byte)level));
	}

	public SAppearanceAttriValue getAppearanceAttriValue(EAppearaceType type, int quality, int attri_type)
	{
		return readRecord<SAppearanceAttriValue>(ClientImport.getSAppearanceAttriValue((int)type, quality, attri_type));
	}

	/// <summary>
	/// How many display effects an appearance of that type (1 fashion) and quality carries.
	/// </summary>
	public int getDisplayEffectsNum(int app_type, int quality)
	{
		return ClientImport.getDisplayEffectsNum(app_type, quality);
	}

	/// <summary>
	/// How many colour plans a fashion has for one part (EColorStyleType) and profession.
	/// </summary>
	public int getColorStyleDataNumOnProf(int fashion_id, int style_type, int prof)
	{
		return ClientImport.getColorStyleDataNumOnProf(fashion_id, style_type, prof);
	}
}
