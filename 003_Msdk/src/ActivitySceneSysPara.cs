/*
 * Parameters for switching to the activity-scene subsystem: the forward flag plus zero, or the
 * given ActivitySceneType cast to int, go to ChangeSysPara.
 */
using static GameClient;
using Protocol;
using UnityEngine;




public class ActivitySceneSysPara : ChangeSysPara
{  
    public  ActivitySceneSysPara(bool forward)
        : base(forward, ESubSys.ESubSys_ActivityScene, 0)
    {                        
    }

     public  ActivitySceneSysPara(bool forward, ActivitySceneType type)
        : base(forward, ESubSys.ESubSys_ActivityScene, (int)type)
     {
     }
}
