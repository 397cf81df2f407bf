// Stand-in for iTween, a third-party tweening script for Unity that no registry serves: the calls
// TravelInChinaSys makes. MoveTo moves the object to the position that the "x", "y", "z" keys give,
// in a straight line over "time" seconds (0 at once) as the frame loop runs; Stop ends every move.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    static readonly List<iTween> running = new List<iTween>();

    Vector3 from;
    Vector3 to;
    float duration;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 position = target.transform.position;
        Vector3 to = new Vector3(Get(args, "x", position.x), Get(args, "y", position.y), Get(args, "z", position.z));
        float duration = Get(args, "time", 1f);
        if (duration <= 0)
        {
            target.transform.position = to;
            return;
        }
        iTween tween = target.AddComponent<iTween>();
        tween.from = position;
        tween.to = to;
        tween.duration = duration;
        running.Add(tween);
    }

    public static void Stop()
    {
        foreach (iTween tween in running.ToArray())
            tween.Finish();
    }

    static float Get(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : otherwise;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        transform.position = Vector3.Lerp(from, to, Mathf.Clamp01(elapsed / duration));
        if (elapsed >= duration)
            Finish();
    }

    void Finish()
    {
        running.Remove(this);
        Destroy(this);
    }
}
