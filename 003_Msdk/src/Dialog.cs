/*
 * Holds dialog data: DialogContent is one spoken line with its actor, name, animation, face and
 * alpha, and Dialog groups the lines and distinct actors under one dialog id. Dialog objects are
 * built by DialogMap from CSV rows.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DialogContent
{
    public string m_actor;
    public string m_name;
    public string m_animation;
    public string m_dialog;
    public FaceMap.FaceType m_face;
    public bool m_team;
    public float m_alpha;

    public DialogContent(string actor, string name, string animation, string dialog, FaceMap.FaceType face, bool myTeam, float alpha)
    {
        m_actor = actor;
        m_name = name;
        m_animation = animation;
        m_dialog = dialog;
        m_face = face;
        m_team = myTeam;
        m_alpha = alpha;
    }

    /// <summary>
    /// Copies every field one by one; the strings are shared with the source, which is harmless
    /// because strings cannot change.
    /// </summary>
    public DialogContent(DialogContent other)
    {
        m_actor = other.m_actor;
        m_name = other.m_name;
        m_animation = other.m_animation;
        m_dialog = other.m_dialog;
        m_face = other.m_face;
        m_team = other.m_team;
        m_alpha = other.m_alpha;
    }
}

[System.Serializable]
public class Dialog : LocalDataBase
{
    public string m_dialogID;
    public List<string> m_actors = new List<string>();
    public List<DialogContent> m_dialogs = new List<DialogContent>();

    public Dialog(string dialogID, List<string> actors, List<DialogContent> dialogs)
    {
        m_dialogID = dialogID;
        // A null argument is logged and the field keeps its initialized empty list, so m_actors
        // and m_dialogs are never null.
        if (actors != null)
        {
            m_actors = actors;
        }
        else
        {
            EldaRaCore.LogError("Debug : 传入null的参数 actors");
        }
        if (dialogs != null)
        {
            m_dialogs = dialogs;
        }
        else
        {
            EldaRaCore.LogError("Debug : 传入null的参数 dialogs");
        }
    }

    /// <summary>
    /// Empty on purpose; dialogs are built in DialogMap.SetMapCsv instead.
    /// </summary>
    public override void initWithStr(string strData, char splitChar = ',')
    {
    }
}
