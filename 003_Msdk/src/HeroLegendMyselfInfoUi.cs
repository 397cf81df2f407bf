/*
 * Shows the player's own summary card: name, fight number, best score and a flaunt button.
 * Clicking that button is forwarded as OnFlaunt. HeroLegendMyselfInfoData carries the values, and
 * SetPos places the card relative to a world point.
 */
using UnityEngine;

public class HeroLegendMyselfInfoUI
{
    private GameObject m_root;
    private UILabel Label_Name;
    private UISpriteLabel SpriteLabel_FightNum;
    private UILabel Label_TheBestScore;
    private GameObject Btn_Flaunt;
    private GameObject FightNum;

    public HeroLegendMyselfInfoUI(GameObject parent, IHeroLegendSysCallback callback)
    {
        m_root = PubMethod.GetInstanceGObyPath("HeroLegendSys/HeroLegendMyselfInfo", parent);
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Name");
        SpriteLabel_FightNum = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_root, "SpriteLabel_FightNum");
        Label_TheBestScore = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_TheBestScore");
        Btn_Flaunt = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Flaunt");
        FightNum = TGCommonFunc.GetGameObjectByName(m_root, "FightNum");
        TGCommonFunc.AddBtnMsg(Btn_Flaunt, (GameObject gg) => callback.OnFlaunt());
    }

    public void Destroy()
    {
        if (m_root != null)
        {
            GameObject.Destroy(m_root);
            m_root = null;
        }
    }

    /// <summary>
    /// A null data argument leaves the card unchanged.
    /// </summary>
    public void SetData(HeroLegendMyselfInfoData data)
    {
        if (data != null)
        {
            Label_Name.text = data.name;
            SpriteLabel_FightNum.text = data.fightNum.ToString();
            Label_TheBestScore.text = data.theBestScore;
            Btn_Flaunt.SetActive(data.showFlauntBtn);
            // The fight number is moved up to y=11 when a best-score text is shown and down to
            // y=-2 when it is empty. The check reads the label after it has been set, so a null
            // score also gives -2.
            FightNum.transform.localPosition = new Vector3(FightNum.transform.localPosition.x, !string.IsNullOrEmpty(Label_TheBestScore.text) ? 11 : -2, FightNum.transform.localPosition.z);
        }
    }

    public void SetPos(Vector3 pos)
    {
        m_root.transform.position = pos;
        // The card is first placed at the world position, then lowered 60 units along y in its
        // parent's local space.
        m_root.transform.localPosition += new Vector3(0, -60, 0);
    }
}

public class HeroLegendMyselfInfoData
{
    public string name;
    public int fightNum;
    public string theBestScore;
    public bool showFlauntBtn;
}
