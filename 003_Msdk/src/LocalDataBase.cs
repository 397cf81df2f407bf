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
    /// float.Parse follows the current culture's decimal separator.
    /// </summary>
    protected float getFloat(string str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            return float.Parse(str);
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
