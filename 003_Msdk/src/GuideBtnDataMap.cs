/*
 * Loads guide-button settings from CSV rows into a dictionary keyed by GuideBtnId.
 * GuideBtnInfoData parses one row. The dictionary is marked NonSerialized, so Unity serialization
 * reaches it only through the two callbacks, which copy it into and out of the
 * SerializableDictionary base.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

[System.Serializable]
public class GuideBtnInfoData : LocalDataBase
{
	public string GuideBtnId;
	public string GuideObjPath;
	public string FindChildName;
	public string ForbidenParentComponent;
	public GuideToolsShowType ShowType;
	public GuideBtnTipShow TipsShowType;
	public string TipsShowContent;
	public float DelayTime;
	/// <summary>
	/// Column order: id, object path, child name, forbidden parent component, show type, delay, tip
	/// type, tip content. The delay comes before the tip type. A row with fewer than 8 columns
	/// throws IndexOutOfRangeException, and bad numbers throw FormatException. The invariant
	/// culture reads "0.5" the same way on every device locale.
	/// </summary>
	public override void initWithStr (string strData, char splitChar = ',')
	{
		string[] cols = strData.Split(splitChar);
		GuideBtnId = TGCommonFunc.RemoveBlankChar(cols[0]);
		GuideObjPath = TGCommonFunc.RemoveBlankChar(cols[1]);
		FindChildName = TGCommonFunc.RemoveBlankChar(cols[2]);
		ForbidenParentComponent = TGCommonFunc.RemoveBlankChar(cols[3]);
		ShowType = (GuideToolsShowType)int.Parse(TGCommonFunc.RemoveBlankChar(cols[4]));
		DelayTime = float.Parse(TGCommonFunc.RemoveBlankChar(cols[5]), CultureInfo.InvariantCulture);
		TipsShowType = (GuideBtnTipShow)int.Parse(TGCommonFunc.RemoveBlankChar(cols[6]));
		TipsShowContent = TGCommonFunc.RemoveBlankChar(cols[7]);
	}
}

/// <summary>
/// 这个是Guide的TasksCsv对应的类,主要是从C#中取GuideBtnInfos 数据.
/// </summary>
public class GuideBtnDataMap : SerializableDictionary<string,GuideBtnInfoData>, LocalDataMapBase, ISerializationCallbackReceiver
{
	[System.NonSerialized]
	public Dictionary<string, GuideBtnInfoData> m_guideBtnInfos;
	
	public GuideBtnDataMap()
	{
		m_guideBtnInfos = new Dictionary<string, GuideBtnInfoData>();
	}
	
	/// <summary>
	/// Row 0 is skipped as a header. For a duplicate id the first row is kept, and the later one is
	/// logged with its row index.
	/// </summary>
	public void SetMapCsv(string[] rows)
	{
		if(rows.Length > 0)
		{
			for(int i = 1; i < rows.Length; i++)
			{
				GuideBtnInfoData gLocTask = new GuideBtnInfoData();
				gLocTask.initWithStr(rows[i]);
				if(!m_guideBtnInfos.ContainsKey(gLocTask.GuideBtnId))
				{
					m_guideBtnInfos.Add(gLocTask.GuideBtnId, gLocTask);
				}
				else
				{
					EldaRaCore.LogError("GuideBtn存在相同行  "+ i + "   -" + gLocTask.GuideBtnId);
				}
			}
		}
	}
	
	
	public void OnBeforeSerialize ()
	{
		SerializeDictionary(m_guideBtnInfos);
	}
	
	public void OnAfterDeserialize ()
	{
		DeserializeDictionary(ref m_guideBtnInfos);
	}
}
