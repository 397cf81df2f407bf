/*
 * Drives the chapter letter popup: setData fills it from chapter data and shows it, and any of its
 * three buttons hides it again. The close buttons only advance the guide; the fight button also
 * checks the letter's end field on the server and, when that field is opened, sends the
 * chapter-letter-enter event. Every click finally sends the show-circle event. The letter shows
 * either a completed stamp or the fight button, never both.
 */
using UnityEngine;
using static GameClient;

public class UIFightFieldLetterScript
{
    private UIButton Button_CloseBg;
    private UIButton Button_Close;
    private UIButton Button_Fight;
    private UITexture Texture_Letter;
    private UILabel Label_LetterTitle;
    private UILabel Label_Letter;
    private UILabel Label_LetterSender;
    private UISprite Sprite_Complete;

    private FightFieldChapterData data;
    private bool completed;

    public GameObject gameObject;

    public UIFightFieldLetterScript(GameObject obj)
    {
        init(obj);
    }

    private void init(GameObject obj)
    {
        gameObject = obj;
        Button_CloseBg = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_CloseBg");
        Button_Close = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Close");
        Button_Fight = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Fight");
        Texture_Letter = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Letter");
        Label_LetterTitle = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_LetterTitle");
        Label_Letter = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Letter");
        Label_LetterSender = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_LetterSender");
        Sprite_Complete = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Complete");

        TGCommonFunc.AddBtnMsg(Button_Close.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_CloseBg.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_Fight.gameObject, buttonClick);

        // The popup starts hidden; setData shows it.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The popup is hidden before any branch runs.
    /// </summary>
    private void buttonClick(GameObject btn)
    {
        gameObject.SetActive(false);

        if (btn == Button_Close.gameObject || btn == Button_CloseBg.gameObject)
        {
            GuideSys.GetInstance().ExcuteNextGuide();
        }
        else if (btn == Button_Fight.gameObject)
        {
            byte ret = 0;
            byte starNum = 0;
            int state = 0;
            int boxState = 0;
            // Needs setData to have run first, since the field id comes from the stored chapter
            // data.
            game_client_.getUserFieldData(data.letterEndFieldId, ref ret, ref starNum, ref state, ref boxState);
            EFieldOpenState fieldState = (EFieldOpenState)state;
            // Only an opened end field sends the enter event; the guide advances in every case.
            if (fieldState == EFieldOpenState.FIELD_OPEN_STATE_OPENED)
            {
                GameEvent evt = new GameEvent();
                evt.EvtType = EventMainType.SystemMessageEvent;
                evt.Para = FightFieldMapSys.CHAPTER_LETTER_ENTER;
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
            }
            GuideSys.GetInstance().ExcuteNextGuide();
        }

        // Sent after every button, including the close buttons.
        GameEvent evt1 = new GameEvent();
        evt1.EvtType = EventMainType.SystemMessageEvent;
        evt1.Para = FightFieldMapSys.SHOW_CIRCLE;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt1);
    }

    public void setData(FightFieldChapterData _data, bool passed)
    {
        gameObject.SetActive(true);
        data = _data;
        completed = passed;
        refresh();
    }

    /// <summary>
    /// Both widgets are switched on first, then set from completed so exactly one stays visible.
    /// </summary>
    private void refresh()
    {
        Sprite_Complete.gameObject.SetActive(true);
        Button_Fight.gameObject.SetActive(true);

		Texture_Letter.mainTexture = null;
		Texture_Letter.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>("FightFieldSysTexture/" + data.letterBgImg);
        Button_Fight.GetComponentInChildren<UILabel>().text = data.letterButtonTitle;
        Label_LetterTitle.text = data.letterTitle;
        Label_Letter.text = data.letterContent;
        Label_LetterSender.text = data.letterSender;
        Sprite_Complete.gameObject.SetActive(completed);
        Button_Fight.gameObject.SetActive(!completed);
    }

    /// <summary>
    /// Drops references only; the popup's GameObject is not destroyed here.
    /// </summary>
    public void Destory()
    {
        Button_CloseBg = null;
        Button_Close = null;
        Button_Fight = null;
        Texture_Letter = null;
        Label_LetterTitle = null;
        Label_Letter = null;
        Label_LetterSender = null;
        Sprite_Complete = null;

        data = null;
        gameObject = null;
    }
}
