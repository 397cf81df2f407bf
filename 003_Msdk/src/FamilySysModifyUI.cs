/*
 * Runs two editing dialogs for the family, one for the family name and one for its notice. The
 * constructor binds the close, background and cancel buttons of both dialogs to SetActive(false)
 * and both submit buttons to OnSubmit, reads the rename cost once and hides both dialogs.
 * SetActive records a type in m_type that chooses which dialog shows and what it is filled with.
 * OnSubmit reads that same m_type to pick the field to check and the command to send, then hides
 * the dialogs.
 */
using App;
using Family.FamilySysChamber;
using EVDEFEN.MarqueeSys;
using UnityEngine;

public class FamilySysModifyUI
{
    GameObject m_nameUi;
    GameObject m_noticeUi;
    UIInput m_inputName;
    UILabel m_labelName;

    UIInput m_inputNotice;
    UILabel m_labelNotice;
    int m_type;
    UILabel m_costLabel;
    /// <summary>
    /// Read once in the constructor, so a later change to the global value is not seen by this
    /// instance.
    /// </summary>
    private double costCount;
    public FamilySysModifyUI(GameObject namego, GameObject noticego)
    {
        m_nameUi = namego;
        m_noticeUi = noticego;
        GameObject costgo = TGCommonFunc.GetGameObjectByName(m_nameUi, "CostGo");
        m_costLabel = TGCommonFunc.GetComponentByName<UILabel>(costgo, "Label_cost");

		GameObject btn = TGCommonFunc.GetGameObjectByName(m_nameUi, "Btn_CloseBg");
		TGCommonFunc.AddBtnMsg(btn, (go) =>
		{
			this.SetActive(false);
		});
		btn = TGCommonFunc.GetGameObjectByName(m_nameUi, "Btn_Close");
		TGCommonFunc.AddBtnMsg(btn, (go) =>
		{
			this.SetActive(false);
		});
		GameObject submitBtn = TGCommonFunc.GetGameObjectByName(m_nameUi, "Button_Submit");
		TGCommonFunc.AddBtnMsg(submitBtn, OnSubmit);
		GameObject cancelBtn = TGCommonFunc.GetGameObjectByName(m_nameUi, "Button_Cancel");
		TGCommonFunc.AddBtnMsg(cancelBtn, (go) =>
		{
			this.SetActive(false);
		});

		m_inputName = TGCommonFunc.GetComponentByName<UIInput>(m_nameUi, "Input_Info");
		m_labelName = TGCommonFunc.GetComponentByName<UILabel>(m_inputName.gameObject, "Label");

		btn = TGCommonFunc.GetGameObjectByName(m_noticeUi, "Btn_CloseBg");
		TGCommonFunc.AddBtnMsg(btn, (go) =>
		{
			this.SetActive(false);
		});
		btn = TGCommonFunc.GetGameObjectByName(m_noticeUi, "Btn_Close");
		TGCommonFunc.AddBtnMsg(btn, (go) =>
		{
			this.SetActive(false);
		});
		submitBtn = TGCommonFunc.GetGameObjectByName(m_noticeUi, "Button_Submit");
		TGCommonFunc.AddBtnMsg(submitBtn, OnSubmit);
		cancelBtn = TGCommonFunc.GetGameObjectByName(m_noticeUi, "Button_Cancel");
		TGCommonFunc.AddBtnMsg(cancelBtn, (go) =>
		{
			this.SetActive(false);
		});

		m_inputNotice = TGCommonFunc.GetComponentByName<UIInput>(m_noticeUi, "Input_Info");
		m_labelNotice = TGCommonFunc.GetComponentByName<UILabel>(m_inputNotice.gameObject, "Label");
        costCount = EldaRaCore.GetIntance().getGlobalVar("GV_FAMILY_RENAME_COST");

		m_nameUi.SetActive(false);
		m_noticeUi.SetActive(false);
    }

