/*
 * Holds four ping and pong timing values with built-in defaults, which the first data row of the
 * CSV replaces.
 */
using UnityEngine;

public class PingPongTimeDataMap : ScriptableObject, LocalDataMapBase
{
    public int LoginPing =20;
    public int LoginPong = 120;
    public int RunPing =5;
    public int RunPong =20;
    public void SetMapCsv(string[] rows)
    {        
        // Only rows[1] is read, split on a literal comma. A file with one row or none keeps the
        // defaults.
        if (rows.Length > 1)
        {
            string[] data = (rows[1]).Split(',');
            LoginPing = int.Parse(TGCommonFunc.RemoveBlankChar(data[0]));
            LoginPong = int.Parse(TGCommonFunc.RemoveBlankChar(data[1]));
            RunPing = int.Parse(TGCommonFunc.RemoveBlankChar(data[2]));
            RunPong = int.Parse(TGCommonFunc.RemoveBlankChar(data[3]));
        }            
    }
}
