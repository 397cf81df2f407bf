/*
 * Holds the player's war souls keyed by id, plus two resonance formula ids that start at 0.
 */
using System.Collections.Generic;


public class WarSoulBag
{
    public Dictionary<int, GameClient.playerWarSoul> all_war_soul_ = new Dictionary<int, GameClient.playerWarSoul>();

    public int strengthen_resonance_id_ = 0; //计算的强化满级后的共鸣公式
    public int star_resonance_id_ = 0; //计算的星阶满级后的共鸣公式
}
