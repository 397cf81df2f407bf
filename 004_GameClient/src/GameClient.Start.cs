using System;
using System.Runtime.InteropServices;

/// <summary>
/// Getters that the login and lobby screens call on the client, over the native core's calls of
/// the same names (see ClientImport).
/// </summary>
public abstract partial class GameClient
{
	/// <summary>
	/// Seconds until the shop of that type refreshes.
	/// </summary>
	public int getShopTimeCd(byte shop_type)
	{
		return ClientImport.getShopTimeCd(local_client_id_, shop_type);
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
