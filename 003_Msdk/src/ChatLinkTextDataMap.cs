/*
 * Keeps chat link texts loaded from CSV rows in a serialized list and returns the text of the
 * first row whose type matches, or string.Empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatLinkTextDataMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<ChatLinkTextData> datalist;

    public ChatLinkTextDataMap()
    {
        datalist = new List<ChatLinkTextData>();
    }

    public string GetTextByLinkType(ELinkType type)
    {
        string text = string.Empty;
        for (int i = 0; i < datalist.Count; ++i)
        {
            if (type == datalist[i].linkType)
            {
                text = datalist[i].text;
                break;
            }
        }
        return text;
    }


    #region LocalDataMapBase 接口函数
    /// <summary>
    /// Starts at row 1, so the first row never becomes data; new rows are appended to whatever the
    /// list already holds.
    /// </summary>
    public void SetMapCsv(string[] rows)
    {
        for (int i = 1; i < rows.Length; i++)
        {
            ChatLinkTextData data = new ChatLinkTextData();
            data.initWithStr(rows[i]);
            datalist.Add(data);
        }
    }
    #endregion
}
