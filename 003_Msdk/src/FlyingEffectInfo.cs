/*
 * Defines the concrete effect descriptions built on EffectInfoBase: flying, flash and continuous
 * effects plus three camera-animation kinds. Each can be built from explicit values or copied from
 * another instance, and most can also be parsed from a '|'-separated parameter string. The parsers
 * validate fields in order, nesting each check inside the previous one, and log through
 * EldaRaCore.LogError at the first field that fails. The object is still constructed in that case,
 * and any field not yet assigned keeps its default (null name, zero vectors, false flags). Copies
 * get WAITING as their section through the base copy constructor.
 */
using System;
using UnityEngine;
using System.Globalization;

[Serializable]
public class FlyingEffectInfo : EffectInfoBase
{
	/// <summary>
	/// The string parser accepts only type values below 2, which excludes COUNT.
	/// </summary>
	public enum FlyingEffectType
	{
		STRAIGHT,
		PARABOLA1,
		COUNT
	}

	public EffectAttachPoint m_source;

	public Vector3 m_sourceRelative;

	public Vector3 m_targetRelative;

	public string m_resourceName;

	public FlyingEffectType m_type;

	/// <summary>
	/// Set from field 9 and true only when that field is exactly "1".
	/// </summary>
	public bool m_forward;

	/// <summary>
	/// Read from fields 10 and 11 when the string has at least twelve fields; otherwise 0.
	/// </summary>
	public double m_startStayTime;

	public double m_endStayTime;

	/// <summary>
	/// True only when field 12 exists and is exactly "1". The explicit-value constructor never sets
	/// it, so it stays false there.
	/// </summary>
	public bool m_allTarget;

	/// <summary>
	/// Worked example: the ten-field string 3|R|1|0|1|0|0|1|0|1 gives source point 3, resource R,
	/// type PARABOLA1, both offsets (0,1,0), forward true, both stay times 0 and all-target false.
	/// </summary>
	public FlyingEffectInfo(double startTime, double endTime, string paraString)
		: base(TGSkillEffectType.Flying, startTime, endTime)
	{
		// Quotes are stripped before splitting, so "2" and 2 parse the same.
		paraString = paraString.Replace("\"", string.Empty);
		string[] array = paraString.Split('|');
		int result = 0;
		int result2 = 0;
		if (array.Length > 2)
		{
			// Field 0 must parse as an integer below 24 before it is cast to EffectAttachPoint.
			// Field 1 only has to be non-empty.
			if (!string.IsNullOrEmpty(array[0]) && int.TryParse(array[0], out result) && result < 24)
			{
				if (!string.IsNullOrEmpty(array[1]))
				{
					// Field 2 must parse as an integer below 2. Source, resource and type are
					// assigned as soon as fields 0 to 2 pass, before any offset is checked.
					if (!string.IsNullOrEmpty(array[2]) && int.TryParse(array[2], out result2) && result2 < 2)
					{
						m_source = (EffectAttachPoint)result;
						m_resourceName = array[1];
						m_type = (FlyingEffectType)result2;
						// Offsets are read only when at least ten fields are present; with three
						// to nine fields both offsets are zero.
						if (array.Length > 9)
						{
							if (!string.IsNullOrEmpty(array[3]) && !string.IsNullOrEmpty(array[4]) && !string.IsNullOrEmpty(array[5]))
							{
								// float.Parse with InvariantCulture always expects '.' as the
								// decimal point whatever the device locale. Text that is not a
								// number throws here instead of being logged.
								float x = float.Parse(array[3], CultureInfo.InvariantCulture);
								float y = float.Parse(array[4], CultureInfo.InvariantCulture);
								float z = float.Parse(array[5], CultureInfo.InvariantCulture);
								Vector3 sourceRelative = new Vector3(x, y, z);
								if (!string.IsNullOrEmpty(array[6]) && !string.IsNullOrEmpty(array[7]) && !string.IsNullOrEmpty(array[8]))
								{
									x = float.Parse(array[6], CultureInfo.InvariantCulture);
									y = float.Parse(array[7], CultureInfo.InvariantCulture);
									z = float.Parse(array[8], CultureInfo.InvariantCulture);
									Vector3 targetRelative = new Vector3(x, y, z);
									// Both offsets are assigned together, and only after all six
									// offset fields are non-empty. If any is empty, the offsets,
									// forward flag, stay times and all-target flag keep their
									// defaults and the error is logged.
									m_sourceRelative = sourceRelative;
									m_targetRelative = targetRelative;
									m_forward = ((!(array[9] == "1")) ? false : true);
									// With fields 10 and 11 set to 0.5 and 0.2, the effect stays
									// 0.5 at the start and 0.2 at the end. With only ten or eleven
									// fields both stay times are 0.
									if (array.Length > 11)
									{
										m_startStayTime = double.Parse(array[10], CultureInfo.InvariantCulture);
										m_endStayTime = double.Parse(array[11], CultureInfo.InvariantCulture);
									}
									else
									{
										m_startStayTime = 0.0;
										m_endStayTime = 0.0;
									}
									if (array.Length > 12)
									{
										m_allTarget = array[12] == "1";
									}
									else
									{
										m_allTarget = false;
									}
								}
								else
								{
									EldaRaCore.LogError("Debug  :paras[6]:" + array[6] + "   paras[7]:" + array[7] + "   paras[8]:" + array[8]);
								}
							}
							else
							{
								EldaRaCore.LogError("Debug  :paras[3]:" + array[3] + "   paras[4]:" + array[4] + "   paras[5]:" + array[5]);
							}
						}
						else
						{
							m_sourceRelative = Vector3.zero;
							m_targetRelative = Vector3.zero;
						}
					}
				}
				else
				{
					EldaRaCore.LogError("Debug  :paras[1]:  " + array[1]);
				}
			}
			else
			{
				EldaRaCore.LogError("Debug  :paras[0]:  " + array[0]);
			}
		}
		else
		{
			EldaRaCore.LogError("Debug  :paras.Length:  " + array.Length);
		}
	}

