/*
 * Builds dialogs from CSV rows by grouping rows that share a dialog id. The lines keep their row
 * order, and each dialog keeps its distinct actors in the order they first appear. The result
 * lives in a non-serialized dictionary, which the Unity serialization callbacks pass to and
 * rebuild from the base class's SerializeDictionary and DeserializeDictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class DialogMap : SerializableDictionary<string, Dialog>, LocalDataMapBase, ISerializationCallbackReceiver
{
    [System.NonSerialized]
    public Dictionary<string, Dialog> m_dialogs;
    public DialogMap()
    {
        m_dialogs = new Dictionary<string, Dialog>();
    }

    /// <summary>
    /// 获取对白内容
    /// </summary>
    /// <param name="dialogID"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public DialogContent GetDialogContent(string dialogID, int index)
    {
        // Returns null for an unknown id or an index past the end; index must not be negative.
        if (m_dialogs.ContainsKey(dialogID))
        {
            if (m_dialogs[dialogID].m_dialogs.Count > index)
            {
                return m_dialogs[dialogID].m_dialogs[index];
            }
        }
        return null;
    }

    #region LocalDataMapBase 接口函数
    public void SetMapCsv(string[] rows)
    {
        // Clearing first makes a second load replace the dialogs instead of adding duplicate keys.
        m_dialogs.Clear();
        char splitChar = ',';
        //key = dialogID,
        Dictionary<string, List<DialogContent>> dialogTemp = new Dictionary<string,List<DialogContent>>();
        Dictionary<string, List<string>> actorsTemp = new Dictionary<string, List<string>>();

        for (int i = 1; i < rows.Length; i++)
        {
            string[] atoms = rows[i].Split(splitChar);

            string dialogID = atoms[0];
            string actor = atoms[1];
            string name = atoms[2];
            string animation = atoms[3];
            int face = int.Parse(atoms[4]);
            // A "0" in column 5 means m_team is true; any other value means false.
            bool team = atoms[5] == "0" ? true : false;
            // "[Enter]" markers in the text become line breaks.
            string dialog = atoms[6].Replace("[Enter]", "\n");
            float alpha = float.Parse(atoms[7], CultureInfo.InvariantCulture);

            DialogContent content = new DialogContent(actor, name, animation, dialog, (FaceMap.FaceType)face, team, alpha);
            if (dialogTemp.ContainsKey(dialogID))
            {
                dialogTemp[dialogID].Add(content);
            }
            else
            {
                List<DialogContent> list = new List<DialogContent>();
                list.Add(content);
                dialogTemp.Add(dialogID, list);
            }

            if (actorsTemp.ContainsKey(dialogID))
            {
                if (!actorsTemp[dialogID].Contains(actor))
                {
                    actorsTemp[dialogID].Add(actor);
                }
            }
            else
            {
                List<string> list = new List<string>();
                list.Add(actor);
                actorsTemp.Add(dialogID, list);
            }
        }

        // Every row adds its dialogID to both dictionaries, so this check holds for each entry.
        foreach (var item in dialogTemp)
        {
            if (actorsTemp.ContainsKey(item.Key))
            {
                Dialog dialog = new Dialog(item.Key, actorsTemp[item.Key], item.Value);
                m_dialogs.Add(item.Key, dialog);
            }
        }
    }
    #endregion


    public void OnBeforeSerialize()
    {
        SerializeDictionary(m_dialogs);
    }

    public void OnAfterDeserialize()
    {
        DeserializeDictionary(ref m_dialogs);
    }
}
