/*
 * Parses one family building welfare row: the base id, a level and four description strings from
 * columns 0 to 5.
 */
using UnityEngine;

[System.Serializable]
public class FamilyBulidWelfareItem : LocalDataBase
{  
	public int level;
	public string des1;
	public string des2;
	public string des3;
	public string des4;
	
	public FamilyBulidWelfareItem()
	{
	}
	
	public override void initWithStr(string strData, char splitChar = ',')
	{
		string[] atoms = strData.Split(splitChar);
		this.id = getInt(atoms[0]);
		this.level = getInt(atoms[1]);
		this.des1 = atoms[2];
		this.des2 = atoms[3];
		this.des3 = atoms[4];
		this.des4 = atoms[5];
	}
}
