/*
 * Holds conquest settings in a sequential layout packed to 4 bytes, so the marshaler can copy it
 * between native memory and this class. open_days_ is seven inline ints at offsets 12 to 39, which
 * puts join_begin_time_ at 40.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class SConquerConf
{
	public int	max_conqueror_;

	public int max_elimination_round_;

	public int max_card_;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
	public int[] open_days_;

	public long join_begin_time_; 

	public long join_expire_time_; 

	public long conquer_begin_time_;

	public long conquer_end_time_;

	public int elim_prepare_time_;

	public int elim_embattle_time_;

	public int elim_battle_time_;              

	public int max_elim_defeat_count_; 

	public int normal_jackpot_Money_;

	public int senior_jackpot_Money_;

	public int vip_join_level_;

	public int max_vip_conquerors;
}