	/// <summary>
	/// Explicit-value form; the stay times default to 0 and forward defaults to false.
	/// </summary>
	public FlyingEffectInfo(double startTime, double endTime, EffectAttachPoint source, Vector3 sourceRelative, Vector3 targetRelative, string resourceName, FlyingEffectType type, bool forward = false, double startStayTime = 0, double endStayTime = 0)
		: base(TGSkillEffectType.Flying, startTime, endTime)
	{
		m_source = source;
		m_resourceName = resourceName;
		m_type = type;
		m_sourceRelative = sourceRelative;
		m_targetRelative = targetRelative;
		m_forward = forward;
		m_startStayTime = startStayTime;
		m_endStayTime = endStayTime;
	}

	/// <summary>
	/// Copies every field, including m_allTarget, while the base copy resets the section to
	/// WAITING.
	/// </summary>
	public FlyingEffectInfo(FlyingEffectInfo other)
		: base(other)
	{
		m_source = other.m_source;
		m_sourceRelative = other.m_sourceRelative;
		m_targetRelative = other.m_targetRelative;
		m_resourceName = other.m_resourceName;
		m_type = other.m_type;
		m_forward = other.m_forward;
		m_startStayTime = other.m_startStayTime;
		m_endStayTime = other.m_endStayTime;
		m_allTarget = other.m_allTarget;
	}
}
/// <summary>
/// One-shot effect description with an attach bone, an integer m_positive, a position offset and a
/// rotation. Its string form is nine fields: bone, resource, positive, position x y z, rotation x y
/// z.
/// </summary>
[Serializable]
public class FlashEffectInfo : EffectInfoBase
{
	public EffectAttachPoint m_bone;

	public int m_positive;

	public string m_resourceName;

	public Vector3 m_relativePosition;

	public Vector3 m_rotation;

