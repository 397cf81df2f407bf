/// <summary>
/// Text helpers for reading device names (Performance reads GPU models such as "powervr sgx 544mp").
/// </summary>
public static class Util
{
    /// <summary>
    /// The first number in str at or after pos; pos moves past it. Characters before the number are
    /// skipped; no number gives 0 with pos at the end.
    /// </summary>
    public static int transferString2IntFrom(string str, ref int pos)
    {
        while (pos < str.Length && !char.IsDigit(str[pos]))
        {
            pos++;
        }
        int value = 0;
        while (pos < str.Length && char.IsDigit(str[pos]))
        {
            value = value * 10 + (str[pos] - '0');
            pos++;
        }
        return value;
    }
}
