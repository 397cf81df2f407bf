/*
 * Field-only record of one buff: five public ints, no logic.
 */
using UnityEngine;

public class FarmBuffData 
{
    public int BuffId;
    public int BeginTime;
    public int EndTime;
    public int Times;
    public int Effect;
}
