/*
 * Holds one boss's introduction config and its collected skills.
 */
using System.Collections.Generic;
using static GameClient;

public class BossIntroduceDialogData
{
    public BossIntroduceData introduceData;//boss介绍数据

    public List<SSkillData> skills;//boss大招列表
}
