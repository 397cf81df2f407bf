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
}
