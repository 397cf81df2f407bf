/*
 * Groups, under one attack id, the delayed state, death, revive and property-change entries it
 * records; it holds data only and has no methods.
 */
using System.Collections.Generic;
using static GameClient;
public class AttackRecorder
{
	public int attack_id_;
	public List<DelayStateHandler> delay_statehandlers_ = new List<DelayStateHandler>();
	public List<DelayDeadUnit> delay_deadhandlers_ = new List<DelayDeadUnit>();
	public List<int> delay_revivehandlers_ = new List<int>();
    public List<DelayUnitPropChange> delay_prophandlers_ = new List<DelayUnitPropChange>();
}
