using System;
using System.Runtime.InteropServices;

/// <summary>
/// Getters that the login and lobby screens call on the client, over the native core's calls of
/// the same names (see ClientImport).
/// </summary>
public abstract partial class GameClient
{
	/// <summary>
	/// The version the native core was built as; LoginSys shows it beside the build id.
	/// </summary>
	public static string getClientVersion()
	{
		return Marshal.PtrToStringAnsi(ClientImport.getVersionBuildStr());
	}

	/// <summary>
	/// Seconds until the shop of that type refreshes.
	/// </summary>
	public int getShopTimeCd(byte shop_type)
	{
		return ClientImport.getShopTimeCd(local_client_id_, shop_type);
	}

	/// <summary>
	/// The player met in PvP, or null when the core holds none.
	/// </summary>
	public Locate_PlayerInfo_Pack getPvpTargetData()
	{
		IntPtr data_ptr = ClientImport.getPvpTargetData(local_client_id_);
		if (data_ptr == IntPtr.Zero)
		{
			return null;
		}
		return (Locate_PlayerInfo_Pack)Marshal.PtrToStructure(data_ptr, typeof(Locate_PlayerInfo_Pack));
	}

	/// <summary>
	/// The colour plan of one part (EColorStyleType) of a fashion, or null when the core has none.
	/// </summary>
	public SColorStyleData getColorStyleData(int fashion_id, int style_type, int plan_id)
	{
		IntPtr data_ptr = ClientImport.getSColorStyleData(fashion_id, style_type, plan_id);
		if (data_ptr == IntPtr.Zero)
		{
			return null;
		}
		return (SColorStyleData)Marshal.PtrToStructure(data_ptr, typeof(SColorStyleData));
	}

	/// <summary>
	/// 0 when the text holds no blocked word, else 1; the text comes back filtered.
	/// </summary>
	public int stringFilter(ref string content)
	{
		return FilterWords(ref content) ? 0 : 1;
	}

	/// <summary>
	/// A card's growth of command, strength and intellect at that star.
	/// </summary>
	public int getCardPropsStarGrowth(int card_sid, int star, ref float command, ref float strengh, ref float intellect)
	{
		return ClientImport.getCardPropsStarGrowth(local_client_id_, card_sid, star, ref command, ref strengh, ref intellect);
	}

	/// <summary>
	/// A colour plan: its name, what it costs, and its colour for each profession.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public class SColorStyleData
	{
		public string name_;
		public int cost_item_id_;
		public int cost_item_cout_;
		public int money_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)EPlayerProfession.EPlayerProfession_Max)]
		public int[] fashion_colors_;

		public int getFashionColor(int prof)
		{
			return fashion_colors_[prof];
		}
	}
}
