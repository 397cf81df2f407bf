/*
 * Holds a table of asset-bundle load-path rows parsed from CSV text and answers lookups over it.
 * SetMapCsv clears dataList and builds one AssetBundleLoadPathNode per usable row, and each node
 * splits its own comma-separated fields. The Get methods scan dataList linearly in row order and
 * skip null entries, so the first matching row wins. Lookups by id or path return null when
 * nothing matches, GetTpyeByPath returns -1, and GetPathListBySubSys returns a list, possibly
 * empty, with no repeated paths.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetBundleLoadPathMap : ScriptableObject, LocalDataMapBase
{
    public List<AssetBundleLoadPathNode>		dataList = new List<AssetBundleLoadPathNode>();

    public int GetCount()
    {
        // GetCount is the only member here that guards against a null dataList.
        if (dataList == null)
            return 0;
        return dataList.Count;
    }

    /// <summary>
    /// Every non-blank row after the two headers is parsed. Blank rows are skipped.
    /// </summary>
    public void SetMapCsv(string[] rows)
    {
        // Clearing first makes each call replace the previous table rather than append to it.
        dataList.Clear();
        //一开始有两行是不需要的
        for (var i = 2; i < rows.Length; i++)
        {
            if (string.IsNullOrEmpty(rows[i]) || rows[i].Trim().Length == 0)
                continue;
            AssetBundleLoadPathNode node = new AssetBundleLoadPathNode();
            // If a row has fewer than eight comma-separated fields, initWithStr indexes past its
            // split array and throws. The rows parsed before it stay in dataList.
            node.initWithStr(rows[i]);
            dataList.Add(node);
        }
    }

    public AssetBundleLoadPathNode GetDataById(int _id)
    {
        for (var i = 0; i < dataList.Count; ++i)
        {
            AssetBundleLoadPathNode node = dataList[i];
            if (node == null)
                continue;
            // Ids are not assumed unique, so only the first row with a matching id is returned.
            if(node.id == _id)
            {
                return node;
            }
        }
        return null;
    }

    public AssetBundleLoadPathNode GetDataByPath(string _path)
    {
        for (var i = 0; i < dataList.Count; ++i)
        {
            AssetBundleLoadPathNode node = dataList[i];
            if (node == null)
                continue;
            // This is ordinal, case-sensitive string equality, so the path must match exactly.
            if (node.m_AbPath == _path)
            {
                return node;
            }
        }
        return null;
    }

    public List<string> GetPathListBySubSys(int SubSys)
    {
        List<string> ret = new List<string>();
        for (var i = 0; i < dataList.Count; ++i)
        {
            AssetBundleLoadPathNode node = dataList[i];
            if (node == null)
                continue;
            // The Contains check means that rows sharing a path within one sub-system add that
            // path only once, at the position of its first row.
            if (node.m_eSubSys == SubSys && !ret.Contains(node.m_AbPath))
                ret.Add(node.m_AbPath);
        }
        return ret;
    }

    public int GetTpyeByPath(string _path)
    {
        for (var i = 0; i < dataList.Count; ++i)
        {
            AssetBundleLoadPathNode node = dataList[i];
            if (node == null)
                continue;
            if (node.m_AbPath == _path)
            {
                // Only the first row with a matching path decides the result. A row whose own type
                // is -1 cannot be told apart from a missing path.
                return node.m_type;
            }
        }
        return -1;
    }
}

/// <summary>
/// One CSV row. Column 0 is id, 1 is m_Des, 2 is m_AbPath, 3 is a '#'-separated list of ints for
/// m_otherList, 4 is m_level, 5 is m_eSubSys, 6 is m_type and 7 is m_waitSec.
/// </summary>
[System.Serializable]
public class AssetBundleLoadPathNode : LocalDataBase
{
    public string m_Des;
    public string m_AbPath;
    public int m_level;
    /// <summary>
    /// Parsing only appends to this list, so calling initWithStr twice on one node accumulates
    /// entries.
    /// </summary>
    public List<int> m_otherList = new List<int>();
    public int m_eSubSys;
    public int m_type;
	//需要等待资源加载完成才显示loading的秒数
	public int m_waitSec;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] splitedItems = strData.Split(splitChar);
        id = getInt(splitedItems[0]);
        m_Des = splitedItems[1];
        m_AbPath = splitedItems[2];
        m_level = getInt(splitedItems[4]);
        m_eSubSys = getInt(splitedItems[5]);
        m_type = getInt(splitedItems[6]);

		m_waitSec = -1;
		// Column 7 is read with int.TryParse after blanks are removed, so a bad value does not
		// throw; int.TryParse writes 0 to the field when it fails.
		int.TryParse(TGCommonFunc.RemoveBlankChar(splitedItems[7]),out m_waitSec);
        string otherPaths = splitedItems[3];
        // An empty column 3 returns here with m_otherList left empty. Every other field is already
        // set by this point.
        if (string.IsNullOrEmpty(otherPaths))
            return;
        string[] pathArray = otherPaths.Split('#');
        for (var i = 0; i < pathArray.Length; ++i)
        {
            int nPath = getInt(pathArray[i]);
            // Values that getInt returns as negative are dropped. Example: "3#-1#7" adds 3 and 7.
            if (nPath < 0)
                continue;
            m_otherList.Add(nPath);
        }
    }
}