	public FlashEffectInfo(double startTime, double endTime, EffectAttachPoint bone, string resourceName, int positive, Vector3 relativePosition, Vector3 rotation)
		: base(TGSkillEffectType.Flash, startTime, endTime)
	{
		m_bone = bone;
		m_resourceName = resourceName;
		m_positive = positive;
		m_relativePosition = relativePosition;
		m_rotation = rotation;
	}

	/// <summary>
	/// Nothing is assigned until all nine fields pass, so any failure leaves every field at its
	/// default. Floats use TryParse with NumberStyles.Float and InvariantCulture, so 1.5 and -2e-1
	/// are accepted while 1,5 is rejected. Example: 2|R|1|0|0.5|0|0|90|0 gives bone 2, resource R,
	/// positive 1, position (0,0.5,0) and rotation (0,90,0).
	/// </summary>
	public FlashEffectInfo(double startTime, double endTime, string paraString)
		: base(TGSkillEffectType.Flash, startTime, endTime)
	{
		paraString = paraString.Replace("\"", string.Empty);
		string[] array = paraString.Split('|');
		int result = 0;
		int result2 = 0;
		if (array.Length > 2)
		{
			if (!string.IsNullOrEmpty(array[0]) && int.TryParse(array[0], out result) && result < 24)
			{
				if (!string.IsNullOrEmpty(array[1]))
				{
					// Unlike the flying type field, m_positive accepts any integer with no upper
					// bound.
					if (!string.IsNullOrEmpty(array[2]) && int.TryParse(array[2], out result2))
					{
						float result3 = 0f;
						float result4 = 0f;
						float result5 = 0f;
						float result6 = 0f;
						float result7 = 0f;
						float result8 = 0f;
						if (!string.IsNullOrEmpty(array[3]) && float.TryParse(array[3], NumberStyles.Float, CultureInfo.InvariantCulture, out result3))
						{
							if (!string.IsNullOrEmpty(array[4]) && float.TryParse(array[4], NumberStyles.Float, CultureInfo.InvariantCulture, out result4))
							{
								if (!string.IsNullOrEmpty(array[5]) && float.TryParse(array[5], NumberStyles.Float, CultureInfo.InvariantCulture, out result5))
								{
									if (!string.IsNullOrEmpty(array[6]) && float.TryParse(array[6], NumberStyles.Float, CultureInfo.InvariantCulture, out result6))
									{
										if (!string.IsNullOrEmpty(array[7]) && float.TryParse(array[7], NumberStyles.Float, CultureInfo.InvariantCulture, out result7))
										{
											if (!string.IsNullOrEmpty(array[8]) && float.TryParse(array[8], NumberStyles.Float, CultureInfo.InvariantCulture, out result8))
											{
												m_resourceName = array[1];
												m_bone = (EffectAttachPoint)result;
												m_positive = result2;
												m_relativePosition = new Vector3(result3, result4, result5);
												m_rotation = new Vector3(result6, result7, result8);
											}
											else
											{
												EldaRaCore.LogError("Debug  :paras[8]" + array[8]);
											}
										}
										else
										{
											EldaRaCore.LogError("Debug  :paras[7]" + array[7]);
										}
									}
									else
									{
										EldaRaCore.LogError("Debug  :paras[6]" + array[6]);
									}
								}
								else
								{
									EldaRaCore.LogError("Debug  :paras[5]" + array[5]);
								}
							}
							else
							{
								EldaRaCore.LogError("Debug  :paras[4]" + array[4]);
							}
						}
						else
						{
							EldaRaCore.LogError("Debug  :paras[3]" + array[3]);
						}
					}
					else
					{
						EldaRaCore.LogError("Debug  :paras[2]:  " + array[2]);
					}
				}
				else
				{
					EldaRaCore.LogError("Debug  :paras[1]:  " + array[1]);
				}
			}
			else
			{
				EldaRaCore.LogError("Debug  :paras[0]:  " + array[0]);
			}
		}
		else
		{
			EldaRaCore.LogError("Debug  :paras.Length:  " + array.Length);
		}
	}

