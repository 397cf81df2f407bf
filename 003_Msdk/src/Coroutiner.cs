/*
 * Runs IEnumerator routines by hand, stepping each registered routine once per LateUpdate call and
 * running an optional callback when it ends. Routines are kept in a dictionary by ID and in a list
 * that fixes the stepping order. A step waits while the current yield value is an unfinished
 * AsyncOperation or WWW, or a WaitForSeconds with time left; otherwise it advances the enumerator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Coroutiner :Singleton<Coroutiner>
{
    /// <summary>
    /// Counts its own Seconds field down by Time.deltaTime on each step, so the wait is measured in
    /// frame time. UnityEngine.WaitForSeconds is not this type, so WorkOver does not wait on it.
    /// </summary>
    public class WaitForSeconds
    {
        public float Seconds;

       
       
        public WaitForSeconds( float seconds )
        {
            Seconds = seconds;

        }
    }


    Dictionary<int,KeyValuePair<IEnumerator,System.Action> >  mIEnumeratorDic = new Dictionary<int,KeyValuePair<IEnumerator,System.Action>>();

    List<int>  mRoutineList = new List<int>();
    private int mCorID = 1;
    /// <summary>
    /// Returns the ID used by DeleteCoroutine and HasCoroutine; the routine is first stepped on the
    /// next LateUpdate.
    /// </summary>
    public int StartCoroutine(IEnumerator _routine,System.Action cb = null)
    {
        int corouID = GenerateCoroutinerID();
        mIEnumeratorDic.Add(corouID, new KeyValuePair<IEnumerator, System.Action>(_routine, cb));
        mRoutineList.Add(corouID);
        return corouID;
    }

    /// <summary>
    /// IDs start at 2 because the counter is pre-incremented from 1; when it reaches int.MaxValue
    /// it resets, and the next ID is 2 again.
    /// </summary>
    private int GenerateCoroutinerID()
    {
        if (mCorID == int.MaxValue)
	    {
		    mCorID = 1;
	    }

        return ++mCorID;
    }

    /// <summary>
    /// Returns true when the routine has no more steps. Example: WaitForSeconds(0.5) with 0.2 s
    /// frames leaves 0.3, then 0.1, then -0.1, so the enumerator advances on the third step.
    /// </summary>
    bool WorkOver( IEnumerator enumrator)
    {
        object currentWorkObj = enumrator.Current;
        UnityEngine.AsyncOperation Ope = currentWorkObj as UnityEngine.AsyncOperation;
        if (Ope != null)
        {
            if (Ope.isDone == false)
            {
                return false;
            }
        }
        else
        {
            WWW www = currentWorkObj as WWW;
            if (www != null)
            {
                if (www.isDone == false)
                {
                    return false;
                }
            }
            else
            {
                WaitForSeconds waitForSeconds = currentWorkObj as WaitForSeconds;
                if (waitForSeconds != null)
                {
                    waitForSeconds.Seconds -= Time.deltaTime;
                    if (waitForSeconds.Seconds > 0)
                    {
                        return false;
                    }
                }
            }
        }


        if (enumrator.MoveNext())
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    
    /// <summary>
    /// Removes the ID from both collections so they stay in step; unknown IDs return false.
    /// </summary>
    public bool DeleteCoroutine( int _coroutineid)
    {
        if( mIEnumeratorDic.ContainsKey(_coroutineid))
        {
            mRoutineList.Remove(_coroutineid);
            mIEnumeratorDic.Remove(_coroutineid);
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool HasCoroutine( int _coroutineid)
    {
        return mIEnumeratorDic.ContainsKey(_coroutineid);
    }

    public void LateUpdate()
    {
        for (int i = 0; i < mRoutineList.Count; i++)
        {
            KeyValuePair<IEnumerator,System.Action>    kv;
            int corouID = mRoutineList[i];
            if(mIEnumeratorDic.TryGetValue(corouID, out kv))
            {
                if (WorkOver(kv.Key))
                {
                    if (kv.Value != null)
                    {
                        kv.Value();
                    }

                    mIEnumeratorDic.Remove(corouID);
                    // The index is recomputed because the callback may have changed the list;
                    // stepping back one compensates for the removal so the next entry is not skipped.
                    int idx = mRoutineList.IndexOf(corouID);
                    if (idx >= 0)
                    {
                        mRoutineList.RemoveAt(idx);
                        i = idx - 1;
                    }
                    else
                    {
                        i--;
                    }
                }
            }
            else
            {
                // IDs that are in the list but no longer in the dictionary are dropped, and i
                // steps back so the next entry is not skipped.
                mRoutineList.RemoveAt(i--);
            }

        }
    }
}
