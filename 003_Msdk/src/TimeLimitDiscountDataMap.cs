/*
 * Looks up time-limited discount settings in the list returned by
 * GameClient.getTimeLimitDiscountDatas and copies a match into a TimeLimitDiscountConfigData. The
 * lookups are static and fetch the list again on each call, so they see its current contents.
 */
using static GameClient;
using System;
using System.Collections.Generic;

[Serializable]
public class TimeLimitDiscountConfigData
{
    #region 属性

    public int id;
    public int activityId;
    public ETimeLimitDiscountType type;
    public float discount;
    public int times;
    public int param;
    public ELimitSystemType jumpSys;

    #endregion

    public TimeLimitDiscountConfigData(STimeLimitDiscount st)
    {
        this.id = st.id_;
        this.activityId = st.activity_id_;
        this.type = (ETimeLimitDiscountType)st.type_;
        this.discount = st.discount_;
        this.times = st.times_;
        this.param = st.param_;
        // jumpSys_ must name an ELimitSystemType member, ignoring case, or Enum.Parse throws.
        this.jumpSys = (ELimitSystemType)Enum.Parse(typeof(ELimitSystemType), st.jumpSys_, true);
    }
}

public class TimeLimitDiscountDataMap {
    public TimeLimitDiscountDataMap()
    {
    }
	#region 方法
	/// <summary>
	/// Compares the enum as an int with type_ and skips null entries. The first match is returned
	/// as a new object on each call, so edits to it do not reach the source; null means no match.
	/// </summary>
	public static TimeLimitDiscountConfigData GetDataByType(ETimeLimitDiscountType _type)
    {
        List<STimeLimitDiscount> datas = GameClient.getTimeLimitDiscountDatas();
        for (int i = 0; i < datas.Count; i++)
        {
            STimeLimitDiscount m = datas[i];
            if (m == null)
                continue;
            if ((int)_type == m.type_)
            {
                return new TimeLimitDiscountConfigData(m);
            }
        }
        return null;
    }
    /// <summary>
    /// Runs the same scan as GetDataByType, but matches on id_.
    /// </summary>
    public static TimeLimitDiscountConfigData GetDataById(int _id)
    {
        List<STimeLimitDiscount> datas = GameClient.getTimeLimitDiscountDatas();
        for (int i = 0; i < datas.Count; i++)
        {
            STimeLimitDiscount m = datas[i];
            if (m == null)
                continue;
            if ( _id == m.id_)
            {
                return new TimeLimitDiscountConfigData(m);
            }
        }
        return null;
    }

    #endregion
}
