// Stand-in for the LZMA SDK's coder property ids: the ones SevenZipHelper hands the encoder.
namespace SevenZip
{
    public enum CoderPropID
    {
        DictionarySize = 1,
        PosStateBits,
        LitContextBits,
        LitPosBits,
        NumFastBytes,
        MatchFinder,
        Algorithm,
        EndMarker,
    }
}