	public FlashEffectInfo(FlashEffectInfo other)
		: base(other)
	{
		m_bone = other.m_bone;
		m_resourceName = other.m_resourceName;
		m_positive = other.m_positive;
		m_relativePosition = other.m_relativePosition;
		m_rotation = other.m_rotation;
	}
}
/// <summary>
/// Same layout as FlashEffectInfo plus a billboard flag, which is the tenth field in the string
/// form.
/// </summary>
[Serializable]
public class ContinuousEffectInfo : EffectInfoBase
{
	public EffectAttachPoint m_bone;

	public string m_resourceName;

	public int m_positive;

	public Vector3 m_relativePosition;

	public Vector3 m_relativeRotation;

	public bool m_billBoard;

	public ContinuousEffectInfo(double startTime, double endTime, EffectAttachPoint bone, string resourceName, int positive, Vector3 relativePosition, Vector3 relativeRotation, bool billBoard)
		: base(TGSkillEffectType.Continuous, startTime, endTime)
	{
		m_bone = bone;
		m_resourceName = resourceName;
		m_positive = positive;
		m_relativePosition = relativePosition;
		m_relativeRotation = relativeRotation;
		m_billBoard = billBoard;
	}

	/// <summary>
	/// All ten fields must pass before anything is assigned, using the same float rules as the
	/// flash parser. Example: 5|R|0|0|0|0|0|0|0|1 gives bone 5, resource R, positive 0, zero
	/// position and rotation, and billboard true.
	/// </summary>
	public ContinuousEffectInfo(double startTime, double endTime, string paraString)
		: base(TGSkillEffectType.Continuous, startTime, endTime)
	{
		paraString = paraString.Replace("\"", string.Empty);
		string[] array = paraString.Split('|');
		int result = 0;
		int result2 = 0;
		if (array.Length > 2)
		{
			if (!string.IsNullOrEmpty(array[0]) && int.TryParse(array[0], out result) && result < 24)
			{
				if (!string.IsNullOrEmpty(array[1]))
				{
					if (!string.IsNullOrEmpty(array[2]) && int.TryParse(array[2], out result2))
					{
						float result3 = 0f;
						float result4 = 0f;
						float result5 = 0f;
						float result6 = 0f;
						float result7 = 0f;
						float result8 = 0f;
						int result9 = 0;
						if (!string.IsNullOrEmpty(array[3]) && float.TryParse(array[3], NumberStyles.Float, CultureInfo.InvariantCulture, out result3))
						{
							if (!string.IsNullOrEmpty(array[4]) && float.TryParse(array[4], NumberStyles.Float, CultureInfo.InvariantCulture, out result4))
							{
								if (!string.IsNullOrEmpty(array[5]) && float.TryParse(array[5], NumberStyles.Float, CultureInfo.InvariantCulture, out result5))
								{
									if (!string.IsNullOrEmpty(array[6]) && float.TryParse(array[6], NumberStyles.Float, CultureInfo.InvariantCulture, out result6))
									{
										if (!string.IsNullOrEmpty(array[7]) && float.TryParse(array[7], NumberStyles.Float, CultureInfo.InvariantCulture, out result7))
										{
											if (!string.IsNullOrEmpty(array[8]) && float.TryParse(array[8], NumberStyles.Float, CultureInfo.InvariantCulture, out result8))
											{
												if (!string.IsNullOrEmpty(array[9]) && int.TryParse(array[9], out result9))
												{
													m_resourceName = array[1];
													m_bone = (EffectAttachPoint)result;
													m_positive = result2;
													m_relativePosition = new Vector3(result3, result4, result5);
													m_relativeRotation = new Vector3(result6, result7, result8);
													// Billboard is on only when field 9 parses to
													// exactly 1, so "01" turns it on and "2" leaves it
													// off.
													m_billBoard = result9 == 1;
												}
												else
												{
													EldaRaCore.LogError("Debug  :paras[9]" + array[9]);
												}
											}
											else
											{
												EldaRaCore.LogError("Debug  :paras[8]" + array[8]);
											}
										}
										else
										{
											EldaRaCore.LogError("Debug  :paras[7]" + array[7]);
										}
									}
									else
									{
										EldaRaCore.LogError("Debug  :paras[6]" + array[6]);
									}
								}
								else
								{
									EldaRaCore.LogError("Debug  :paras[5]" + array[5]);
								}
							}
							else
							{
								EldaRaCore.LogError("Debug  :paras[4]" + array[4]);
							}
						}
						else
						{
							EldaRaCore.LogError("Debug  :paras[3]" + array[3]);
						}
					}
					else
					{
						EldaRaCore.LogError("Debug  :paras[2]:  " + array[2]);
					}
				}
				else
				{
					EldaRaCore.LogError("Debug  :paras[1]:  " + array[1]);
				}
			}
			else
			{
				EldaRaCore.LogError("Debug  :paras[0]:  " + array[0]);
			}
		}
		else
		{
			EldaRaCore.LogError("Debug  :paras.Length:  " + array.Length);
		}
	}

