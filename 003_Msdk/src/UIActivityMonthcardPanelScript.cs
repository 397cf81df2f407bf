/*
 * Builds and fills a two-column month-card panel. One constructor instantiates a supplied prefab
 * under the UI camera; the other loads the panel by resource path through init. Both then look up
 * labels, sprites and buttons by child name and route the four buttons to callbacks on a
 * MonthcardCall. show() activates the panel and copies the title and description from the welfare
 * activity index. It then reads the month-card manager's server data and draws each column: entry
 * id 1 on the left, id 2 on the right. Each column gets its daily amount, a price of up to three
 * digit sprites, the days left or the card's length, and one of the buy, claim or already-claimed
 * widgets. Enable toggles visibility without refreshing, and destroy drops the cached widgets and
 * destroys the instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Module.Log;
using static GameClient;
using Protocol;

public class UIActivityMonthcardPanelScript
{
    /// <summary>
    /// Resource path used only by init; the prefab-taking constructor ignores it.
    /// </summary>
    const string c_ActivityMonthcardPanelName = "ActivityMonthcardSys/ActivityMonthcardPanel";

    /// <summary>
    /// Root instance of the panel. It stays null when the prefab constructor receives null, and
    /// show and Enable then return without touching any widget.
    /// </summary>
    public GameObject gameObject;       //UI

    UILabel Label_Title;
    UILabel Label_Description;

    /// <summary>
    /// Activation sprite per column. show switches its sprite name between "yueka_yijihuo" and
    /// "yueka_weijihuo" depending on whether the entry's state is nonzero.
    /// </summary>
    UISprite Sprite_Left_jihuo;
    UISprite Sprite_Right_jihuo;

    UILabel Label_Left_DailyGet;
    UILabel Label_Right_DailyGet;

    UILabel Label_Left_DurationTime;
    UILabel Label_Right_DurationTime;

    /// <summary>
    /// Buy buttons, made visible only for entries whose state is 0.
    /// </summary>
    GameObject Btn_Left_Buy = null;
    GameObject Btn_Right_Buy = null;

    /// <summary>
    /// Containers for the already-claimed text. The YiLing labels are looked up inside these rather
    /// than from the panel root, because both columns use the same child name "Label_YiLing".
    /// </summary>
    GameObject Obj_Left_have = null;
    GameObject Obj_Right_have = null;
    UILabel Label_Left_YiLing;
    UILabel Label_Right_YiLing;

    /// <summary>
    /// Price digit sprites per column: _0 holds ones, _1 tens and _2 hundreds. show hides the
    /// higher ones when the price has fewer digits.
    /// </summary>
    UISprite Sprite_Left_cost_money_0;
    UISprite Sprite_Left_cost_money_1;
    UISprite Sprite_Left_cost_money_2;

    UISprite Sprite_Right_cost_money_0;
    UISprite Sprite_Right_cost_money_1;
    UISprite Sprite_Right_cost_money_2;

    /// <summary>
    /// Claim buttons, made visible only when the entry's state is exactly 1.
    /// </summary>
    GameObject Btn_Left_Get = null;
    GameObject Btn_Right_Get = null;
    /// <summary>
    /// Show the cumulative get_money total, filled only when state is neither 0 nor 1.
    /// </summary>
    UILabel Label_Left_allGet;
    UILabel Label_Right_allGet;

	/// <summary>
	/// Loads the panel from c_ActivityMonthcardPanelName through init instead of taking a prefab.
	/// </summary>
	public UIActivityMonthcardPanelScript(MonthcardCall calls) { init (calls); }
	/// <summary>
	/// Instantiates the given prefab and parents it under the UI camera with DefineChildPosition.
	/// The lookups and button wiring below match init line for line, so a new widget has to be
	/// added in both places.
	/// </summary>
	public UIActivityMonthcardPanelScript(UnityEngine.Object obj, MonthcardCall calls)
	{
        // With a null prefab every field stays null; destroy then only clears references.
        if (obj == null)
	    	return;
			
		gameObject = GameObject.Instantiate(obj) as GameObject;
        PubMethod.DefineChildPosition(gameObject, EldaRaCore.GetIntance().GetUICameraGO());

        Label_Title = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Title");
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Description"); 
        
        Sprite_Left_jihuo = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Left_jihuo");
        Sprite_Right_jihuo = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Right_jihuo");

        Label_Left_DailyGet = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Left_DailyGet");
        Label_Right_DailyGet = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Right_DailyGet");

        Label_Left_DurationTime = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Left_DurationTime");
        Label_Right_DurationTime = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Right_DurationTime");

        Btn_Left_Buy = TGCommonFunc.GetGameObjectByName(this.gameObject, "Btn_Left_Buy");
        Btn_Right_Buy = TGCommonFunc.GetGameObjectByName(this.gameObject, "Btn_Right_Buy");

        Btn_Left_Get = TGCommonFunc.GetGameObjectByName(this.gameObject, "Btn_Left_Get");
        Btn_Right_Get = TGCommonFunc.GetGameObjectByName(this.gameObject, "Btn_Right_Get");

        Obj_Left_have = TGCommonFunc.GetGameObjectByName(this.gameObject, "Sprite_Left_have");
        Obj_Right_have = TGCommonFunc.GetGameObjectByName(this.gameObject, "Sprite_Right_have");

        // Searched under the have-containers because both columns share the child name; a search
        // from the root could return the other column's label.
        Label_Left_YiLing = TGCommonFunc.GetComponentByName<UILabel>(Obj_Left_have, "Label_YiLing");
        Label_Right_YiLing = TGCommonFunc.GetComponentByName<UILabel>(Obj_Right_have, "Label_YiLing");

        Sprite_Left_cost_money_0 = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Left_cost_money_0");
        Sprite_Left_cost_money_1 = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Left_cost_money_1");
        Sprite_Left_cost_money_2 = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Left_cost_money_2");

        Sprite_Right_cost_money_0 = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Right_cost_money_0");
        Sprite_Right_cost_money_1 = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Right_cost_money_1");
        Sprite_Right_cost_money_2 = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Right_cost_money_2");

        Label_Left_allGet = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Left_allGet");
        Label_Right_allGet = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Right_allGet");

        // The left buy button goes to OnClickLeftBtn and the right one to OnClickRightCell. All
        // four buttons play the same sound effect on click.
        TGCommonFunc.AddBtnMsg(Btn_Left_Buy, calls.OnClickLeftBtn, UIButtonMsg.Trigger.OnClick,
            AudioType.AudioEff_SYS_BANGDING);

        TGCommonFunc.AddBtnMsg(Btn_Right_Buy, calls.OnClickRightCell, UIButtonMsg.Trigger.OnClick,
            AudioType.AudioEff_SYS_BANGDING);

        TGCommonFunc.AddBtnMsg(Btn_Left_Get, calls.OnClickLeftGet, UIButtonMsg.Trigger.OnClick,
            AudioType.AudioEff_SYS_BANGDING);

        TGCommonFunc.AddBtnMsg(Btn_Right_Get, calls.OnClickRightGet, UIButtonMsg.Trigger.OnClick,
            AudioType.AudioEff_SYS_BANGDING);
	}

    /// <summary>
    /// Same setup as the prefab constructor, but the instance comes from
    /// PubMethod.GetInstanceGObyPath using the panel path, under the UI camera.
    /// </summary>
    void init(MonthcardCall calls)
    {
        GameObject gameUIcamera = EldaRaCore.GetIntance().GetUICameraGO();        
        this.gameObject = PubMethod.GetInstanceGObyPath(c_ActivityMonthcardPanelName, gameUIcamera);

        Label_Title = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Title");
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Description");

        Sprite_Left_jihuo = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Left_jihuo");
        Sprite_Right_jihuo = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Right_jihuo");

        Label_Left_DailyGet = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Left_DailyGet");
        Label_Right_DailyGet = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Right_DailyGet");

        Label_Left_DurationTime = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Left_DurationTime");
        Label_Right_DurationTime = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Right_DurationTime");

        Btn_Left_Buy = TGCommonFunc.GetGameObjectByName(this.gameObject, "Btn_Left_Buy");
        Btn_Right_Buy = TGCommonFunc.GetGameObjectByName(this.gameObject, "Btn_Right_Buy");

        Btn_Left_Get = TGCommonFunc.GetGameObjectByName(this.gameObject, "Btn_Left_Get");
        Btn_Right_Get = TGCommonFunc.GetGameObjectByName(this.gameObject, "Btn_Right_Get");

        Obj_Left_have = TGCommonFunc.GetGameObjectByName(this.gameObject, "Sprite_Left_have");
        Obj_Right_have = TGCommonFunc.GetGameObjectByName(this.gameObject, "Sprite_Right_have");

        Label_Left_YiLing = TGCommonFunc.GetComponentByName<UILabel>(Obj_Left_have, "Label_YiLing");
        Label_Right_YiLing = TGCommonFunc.GetComponentByName<UILabel>(Obj_Right_have, "Label_YiLing");

        Sprite_Left_cost_money_0 = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Left_cost_money_0");
        Sprite_Left_cost_money_1 = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Left_cost_money_1");
        Sprite_Left_cost_money_2 = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Left_cost_money_2");

        Sprite_Right_cost_money_0 = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Right_cost_money_0");
        Sprite_Right_cost_money_1 = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Right_cost_money_1");
        Sprite_Right_cost_money_2 = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Right_cost_money_2");

        Label_Left_allGet = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Left_allGet");
        Label_Right_allGet = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Right_allGet");


        TGCommonFunc.AddBtnMsg(Btn_Left_Buy, calls.OnClickLeftBtn, UIButtonMsg.Trigger.OnClick,
            AudioType.AudioEff_SYS_BANGDING);

        TGCommonFunc.AddBtnMsg(Btn_Right_Buy, calls.OnClickRightCell, UIButtonMsg.Trigger.OnClick,
            AudioType.AudioEff_SYS_BANGDING);

        TGCommonFunc.AddBtnMsg(Btn_Left_Get, calls.OnClickLeftGet, UIButtonMsg.Trigger.OnClick,
            AudioType.AudioEff_SYS_BANGDING);

        TGCommonFunc.AddBtnMsg(Btn_Right_Get, calls.OnClickRightGet, UIButtonMsg.Trigger.OnClick,
            AudioType.AudioEff_SYS_BANGDING);
    }

	/// <summary>
	/// Repaints every widget from current manager data each time it is called, so calling it again
	/// after the server data changes brings the panel up to date. It does nothing if no instance
	/// exists.
	/// </summary>
	public void show()
	{
		if (this.gameObject == null)
			return;
		
		this.gameObject.SetActive(true);

        // If no Monthcard index entry exists, the title and description keep whatever text they
        // already had.
        SActivityIndexItem activityIndex = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(ActivityType.Monthcard);
        if (activityIndex != null)
        {
            Label_Title.text = activityIndex.title_;
            Label_Description.text = activityIndex.description_;
        }

        // The dictionary is read straight from the manager, not copied. If it is null, both
        // columns keep their previous contents.
        Dictionary<int, MonthcardServerData> tempdata = ActivityMonthcardSysManager.getInstance().m_MonthcardServerData;
        if (tempdata == null)
            return;

        int iTemp = tempdata.Count;
        long Temptime = 0;
        // Walks keys 1 to Count. The Dictionary indexer throws KeyNotFoundException for an absent
        // key, so entries must be stored under consecutive keys starting at 1. A null value ends
        // the loop, and any later entries are not drawn.
        for (int index = 1; index <= iTemp; index++)
        {
            if (tempdata[index] == null)
                break;

            // The entry's id, not its key, picks the column: id 1 fills the left, id 2 the right,
            // and other ids are skipped.
            if (tempdata[index].id == 1)
            {
                //label 每日领取
                Label_Left_DailyGet.text = tempdata[index].daily_getMoney.ToString();

                // Three-digit price, worked for 128: hundreds 128/100 = 1, tens (128%100)/10 = 2,
                // ones 128%10 = 8, so the sprites read 1, 2, 8. A value of 1000 or more gives a
                // hundreds digit above 9, which GetNameByNum turns into an empty sprite name.
                if (tempdata[index].moneyLimit >= 100)
                {
                    Sprite_Left_cost_money_0.gameObject.SetActive(true);
                    Sprite_Left_cost_money_1.gameObject.SetActive(true);
                    Sprite_Left_cost_money_2.gameObject.SetActive(true);

                    int iNum3 = tempdata[index].moneyLimit / 100;

                    int iTemp2 = tempdata[index].moneyLimit % 100;

                    int iNum2 = iTemp2 / 10;
                    int iNum1 = tempdata[index].moneyLimit % 10;

                    // Type 0 selects the left column's "yueka_shuzi1_" digit set.
                    Sprite_Left_cost_money_2.spriteName = GetNameByNum(iNum3, 0);
                    Sprite_Left_cost_money_1.spriteName = GetNameByNum(iNum2, 0);
                    Sprite_Left_cost_money_0.spriteName = GetNameByNum(iNum1, 0);
                }
                else if (tempdata[index].moneyLimit >= 10)
                {
                    Sprite_Left_cost_money_0.gameObject.SetActive(true);
                    Sprite_Left_cost_money_1.gameObject.SetActive(true);
                    Sprite_Left_cost_money_2.gameObject.SetActive(false);

                    int iNum1 = (int)tempdata[index].moneyLimit % 10;
                    int iNum2 = (int)tempdata[index].moneyLimit / 10;

                    Sprite_Left_cost_money_0.spriteName = GetNameByNum(iNum1, 0);
                    Sprite_Left_cost_money_1.spriteName = GetNameByNum(iNum2, 0);
                }
                else
                {
                    Sprite_Left_cost_money_0.gameObject.SetActive(true);
                    Sprite_Left_cost_money_1.gameObject.SetActive(false);
                    Sprite_Left_cost_money_2.gameObject.SetActive(false);

                    Sprite_Left_cost_money_0.spriteName = GetNameByNum(tempdata[index].moneyLimit, 0);
                }

                // Any nonzero state shows the activated sprite and the days left, and hides the
                // buy button. State 1 then shows the claim button, while any other nonzero state
                // shows the claimed total.
                if (tempdata[index].state != 0)
                {
                    Sprite_Left_jihuo.spriteName = "yueka_yijihuo";         //yijihuo
                    // MakePixelPerfect resizes the sprite to the native size of the newly named
                    // image, since the two state images need not match in size.
                    Sprite_Left_jihuo.MakePixelPerfect();

                    // duration is divided by 86400, the number of seconds in a day. Integer
                    // division truncates, so 200000 gives 2 days and anything under 86400 shows 0.
                    Temptime = tempdata[index].duration / 86400;       //剩余时间

                    Label_Left_DurationTime.text = string.Format("剩余{0}天", Temptime);

                    //是否显示领取
                    Btn_Left_Buy.gameObject.SetActive(false); 

                    // Only state 1 offers the claim button; the claimed-total container is hidden
                    // so the two never show together.
                    if (tempdata[index].state == 1)             //显示领取
                    {
                        Obj_Left_have.SetActive(false);
                        Btn_Left_Get.gameObject.SetActive(true); 
                    }
                    else                                        //显示已领取totalGet
                    {
                        // For other nonzero states the claim button is hidden and the cumulative
                        // amount from get_money is shown.
                        Obj_Left_have.SetActive(true);
                        Btn_Left_Get.gameObject.SetActive(false);

                        Label_Left_YiLing.text = "累计已领取";  
                        Label_Left_allGet.text = tempdata[index].get_money.ToString();
                    }
                }
                else
                {
                    // An inactive card shows the "not activated" sprite.
                    Sprite_Left_jihuo.spriteName = "yueka_weijihuo";
                    Sprite_Left_jihuo.MakePixelPerfect();  

                    // An inactive card shows its fixed sustainDays length rather than a countdown.
                    Label_Left_DurationTime.text = string.Format("持续{0}天", tempdata[index].sustainDays);

                    //是否显示领取
                    Btn_Left_Buy.gameObject.SetActive(true);

                    // Both claim widgets are hidden so only the buy button remains.
                    Obj_Left_have.SetActive(false);
                    Btn_Left_Get.gameObject.SetActive(false);
                }
            }
            else if (tempdata[index].id == 2)
            {
                //每日领取
                Label_Right_DailyGet.text = tempdata[index].daily_getMoney.ToString();

                if (tempdata[index].moneyLimit >= 100)
                {
                    Sprite_Right_cost_money_0.gameObject.SetActive(true);
                    Sprite_Right_cost_money_1.gameObject.SetActive(true);
                    Sprite_Right_cost_money_2.gameObject.SetActive(true);

                    int iNum3 = tempdata[index].moneyLimit / 100;

                    int iTemp2 = tempdata[index].moneyLimit % 100;

                    int iNum2 = iTemp2 / 10;
                    int iNum1 = tempdata[index].moneyLimit % 10;

                    // Type 1 selects the right column's "yueka_shuzi2_" digit set.
                    Sprite_Right_cost_money_2.spriteName = GetNameByNum(iNum3, 1);
                    Sprite_Right_cost_money_1.spriteName = GetNameByNum(iNum2, 1);
                    Sprite_Right_cost_money_0.spriteName = GetNameByNum(iNum1, 1);
                }
                else if (tempdata[index].moneyLimit >= 10)
                {
                    Sprite_Right_cost_money_0.gameObject.SetActive(true);
                    Sprite_Right_cost_money_1.gameObject.SetActive(true);
                    Sprite_Right_cost_money_2.gameObject.SetActive(false);

                    int iNum1 = (int)tempdata[index].moneyLimit % 10;
                    int iNum2 = (int)tempdata[index].moneyLimit / 10;

                    Sprite_Right_cost_money_0.spriteName = GetNameByNum(iNum1, 1);
                    Sprite_Right_cost_money_1.spriteName = GetNameByNum(iNum2, 1);
                }
                else
                {
                    Sprite_Right_cost_money_0.gameObject.SetActive(true);
                    Sprite_Right_cost_money_1.gameObject.SetActive(false);
                    Sprite_Right_cost_money_2.gameObject.SetActive(false);

                    Sprite_Right_cost_money_0.spriteName = GetNameByNum(tempdata[index].moneyLimit, 1);
                }
                
                
                if (tempdata[index].state != 0)
                {
                    Sprite_Right_jihuo.spriteName = "yueka_yijihuo";    //yijihuo
                    Sprite_Right_jihuo.MakePixelPerfect();  

                    // Same seconds-to-days truncation as the left column.
                    Temptime = tempdata[index].duration / 86400;       //剩余时间

                    Label_Right_DurationTime.text = string.Format("剩余{0}天", Temptime); 
                    
                    //是否显示领取
                    Btn_Right_Buy.gameObject.SetActive(false); 

                    // Same state split as the left column: 1 shows claim, other nonzero states
                    // show the claimed total.
                    if (tempdata[index].state == 1)     //显示领取
                    {
                        Obj_Right_have.SetActive(false);
                        Btn_Right_Get.SetActive(true);
                    }
                    else
                    {
                        Obj_Right_have.SetActive(true);
                        Btn_Right_Get.SetActive(false);

                        Label_Right_YiLing.text = "累计已领取";
                        Label_Right_allGet.text = tempdata[index].get_money.ToString();
                    }
                }
                else
                {
                    Sprite_Right_jihuo.spriteName = "yueka_weijihuo";
                    Sprite_Right_jihuo.MakePixelPerfect();  

                    Label_Right_DurationTime.text = string.Format("持续{0}天", tempdata[index].sustainDays);

                    //是否显示领取
                    Btn_Right_Buy.gameObject.SetActive(true);

                    Obj_Right_have.SetActive(false);
                    Btn_Right_Get.SetActive(false);
                }
            }
        }

	}

    /// <summary>
    /// Maps one digit and a set selector to a sprite name. Type 0 gives "yueka_shuzi1_&lt;num&gt;"
    /// and any other type gives "yueka_shuzi2_&lt;num&gt;"; for example, (7, 1) returns
    /// "yueka_shuzi2_7". Numbers outside 0 to 9 fall to the default case and return string.Empty.
    /// </summary>
    string GetNameByNum(int num,int type)
    {
        string name = string.Empty;

        switch (num)
        {
            case 0:
                if (type == 0)
                { name = "yueka_shuzi1_0"; }
                else
                { name = "yueka_shuzi2_0"; }
    
                break;
            case 1:
                if (type == 0)
                { name = "yueka_shuzi1_1"; }
                else
                { name = "yueka_shuzi2_1"; }
               
                break;
            case 2:
                if (type == 0)
                { name = "yueka_shuzi1_2"; }
                else
                { name = "yueka_shuzi2_2"; }

                break;
            case 3:
                if (type == 0)
                { name = "yueka_shuzi1_3"; }
                else
                { name = "yueka_shuzi2_3"; }

                break;
            case 4:
                if (type == 0)
                { name = "yueka_shuzi1_4"; }
                else
                { name = "yueka_shuzi2_4"; }

                break;
            case 5:
                if (type == 0)
                { name = "yueka_shuzi1_5"; }
                else
                { name = "yueka_shuzi2_5"; }

                break;
            case 6:
                if (type == 0)
                { name = "yueka_shuzi1_6"; }
                else
                { name = "yueka_shuzi2_6"; }

                break;
            case 7:
                if (type == 0)
                { name = "yueka_shuzi1_7"; }
                else
                { name = "yueka_shuzi2_7"; }

                break;
            case 8:
                if (type == 0)
                { name = "yueka_shuzi1_8"; }
                else
                { name = "yueka_shuzi2_8"; }

                break;
            case 9:
                if (type == 0)
                { name = "yueka_shuzi1_9"; }
                else
                { name = "yueka_shuzi2_9"; }

                break;
            default:
                break;
        }

        return name;
    }

	/// <summary>
	/// Only shows or hides the instance without reloading data; call show to refresh the contents.
	/// </summary>
	public void Enable(bool enable)
	{
		if(this.gameObject!=null)
		{
			this.gameObject.SetActive(enable);
		}
	}

	/// <summary>
	/// Clears the cached widget references, then destroys the instance through Unity's
	/// Object.Destroy. Nulling gameObject makes later show and Enable calls return early instead of
	/// touching a destroyed object.
	/// </summary>
	public void destroy()
	{
        Label_Title=null;
        Label_Description=null;
        Sprite_Left_jihuo=null;
        Sprite_Right_jihuo=null;
        Label_Left_DailyGet=null;
        Label_Right_DailyGet=null;
        Label_Left_DurationTime=null;
        Label_Right_DurationTime=null;
        Btn_Left_Buy=null;
        Btn_Right_Buy=null;
        Obj_Left_have=null;
        Obj_Right_have=null;
        Label_Left_YiLing=null;
        Label_Right_YiLing=null;
        Sprite_Left_cost_money_0=null;
        Sprite_Left_cost_money_1=null;
        Sprite_Left_cost_money_2=null;
        Sprite_Right_cost_money_0=null;
        Sprite_Right_cost_money_1=null;
        Sprite_Right_cost_money_2=null;
        if (gameObject != null)
        {
            UnityEngine.Object.Destroy(gameObject);
            gameObject = null;
        }
        
    }
}
