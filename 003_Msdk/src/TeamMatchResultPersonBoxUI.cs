/*
 * Drives one player's box on a team match result screen, with two views: an info view showing item
 * slots and MVP and killer marks, and a damage view with a bar that fills to Damage over
 * MaxDamage. The constructor finds the child objects by name and wraps three item slots. SetData
 * stores the data, activates the box and fills the player box, damage text and items. Show then
 * switches view, and in the damage view a coroutine on the bar's widget animates the fill. SetData
 * has to run before Show, because the marks and the bar read the stored data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeamMatchResultPersonBoxUI
{
    /// <summary>
    /// The fill runs in 50 equal steps with 0.04 s between them, so a full animation takes about 50
    /// × 0.04 = 2 seconds plus frame time.
    /// </summary>
    private const int m_deltaNum = 50;
    private const float m_perWaitTime = 0.04f;
    
    private GameObject m_boxGO;

    private MatchPersonBoxUI m_personBox;
    private GameObject m_mvpGO;
    private GameObject m_killerGO;
    private GameObject m_damageGO;
    private UIWidget m_damageWidget;
    private UISlider m_damageSlider;
    private UILabel m_damageCountLabel;
    private GameObject m_itemGO;
    private List<ItemNormalUI> m_itemList;

    private TeamMatchResultPersonData m_personData;

    public TeamMatchResultPersonBoxUI(GameObject boxGO)
    {
        m_boxGO = boxGO;
        m_personBox = new MatchPersonBoxUI(boxGO);
        m_mvpGO = TGCommonFunc.GetGameObjectByName(m_boxGO, "Sprite_MVP");
        m_killerGO = TGCommonFunc.GetGameObjectByName(m_boxGO, "Sprite_Killer");
        m_damageGO = TGCommonFunc.GetGameObjectByName(m_boxGO, "DataBox");
        m_damageWidget = m_damageGO.GetComponent<UIWidget>();
        m_damageSlider = m_damageGO.GetComponent<UISlider>();
        m_damageCountLabel = TGCommonFunc.GetComponentByName<UILabel>(m_damageGO, "Label_Damage");
        m_itemGO = TGCommonFunc.GetGameObjectByName(m_boxGO, "ItemBox");

        m_itemList = new List<ItemNormalUI>();
        // The slots are found as Button_Item0, Button_Item1 and Button_Item2 under ItemBox.
        for (int i = 0; i < 3; i++)
        {
            GameObject itemGo = TGCommonFunc.GetGameObjectByName(m_itemGO, "Button_Item" + i);
            ItemNormalUI itemUI = new ItemNormalUI(itemGo);
            m_itemList.Add(itemUI);
        }
    }

    public void SetData(TeamMatchResultPersonData personData)
    {
        m_personData = personData;
        m_boxGO.SetActive(true);
        m_personBox.SetData(personData.PersonData);
        m_damageCountLabel.text = personData.Damage.ToString();
        // Every slot is hidden first and only refilled if data exists for it. With 2 items, slot 2
        // stays hidden, and items past the third are never shown.
        for (int i = 0; i < m_itemList.Count; i++)
        {
            m_itemList[i].Hide();
            if (i < m_personData.ItemList.Count)
            {
                m_itemList[i].Show(m_personData.ItemList[i], string.Empty);
            }
        }
    }

    public void Hide()
    {
        m_boxGO.SetActive(false);
    }

    public void Show(bool isDamage)
    {
        if (isDamage) 
        {
            ShowDamage();
        }
        else
        {
            ShowInfo();
        }
    }

    private void ShowInfo()
    {
        OprHideShow(true);
    }

    private void ShowDamage()
    {
        OprHideShow(false);
        if (m_personData != null)
        {
            // StartCoroutine only works on an active object, so an inactive bar gets its final
            // value at once. With MaxDamage 0, the bar keeps whatever value it had.
            if (m_damageWidget.gameObject.activeInHierarchy)
            {
                m_damageWidget.StartCoroutine(DamageEnumerator());
            }
            else
            {
                if (m_personData.MaxDamage > 0)
                {
                    float percent = m_personData.Damage / (float)m_personData.MaxDamage;
                    m_damageSlider.value = percent;
                }
            }
        }
    }

    public IEnumerator DamageEnumerator() {
        // Yielding a plain value waits one frame before the fill starts.
        yield return 1;
        float percent = 0;
        if (m_personData.MaxDamage > 0)
        {
            percent = m_personData.Damage / (float)m_personData.MaxDamage;
        }
        m_damageSlider.value = 0;
        // For Damage 300 and MaxDamage 1200, percent is 0.25 and each of the 50 steps adds 0.005.
        float perAdd = percent / m_deltaNum;
        if (percent > 0)
        {
            for (int i = 0; i < m_deltaNum; i++)
            {
                m_damageSlider.value += perAdd;
                yield return new WaitForSeconds(m_perWaitTime);
            }
        }
        // Setting the exact value at the end removes the float drift from adding 50 steps, and it
        // also covers percent 0, where the loop is skipped.
        m_damageSlider.value = percent;
    }

    private void OprHideShow(bool isInfo)
    {
        if (!isInfo) 
        {
            // Stopping the running coroutine before the damage view restarts it keeps two fill
            // animations from adding to the same bar.
            m_damageWidget.StopAllCoroutines();
        }
        
        m_damageGO.SetActive(!isInfo);
        m_itemGO.SetActive(isInfo);

        if (m_personData != null)
        {
            // The marks show only in the info view, and only when the data flags them.
            m_mvpGO.SetActive(m_personData.IsMvp && isInfo);
            m_killerGO.SetActive(m_personData.IsKiller && isInfo);
        }
    }
}

public class TeamMatchResultPersonData 
{
    public MatchPersonBoxData PersonData = new MatchPersonBoxData();
    public List<ItemNormalData> ItemList = new List<ItemNormalData>();
    public bool IsMvp;
    public bool IsKiller;
    public int MaxDamage;
    public int Damage;
}
