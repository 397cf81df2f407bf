/*
 * Parses one figure row: its prefab name, hero id, figure type, boss flag, hit and death audio, a
 * position written as "x|y|z", and the animation names and durations used around battle.
 */
using UnityEngine;

[System.Serializable]
public class FingureMapData : LocalDataBase
{
    public string PrefabName;
    public float HeroId;
    public float FingureType;
    public bool IsBoss;

    public string HitAudio;
    public string DeadAudio;
    public Vector3 HeroPosition;

    public string RealPrefabName;

	//战斗时长串
	public string Celebrate;
	public string RunIn;
	public string CelebrateLose;
	public float RunInUseTime;

	//不在可被攻击点时的动作
	public string InField;
	public float InFieldUseTime;
	public string LeaveField;
	public float LeaveFieldUseTime;
	public string SpecialIdle;
	
    public FingureMapData()
    {
    }

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] atoms = strData.Split(splitChar);
        // A row with one field or fewer is only logged. A row that passes must have at least 17
        // fields, columns 0 to 16.
        if (atoms.Length > 1)
        {
            PrefabName = TGCommonFunc.RemoveBlankChar(atoms[0]);
            HeroId = getFloat(atoms[1]);
            FingureType = getFloat(atoms[2]);
            IsBoss = false;
            IsBoss = atoms[3] == "1";

            HitAudio = atoms[4];
            DeadAudio = atoms[5];

			// Column 6 must hold three "|"-separated numbers for x, y and z.
			string[] s = atoms[6].Split('|');
            float x = getFloat(s[0]);
            float y = getFloat(s[1]);
            float z = getFloat(s[2]);
            HeroPosition = new Vector3(x, y, z);

			//特效用
            RealPrefabName = PrefabName;

            RealPrefabName = TGCommonFunc.RemoveBlankChar(atoms[7]);
            Celebrate = TGCommonFunc.RemoveBlankChar(atoms[8]);
            RunIn = TGCommonFunc.RemoveBlankChar(atoms[9]);
            CelebrateLose = TGCommonFunc.RemoveBlankChar(atoms[10]);
            RunInUseTime = getFloat(atoms[11]);

            InField = TGCommonFunc.RemoveBlankChar(atoms[12]);
            InFieldUseTime = getFloat(atoms[13]);
            LeaveField = TGCommonFunc.RemoveBlankChar(atoms[14]);
            LeaveFieldUseTime = getFloat(atoms[15]);
            SpecialIdle = TGCommonFunc.RemoveBlankChar(atoms[16]);

        }
        else
        {
            EldaRaCore.LogError("Debug  :atoms.Length"+atoms.Length);
        }
    }
}
