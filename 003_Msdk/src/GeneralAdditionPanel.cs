/*
 * Builds a popup from the GeneralSys/AdditionPanel prefab that shows one card's stat bonuses for a
 * stage and level, plus either rows for the next step or a max-level marker. The constructor
 * instantiates the prefab under the given parent, caches the labels and the five title effect
 * objects, wires the close button and leaves the panel hidden. Show activates it, plays the open
 * clip, and reads level, max and loyal data from GeneralInitData. Closing plays the close clip and
 * destroys the whole object when the clip ends, so an instance cannot be shown again after it
 * closes.
 */
using UnityEngine;
using System.Collections.Generic;
public class GeneralAdditionPanel
{
    public GameObject gameObject;
    GameObject Btn_Close;
    UILabel hpLabel;
    UILabel phyAtkLabel;
    UILabel magAtkLabel;
    UILabel phyDefLabel;
    UILabel magDefLabel;
    UILabel critLabel;
    UILabel hitLabel;
    UILabel dodgeLabel;
    UISprite titleSprite;
    UILabel NameLabel;
    UILabel LevelLabel;
    GameObject nextInfoObj;
    GameObject maxLvlabel;
    GameObject titleFux1;
    GameObject titleFux2;
    GameObject titleFux3;
    GameObject titleFux4;
    GameObject titleFux5;
    Vector3 pos;
    #region 动画相关
    Animation animation;
    #endregion
    public GeneralAdditionPanel(GameObject go)
    {
        gameObject = PubMethod.GetInstanceGObyPath("GeneralSys/AdditionPanel", go);
        animation = gameObject.GetComponent<Animation>();
        Btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_close");
        hpLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "HpLabel");
        phyAtkLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "PhyAtkLabel");
        magAtkLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "MagAtkLabel");
        phyDefLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "PhyDefLabel");
        magDefLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "MagDefLabel");
        critLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "CritLabel");
        hitLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "HitLabel");
        dodgeLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "DodgeLabel");
        titleSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "TitleSprite");
        NameLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "NameLabel");
        LevelLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "LevelLabel");
        nextInfoObj = TGCommonFunc.GetGameObjectByName(gameObject, "NextInfo");
        maxLvlabel = TGCommonFunc.GetGameObjectByName(gameObject, "MaxLvLabel");
        // The five effect objects are looked up under the title sprite, so TitleSprite has to be
        // found first; a null titleSprite would throw here.
        titleFux1 = TGCommonFunc.GetGameObjectByName(titleSprite.gameObject, "FXU_TitleEffect_1");
        titleFux2 = TGCommonFunc.GetGameObjectByName(titleSprite.gameObject, "FXU_TitleEffect_2");
        titleFux3 = TGCommonFunc.GetGameObjectByName(titleSprite.gameObject, "FXU_TitleEffect_3");
        titleFux4 = TGCommonFunc.GetGameObjectByName(titleSprite.gameObject, "FXU_TitleEffect_4");
        titleFux5 = TGCommonFunc.GetGameObjectByName(titleSprite.gameObject, "FXU_TitleEffect_5");
        TGCommonFunc.AddBtnMsg(Btn_Close, buttonclick, UIButtonMsg.Trigger.OnClick, AudioType.ATN_COMMON_1);
        // Hidden until Show is called; constructing the panel displays nothing.
        gameObject.SetActive(false);
    }
    void buttonclick(GameObject btn)
    {
        if (btn == Btn_Close)
        {
            // Destroy is delayed by the close clip's length so the clip can finish. Once the timer
            // fires, this instance's gameObject is gone, and a new GeneralAdditionPanel is needed
            // to show the panel again.
            animation.Play("FXU_GeneralTeamPane_Addition_Close");
            TimerHelper.SetTimer(() => {
                GameObject.Destroy(gameObject);
            }, animation.GetClip("FXU_GeneralTeamPane_Addition_Close").length);
        }
    }

    public void Show(int stage, int level, GameCard card)
    {
        gameObject.SetActive(true);
        animation.Play("FXU_GeneralTeamPane_Addition_Open");
        // Runs before the card check, so the stage effect shows even when card is null; in that
        // case every label keeps whatever it held.
        ShowTitleFux(stage);
        if (card != null)
        {
            // Stats come from the table row for this stage and level. With no row, the name, level
            // and stat labels and the next-step area are left untouched, but the title sprite and
            // hero name below still update.
            GeneralLevelData data = GeneralInitData.GetInstance().GetLevelDataByStageAndLevel(stage, level);
            if (data != null)
            {
                NameLabel.text = card.card_data_.cardName_;
                LevelLabel.text = level.ToString();
                hpLabel.text = "+" + data.hp.ToString();
                phyAtkLabel.text = "+" + data.phyAttack.ToString();
                magAtkLabel.text = "+" + data.magAttack.ToString();
                phyDefLabel.text = "+" + data.phyDefence.ToString();
                magDefLabel.text = "+" + data.magDefence.ToString();
                critLabel.text = "+" + data.crit.ToString();
                hitLabel.text = "+" + data.hit.ToString();
                dodgeLabel.text = "+" + data.dodge.ToString();
                int outStage = 0, outLvl = 0;
                // GetMaxInfo returns the top level and writes the top stage to outStage; outLvl is
                // not read. Example: with outStage 5 and maxLevel 10, stage 3 level 9 shows the
                // next-step rows, and stage 3 level 10 shows the max marker.
                int maxLevel = GeneralInitData.GetInstance().GetMaxInfo(out outStage, out outLvl);
                if (stage <= outStage && level < maxLevel)
                {
                    List<GeneralNextInfo> lis = GeneralInitData.GetInstance().GetNextInfoById(data.id);
                    // When the next-info list is null, neither the rows nor the max marker is
                    // toggled, so both keep their earlier state.
                    if (lis != null)
                    {
                        maxLvlabel.SetActive(false);
                        nextInfoObj.SetActive(true);
                        // Every row is hidden first so rows from an earlier Show don't linger.
                        // Then only the first lis.Count rows are enabled, so the prefab must hold
                        // at least that many children.
                        for (int i = 0; i < nextInfoObj.transform.childCount; i++)
                        {
                            nextInfoObj.transform.GetChild(i).gameObject.SetActive(false);
                        }
                        for (int i = 0; i < lis.Count; i++)
                        {
                            nextInfoObj.transform.GetChild(i).gameObject.SetActive(true);
                            UILabel addition = TGCommonFunc.GetComponentByName<UILabel>(nextInfoObj.transform.GetChild(i).gameObject, "additionLabel");
                            UILabel nextLevel = TGCommonFunc.GetComponentByName<UILabel>(nextInfoObj.transform.GetChild(i).gameObject, "NextLabel");
                            UISprite additionIcon = TGCommonFunc.GetComponentByName<UISprite>(nextInfoObj.transform.GetChild(i).gameObject, "NextAdditionIcon");
                            addition.text = lis[i].infoName;
                            additionIcon.spriteName = lis[i].icon;
                            nextLevel.text = "+" + lis[i].num.ToString();
                        }
                    }
                }
                else
                {
                    nextInfoObj.SetActive(false);
                    maxLvlabel.SetActive(true);
                }
            }
            GeneralLoyalData vipData = GeneralInitData.GetInstance().GetLoyalDataByID(stage);
            if(vipData != null)
            {
                // Sex 1 picks the male title sprite and sex 2 the famale field; any other value
                // leaves the sprite as it was.
                if(card.card_data_.card_sex_ == 1)
                {
                    titleSprite.spriteName = vipData.male;
                }
                else if(card.card_data_.card_sex_ == 2)
                {
                    titleSprite.spriteName = vipData.famale;
                }
            }
            //主角id写死，特殊处理
            if(card.card_data_.card_sid_ == 1990 || card.card_data_.card_sid_ == 1991
                || card.card_data_.card_sid_ == 1992 || card.card_data_.card_sid_ == 1993)
            {
                // For these four card ids the label shows the player's own name, overriding the
                // card name set above. This also happens when no level row was found.
                NameLabel.text = GameClient.game_client_.player_.playerName_;
            }
        }
    }

    void ShowTitleFux(int stage)
    {
        // All five effects are switched off first so at most one shows; stages outside 1 to 5 end
        // with none visible.
        titleFux1.SetActive(false);
        titleFux2.SetActive(false);
        titleFux3.SetActive(false);
        titleFux4.SetActive(false);
        titleFux5.SetActive(false);
        switch (stage)
        {
            case 1:
                titleFux1.SetActive(true);
                break;
            case 2:
                titleFux2.SetActive(true);
                break;
            case 3:
                titleFux3.SetActive(true);
                break;
            case 4:
                titleFux4.SetActive(true);
                break;
            case 5:
                titleFux5.SetActive(true);
                break;
            default:
                break;

        }
    }

    
}
