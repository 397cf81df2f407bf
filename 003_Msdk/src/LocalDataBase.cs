public abstract class LocalDataBase
{
    public int id;

    public abstract void initWithStr(string strData, char splitChar = ',');

    /// <summary>
    /// Null or empty reads as 0. Other non-numeric text throws FormatException.
    /// </summary>
    protected int getInt(string str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            return int.Parse(str);
        }
        return 0;
    }

    /// <summary>
    /// Parsed with the invariant culture, so the decimal separator is always a period.
    /// </summary>
    protected float getFloat(string str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            return float.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
        }
        return 0f;
    }

    protected bool getBool(string str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            return bool.Parse(str);
        }
        return false;
    }
}
