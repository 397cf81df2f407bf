/// <summary>
/// Text helpers for reading a GPU's name (Performance).
/// </summary>
public static class Util
{
    /// <summary>
    /// The first number at or after startPos, skipping what is not a digit, and startPos moved past
    /// it; 0 when there is none. "powervr sgx 544mp" from after "vr" gives 544.
    /// </summary>
    public static int transferString2IntFrom(string text, ref int startPos)
    {
        while (startPos < text.Length && !char.IsDigit(text[startPos]))
        {
            startPos++;
        }
        int value = 0;
        while (startPos < text.Length && char.IsDigit(text[startPos]))
        {
            value = value * 10 + (text[startPos] - '0');
            startPos++;
        }
        return value;
    }
}