	public ContinuousEffectInfo(ContinuousEffectInfo other)
		: base(other)
	{
		m_bone = other.m_bone;
		m_resourceName = other.m_resourceName;
		m_positive = other.m_positive;
		m_relativePosition = other.m_relativePosition;
		m_relativeRotation = other.m_relativeRotation;
		m_billBoard = other.m_billBoard;
	}
}
/// <summary>
/// Camera animation description with two activity flags.
/// </summary>
[Serializable]
public class CameraZeroAnimationEffectInfo : EffectInfoBase
{
	public string m_animationName;

	public bool m_enemyActive;

	public bool m_bossActive;

	public CameraZeroAnimationEffectInfo(double startTime, double endTime, string animationName, bool enemyActive, bool bossActive)
		: base(TGSkillEffectType.CameraZero, startTime, endTime)
	{
		m_animationName = animationName;
		m_enemyActive = enemyActive;
		m_bossActive = bossActive;
	}

	/// <summary>
	/// The string form is Name|boss|enemy, with the boss flag before the enemy flag. That is the
	/// reverse of the explicit constructor's parameter order. Example: "Shake|1|0" gives animation
	/// Shake, boss active true and enemy active false.
	/// </summary>
	public CameraZeroAnimationEffectInfo(double startTime, double endTime, string animationName)
		: base(TGSkillEffectType.CameraZero, startTime, endTime)
	{
		char c = '|';
		string[] array = animationName.Split(c);
		// With no '|' the whole string is the animation name and both flags are false.
		if (array.Length == 1)
		{
			m_animationName = animationName;
			m_bossActive = false;
			m_enemyActive = false;
		}
		else
		{
			m_animationName = array[0];
			m_bossActive = array[1] == "1";
			m_enemyActive = array[2] == "1";
		}
	}

	public CameraZeroAnimationEffectInfo(CameraZeroAnimationEffectInfo other)
		: base(other)
	{
		m_animationName = other.m_animationName;
		m_enemyActive = other.m_enemyActive;
		m_bossActive = other.m_bossActive;
	}
}
/// <summary>
/// Holds only an animation name, stored as given with no parsing; CameraParentAnimEffectInfo below
/// has the same shape.
/// </summary>
[Serializable]
public class CameraAnimationEffectInfo : EffectInfoBase
{
	public string m_animationName;

	public CameraAnimationEffectInfo(double startTime, double endTime, string animationName)
		: base(TGSkillEffectType.CameraAnimation, startTime, endTime)
	{
		m_animationName = animationName;
	}

	public CameraAnimationEffectInfo(CameraAnimationEffectInfo other)
		: base(other)
	{
		m_animationName = other.m_animationName;
	}
}
[Serializable]
public class CameraParentAnimEffectInfo : EffectInfoBase
{
	public string m_animationName;

	public CameraParentAnimEffectInfo(double startTime, double endTime, string animationName)
		: base(TGSkillEffectType.CameraParentAnim, startTime, endTime)
	{
		m_animationName = animationName;
	}

	public CameraParentAnimEffectInfo(CameraParentAnimEffectInfo other)
		: base(other)
	{
		m_animationName = other.m_animationName;
	}
}