	public void SetActive(bool active, int type = 0)
	{
		m_type = type;
        // m_type is overwritten on every call, so SetActive(false) resets it to 0; for types 1 and
        // 2, visibility follows the type alone, and e.g. SetActive(false, 1) still shows the
        // notice dialog.
        m_nameUi.SetActive(m_type == 2);
        m_noticeUi.SetActive(m_type == 1);
        
		if (type == 1)
        {
            m_inputNotice.characterLimit = 100;
            if (GameClient.game_client_.family_data_ != null)
            {
                // The stored notice goes through StringPackageFunc with false, while OnSubmit
                // passes true before sending.
                string text = FamilyChamberPredefine.StringPackageFunc(false, GameClient.game_client_.family_data_.notice_);
                m_inputNotice.value = text;
            }
            // An empty notice or the literal "null_" counts as no notice and is replaced by the
            // placeholder text.
            if (string.IsNullOrEmpty(m_inputNotice.value) || m_inputNotice.value == "null_")
            {
                m_inputNotice.text = "点击这里输入军团誓言";
                m_inputNotice.value = string.Empty;
                m_labelNotice.multiLine = true;
            }
        }
		else if (type == 2)
        {
	        double money = GameClient.game_client_.player_.money_;
	        // The first colour means the player can afford the cost and the second means they
	        // cannot; e.g. cost 500 and money 300 give "[ff3a68]500/300[-]".
	        var colorStr = money >= costCount ? "ffe957" : "ff3a68";
	        var costText = string.Format("[{0}]{1}/{2}[-]", colorStr, costCount, money);
	        if (m_costLabel != null)
	        {
	            m_costLabel.text = costText;
	        }
	        
            m_inputName.characterLimit = 12;
            if (GameClient.game_client_.family_data_ != null)
                m_inputName.value = GameClient.game_client_.family_data_.family_name_;
            if (string.IsNullOrEmpty(m_inputName.value))
            {
                m_labelName.text = "点击这里输入军团名称";
                m_labelName.multiLine = false;
            }
        }
        else
        {
            // Any other type hides both dialogs when active is false and shows both when it is
            // true.
            m_nameUi.SetActive(active);
            m_noticeUi.SetActive(active);
        }
	}

	void OnSubmit(GameObject go)
	{
        string gmcmd = string.Empty;
        string contentValue = string.Empty;
        if (m_type == 1)
        {
            contentValue = m_inputNotice.value;
            gmcmd = "familySetNotice ";
        }
        else if (m_type == 2)
        {
            // Only the name is checked for emptiness; an empty notice is still sent.
            if (string.IsNullOrEmpty(m_inputName.value))
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("军团名称不能为空！");
                return;
            }
            string content = m_inputName.value;
            // stringFilter takes the name by ref, so the text sent is the name as the filter
            // leaves it, and any nonzero result rejects it.
            int ret = GameClient.game_client_.stringFilter(ref content);
            if (ret != 0)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("军团名称含有非法字符，请重新输入！");
                return;
            }
        	gmcmd = "familySetName ";
            contentValue = content;
        }
        contentValue = FamilyChamberPredefine.StringPackageFunc (true, contentValue);
        // Here only codes 2 and 3 stop the send, so a notice that gets another nonzero code still
        // goes out.
        var errorCode = GameClient.game_client_.stringFilter(ref contentValue);
        if (errorCode == 2)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("含有非法字符！");
            return;
        }
        if (errorCode == 3)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("含有屏蔽字！");
            return;
        }
        // A non-empty result is the message to show; an empty result means the content passed.
        string errorStr = PubMethod.CheckNameSpecialChar(contentValue);
        if (!string.IsNullOrEmpty(errorStr))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(errorStr);
            return;
        }
		// The command word ends with a space, giving e.g. "familySetName " followed by the
		// packaged name.
		gmcmd += contentValue;
		EldaRaCore.HandleGMCmd(gmcmd);

		this.SetActive(false);
	}
    public void Destory()
    {
        // Clears the references that SetActive uses, so SetActive must not be called afterwards.
        m_nameUi = null;
        m_noticeUi = null;
        m_inputName = null;
        m_labelName = null;
    }
}
