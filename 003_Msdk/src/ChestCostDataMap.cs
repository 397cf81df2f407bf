/*
 * Converts GameClient senior-chest cost records into ChestCostData. getDataById returns null when
 * no record exists for the id.
 */
using System;
using static GameClient;

[Serializable]
public class ChestCostData
{
    public int id;
    public ECostType rewardType;
    public int num;
    //VIP等级
    public int vipLevel;

    public ChestCostData(SSeniorChestCostItem sc)
    {
        id = sc.id_;
        // A plain enum cast does no range check, so any integer cost type is kept as is.
        rewardType = (ECostType)sc.cost_type_;
        num = sc.cost_count_;
        // vipLevel is filled from the record's base_buy_count_ field.
        vipLevel = sc.base_buy_count_;
    }
}

public class ChestCostDataMap
{
    public static ChestCostData getDataById(int _id)
    {
        SSeniorChestCostItem sc = GameClient.getSeniorChestCostData(_id);
        if (sc != null)
            return new ChestCostData(sc);

        return null;
    }
}
