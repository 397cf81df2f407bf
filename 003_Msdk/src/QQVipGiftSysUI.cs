/*
 * Builds the QQ VIP privilege panel under the UI camera and fills it for one tier: a privilege
 * description, two reward cells and a header sprite showing whether the player holds that tier.
 * Button clicks are mapped by object name to event types and passed to the owner's callback. The
 * owner then decides the tier and calls RefreshUI. RefreshUI reads config through
 * getQQVipAwardCell, keyed by multiples of the tier, and reads flags from game_client_.player_.
 * Each GiftReward works out its claim state from the player's bit flags and sends its own claim
 * command.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QQVipGiftSysUI
{
    /// <summary>
    /// 最外面的游戏物体
    /// </summary>
    public GameObject gameObject;
    /// <summary>
    /// 标签头部
    /// </summary>
    private UISprite PayLabelSprite;

    /// <summary>
    /// 优惠标题文字
    /// </summary>
    private UILabel NewVipTitleLabel;

    /// <summary>
    /// 大会员的文字
    /// </summary>
    private UILabel PayVipTitleLabel;

    /// <summary>
    /// 描述标题
    /// </summary>
    private UILabel DesTitleLabel;

    /// <summary>
    /// 详细描述
    /// </summary>
    private UILabel DesLabel;
    
    /// <summary>
    /// UI回调函数
    /// </summary>
    private Action<QQVIpGiftEvterType, object> uiCallBack;
    
    /// <summary>
    /// 超级会员或者会员的奖励管理（新手的和充会员的）
    /// </summary>
    private List<GiftReward> giftList;

    /// <summary>
    /// 组件的名称和功能的对应关系
    /// </summary>
    private Dictionary<string, QQVIpGiftEvterType> BtnNameToTypeDic;

    
    /// <summary>
    /// 构建QQVipGiftSysUI 
    /// </summary>
    /// <param name="uiCallBack"></param>
    public QQVipGiftSysUI(Action<QQVIpGiftEvterType, object> uiCallBack)
    {
        // The keys must match child object names in the prefab, since BtnClick looks up the
        // clicked object's name.
        BtnNameToTypeDic = new Dictionary<string, QQVIpGiftEvterType>()
        {
            {"Btn_Close",QQVIpGiftEvterType.Close},
            {"Btn_QQVip",QQVIpGiftEvterType.QQVip},
            {"Btn_SuperVip",QQVIpGiftEvterType.SuperVip},
            {"Btn_DredgeQQVip",QQVIpGiftEvterType.PayVip }
        };

        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();        
        //生成游戏物体
        gameObject = PubMethod.GetInstanceGObyPath("SettingDialog/qqVipPrivilege", parent);

        this.uiCallBack = uiCallBack;
        

        //寻找组件
        PayLabelSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject,"PaySprite");
        NewVipTitleLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject,"NewVipTitle");
        PayVipTitleLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject,"PayVipTitle");
        DesTitleLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject,"DesTitleLabel");
        DesLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject,"DesLabel");

        
        //初始化Gift
        giftList = new List<GiftReward>();
        // The order of this list matters: NewGift sits at index 0 and gets key tier×1, and PayGift
        // sits at index 1 and gets key tier×2 in RefreshUI.
        GameObject temp = TGCommonFunc.GetGameObjectByName(gameObject, "NewGift");

        GiftReward gift = new GiftReward(temp);
        giftList.Add(gift);

        temp = TGCommonFunc.GetGameObjectByName(gameObject,"PayGift");
        gift = new GiftReward(temp);
        giftList.Add(gift);
        
        //初始化所有按钮
        foreach (string str in BtnNameToTypeDic.Keys)
        {
            GameObject btn = TGCommonFunc.GetGameObjectByName(gameObject,str);
            TGCommonFunc.AddBtnMsg(btn,BtnClick,UIButtonMsg.Trigger.OnClick,AudioType.Click);
            
        }
        
        
        
    }

    
    /// <summary>
    /// 显示UI
    /// </summary>
    /// <param name="qqOrspuer">QQ或者Super</param>
    public void Show(int qqOrspuer)
    {
        RefreshUI(qqOrspuer);
    }


    /// <summary>
    /// 刷新UI 
    /// </summary>
    /// <param name="qqOrspuer"></param>
    public void RefreshUI(int qqOrspuer)
    {
        GameClient.QQAwardGroup temp = GameClient.game_client_.getQQVipAwardCell(qqOrspuer);
        //刷新描述的
        if (temp != null)
        {
            this.DesTitleLabel.text = temp.privilege_title;
            
            // Segments separated by '|' are joined with newlines and no trailing newline, so
            // "A|B|C" becomes "A\nB\nC".
            string[] privillageStr = temp.privilege_des.Split('|');
            string temps = string.Empty;
            for (var i=0;i<privillageStr.Length;i++)
            {
                if(i!=0)
                {
                    temps = temps +"\n"+ privillageStr[i];
                }
                else
                {
                    temps +=privillageStr[i];
                }
                
            }
            DesLabel.text = temps;
        }

        //刷新右侧奖励
        for (int i = 1; i <=giftList.Count; i++)
        {
            GameClient.QQAwardGroup gift = GameClient.game_client_.getQQVipAwardCell(qqOrspuer * i);
            giftList[i - 1].Show(gift, qqOrspuer * i);
        }
        

        //刷新组件类型是QQ还是超级会员
        GameClient.SUserPlayer data = GameClient.game_client_.player_;
        if (qqOrspuer == 1)
        {
            // Bit 1 of qqvipflag selects privilege_20 when it is set and privilege_19 otherwise.
            // Any tier other than 1 tests bit 4, for example 5 & 4 = 4 gives privilege_22.
            PayLabelSprite.spriteName = ((data.qqvipflag & 1) == 1)? "privilege_20":"privilege_19";

        }
        else
        {
            PayLabelSprite.spriteName = ((data.qqvipflag & 4) == 4) ? "privilege_22" : "privilege_21";
        }

    }



    /// <summary>
    /// UI点击 回调UI系统
    /// </summary>
    /// <param name="btn"></param>
    private void BtnClick(GameObject btn)
    {
        if (BtnNameToTypeDic.ContainsKey(btn.name))
        {
            uiCallBack(BtnNameToTypeDic[btn.name], null);
        }
    }

    /// <summary>
    /// 隐藏UI
    /// </summary>
    public void HideUI()
    {
        // After this call gameObject is null and the components point at a destroyed object, so
        // the owner drops this instance, as QQVipGiftSys does.
        GameObject.Destroy(this.gameObject);
        this.gameObject = null;
    }

    /// <summary>
    /// 礼物单元 新手或会员的奖励
    /// </summary>
    public class GiftReward
    {
        public enum GiftType
        {
            None,//不能领
            Get,//可以领取
            Have//领取过了
        }

        //界面
        public GameObject m_ui;
        /// <summary>
        ///  标题文字
        /// </summary>
        private UILabel TitleLabel;

        //奖励栏
        private UIGrid grid;

        //按钮领取
        private UISprite Btn_Get;

        //按钮的文字
        private UILabel BtnDesLabel;

        //所有的奖励盒子
        private List<ItemNormalUI>itemList;

        //这个礼物单元 是什么状态
        private GiftType giftType;

        //type
        private int m_type;

        //数据
        private GameClient.QQAwardGroup data;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="go"></param>
        public GiftReward(GameObject go)
        {
            m_ui = go;
            TitleLabel = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Title");
            grid = TGCommonFunc.GetComponentByName<UIGrid>(m_ui,"GiftGrid");
            Btn_Get = TGCommonFunc.GetComponentByName<UISprite>(m_ui, "Btn_Get");
            BtnDesLabel = TGCommonFunc.GetComponentByName<UILabel>(Btn_Get.gameObject,"Label");

            TGCommonFunc.AddBtnMsg(Btn_Get.gameObject,buttonclick,UIButtonMsg.Trigger.OnClick,AudioType.Click);
        }


        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="data"></param>
        public void Show(GameClient.QQAwardGroup data,int type)
        {
            m_type = type;
            this.data = data;
            // data is read without a null check, so Show needs a config entry for the key it is
            // given.
            TitleLabel.text = data.new_title;

            giftType = GiftType.None;
            //UI 按钮的状态判定
            if ((GameClient.game_client_.player_.qqvip_award & type) == type)
            {
                giftType = GiftType.Have;
            }
            else if ((GameClient.game_client_.player_.qqvipflag & type) == type)
            {
                giftType = GiftType.Get;
            }


            //初始化 宝箱
            itemList = new List<ItemNormalUI>();
            for (var i=0;i<data.m_award_list.Count;i++)
            {
                //生成宝箱
                GameObject itemGo = grid.transform.GetChild(i).gameObject;
                itemGo.name = i.ToString();
                ItemNormalUI ui = new ItemNormalUI(itemGo);
                ItemNormalData dataTmp = PubMethod.GetItemNormalData(data.m_award_list[i], false);
                ui.Show(dataTmp, string.Empty);
                ui.nameShow = false;
                itemList.Add(ui);
            }

            //添加回调函数
            for (var i = 0; i < itemList.Count; i++)
            {
                TGCommonFunc.AddBtnMsg(itemList[i].BoxGO, ShowTips, UIButtonMsg.Trigger.OnPress, AudioType.Click);
                TGCommonFunc.AddBtnMsg(itemList[i].BoxGO, CloseTips, UIButtonMsg.Trigger.OnRelease, AudioType.Click);
            }
            

            // None and Have share the greyed sprite and differ only in label text.
            if (giftType == GiftType.None)
            {
                Btn_Get.spriteName = "button2_0";
                BtnDesLabel.text = "领 取";
            }
            else if (giftType == GiftType.Get)
            {
                Btn_Get.spriteName = "button2";
                BtnDesLabel.text = "领 取";
            }
            else if (giftType == GiftType.Have)
            {
                Btn_Get.spriteName = "button2_0";
                BtnDesLabel.text = "已领取";
            }
        }


        private void buttonclick(GameObject btn)
        {
            if (btn == Btn_Get.gameObject)
            {
                //根据当前的状态判断
                if (giftType == GiftType.None)
                {
                    //领取礼品错误
                    PublicDialogSys.GetInstance().ShowFlashDialog("未达到要求");
                }
                else if (giftType == GiftType.Get)
                {
                    //领取礼品
                    EldaRaCore.HandleGMCmd("getQQVipAward "+m_type);
                    RewardBoxDialogUIMgr.GetInstance().ShowDialog(data.m_award_list, false, null, "Plan1");
                }
                else if (giftType == GiftType.Have)
                {
                    //已经领取过了
                    PublicDialogSys.GetInstance().ShowFlashDialog("已经领取过奖励了");
                }
            }
        }

       
        /// <summary>
        /// 长按显示详情
        /// </summary>
        /// <param name="btn">长按的物体</param>
        private void ShowTips(GameObject btn)
        {
            //寻找当前按钮对象的 对应数据
            ItemNormalData data = null;
            // The item is found by comparing BoxGO references; if nothing matches, no tip is
            // shown.
            for (var i=0;i<this.itemList.Count;i++)
            {
                if (btn == itemList[i].BoxGO)
                {
                    data = itemList[i].DialogData;
                    break;
                }
            }

            if (data != null)
            {
                //显示详情
                CommonTipsManager.getInstance().showTips(m_ui, data, btn.transform.position, Vector3.zero, true);
            }
        }


        /// <summary>
        /// 详情消失
        /// </summary>
        /// <param name="btn"></param>
        private void CloseTips(GameObject btn)
        {
            CommonTipsManager.getInstance().hideTips();
        }
    }
}
