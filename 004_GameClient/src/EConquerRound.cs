/// <summary>
/// Byte-sized conquest round ids; values 2 to 10 have no name.
/// </summary>
public enum EConquerRound : byte
{
    EConquerRound_Invalid,
    EConquerElimRound_1,
    EConquerPeakRound_4 = 11,
    EConquerPeakRound_2,
    EConquerPeakRound_Final,
    ROUND_4 = EConquerPeakRound_4,
    ROUND_2 = EConquerPeakRound_2,
}
