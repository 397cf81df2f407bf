/*
 * Shows a badge on the dungeon map that counts chests still claimable in chapters before the
 * current one on the same map. checkShow collects eligible chapter chests through checkChapter and
 * eligible field rewards through checkFightFields. It shows the panel with the combined count only
 * if either list is non-empty. The Get button then sends one automatic claim request, keyed by the
 * scene type of the first pending chapter or field that has scene data. The Tips and close buttons
 * show and hide the Con_Tips area.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIFightFieldRewardTipsPanelScript
{
    public GameObject gameObject;
    private UIButton Button_Tips;
    private UIButton Button_Get;
    private UIButton Button_Close;
    private UILabel Label_Number;
    private GameObject Con_Tips;
    private FightFieldChapterData currentChapter;//当前的可以获取宝箱的关卡数据
    private List<FightFieldChapterData> chapters;//未领取的章节数据
    private List<FightFieldData> fields;//未领取的副本数据

    public UIFightFieldRewardTipsPanelScript(GameObject obj)
    {
        init(obj);
    }

    private void init(GameObject obj)
    {
        gameObject = obj;
        Button_Tips = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Tips");
        Button_Close = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Close");
        Button_Get = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Get");
        Label_Number = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Number");
        Con_Tips = TGCommonFunc.GetGameObjectByName(gameObject, "Con_Tips");
        TGCommonFunc.AddBtnMsg(Button_Close.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_Tips.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_Get.gameObject, buttonClick);
        // Hidden until checkShow finds something to claim.
        gameObject.SetActive(false);
    }

    private void buttonClick(GameObject btn)
    {
        if (btn == Button_Close.gameObject)
        {
            Con_Tips.SetActive(false);
        }
        else if (btn == Button_Tips.gameObject)
        {
            Con_Tips.SetActive(true);
        }
        else if (btn == Button_Get.gameObject)
        {
            getRewards();
        }
    }

    public void checkShow(FightFieldChapterData _data)
    {
        // Hidden first, so a null chapter or an empty result leaves the panel hidden.
        gameObject.SetActive(false);
        currentChapter = _data;

        if (currentChapter == null)
        {
            return;
        }
        // Fresh lists on each call, so counts never carry over from an earlier chapter.
        chapters = new List<FightFieldChapterData>();
        fields = new List<FightFieldData>();
        //获取可以领取奖励的大关卡和小关卡
        getUnRewardBoxID(ref chapters, ref fields);
        if (chapters.Count <= 0 && fields.Count <= 0)
        {
            return;
        }
        //如果有数据则显示图标进行宝箱领取
        gameObject.SetActive(true);
        Con_Tips.SetActive(false);
        // For example, two chapters and three fields give X 5.
        Label_Number.text = "X " + (chapters.Count + fields.Count);
    }

    /// <summary>
    /// Relies on checkShow having filled chapters and fields. The Get button can only be reached
    /// after checkShow has shown the panel.
    /// </summary>
    private void getRewards()
    {
        GameClient.SSceneData data = null;
        for (int i = 0; i < chapters.Count; i++)
        {
            data = GameClient.game_client_.getSceneData(chapters[i].id.ToString());
            if (data != null)
            {
                break;
            }
        }
        // With no chapter scene data, this falls back to each pending field's chapter and uses the
        // first one that has scene data.
        if (data == null)
        {
            FightFieldChapterDataMap chapterMap = TGLocalDataManager.getInstance().GetDataMap<FightFieldChapterDataMap>();
            if (chapterMap != null)
            {
                for (int i = 0; i < fields.Count; i++)
                {
                    FightFieldChapterData datas = chapterMap.getChapterById(fields[i].chapterId);
                    if (datas != null)
                    {
                        data = GameClient.game_client_.getSceneData(datas.id.ToString());
                        if (data != null)
                        {
                            break;
                        }
                    }
                }
            }
        }
        if (data != null)
        {
            // One request covers the whole scene type rather than a single chest; nothing is sent
            // if no scene data was found.
            EldaRaCore.HandleGMCmd("autoGetFieldReward " + data.scene_type_);
        }
    }

    private void getUnRewardBoxID(ref List<FightFieldChapterData> _chapters, ref List<FightFieldData> _fields)
    {
        FightFieldChapterDataMap map = TGLocalDataManager.getInstance().GetDataMap<FightFieldChapterDataMap>();
        if (map == null)
        {
            return;
        }
        for (int i = 0; i < map.dataList.Count; i++)
        {
            // Only chapters on the same map whose ID is lower than the current chapter's are
            // checked.
            if (map.dataList[i].id >= currentChapter.id || map.dataList[i].mapId != currentChapter.mapId)
            {
                continue;
            }
            //检查章节奖励是否可以领取
            FightFieldChapterData findData = checkChapter(map.dataList[i].id);
            if (findData != null)
            {
                _chapters.Add(map.dataList[i]);
            }

            //检查小关卡是否可以领取
            List<FightFieldData> fields = checkFightFields(map.dataList[i].id);
            if (fields.Count > 0)
            {
                _fields.AddRange(fields);
            }
        }
    }

    /// <summary>
    /// 检查章节奖励领取状态
    /// </summary>
    private FightFieldChapterData checkChapter(int chapterId)
    {
        FightFieldChapterData data = TGLocalDataManager.getInstance().GetDataMap<FightFieldChapterDataMap>().getChapterById(chapterId);
        byte starTotal = 0;
        byte starNum = 0;
        if (data == null)
        {
            return null;
        }
        bool show = false;
        GameClient.SSceneData sSceneData = GameClient.game_client_.getSceneData(data.id.ToString());
        if (sSceneData == null)
        {
            return null;
        }
        GameClient.game_client_.getSceneTotalStar(sSceneData.scene_data_id_, ref starNum, ref starTotal);
        byte chestState = GameClient.game_client_.getSceneChestState(sSceneData.scene_data_id_);
        // Eligible when every star is earned and the chest state is 0. For example, 9 of 9 stars
        // with state 0 returns the chapter, while 8 of 9 stars or a nonzero state returns null.
        show = starNum >= starTotal && chestState == 0;
        if (show == true)
        {
            return data;
        }
        return null;
    }

    /// <summary>
    /// 检查每一个副本是否可以领取奖励
    /// </summary>
    private List<FightFieldData> checkFightFields(int chapterId)
    {
        List<FightFieldData> fightFields = new List<FightFieldData>();
        List<FightFieldData> lists = TGLocalDataManager.getInstance().GetDataMap<FightFieldDataMap>().getFieldsByChapterId(chapterId);
        for (int i = 0; i < lists.Count; i++)
        {
            // Fields with no reward items are never counted.
            if (lists[i].items.Count <= 0)
            {
                continue;
            }
            byte num1 = 0;
            byte num2 = 0;
            int damage = 0;
            int remainTimes = 0;
            GameClient.game_client_.getUserFieldData(lists[i].id, ref num1, ref num2, ref damage, ref remainTimes);
            // A field counts only when the value written to remainTimes is exactly 1.
            if (remainTimes == 1 )
            {
                fightFields.Add(lists[i]);
            }
        }
        return fightFields;
    }

    /// <summary>
    /// Drops references and empties the lists without destroying the GameObject.
    /// </summary>
    public void Destory()
    {
        gameObject = null;
        Button_Tips = null;
        Button_Get = null;
        Button_Close = null;
        Label_Number = null;
        Con_Tips = null;
        currentChapter = null;
        if (chapters != null)
        {
            chapters.Clear();
        }
        if (fields != null)
        {
            fields.Clear();
        }
    }
}
