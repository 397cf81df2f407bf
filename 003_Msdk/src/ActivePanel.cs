/*
 * Builds one row per ActiveItemData in the RowTable grid, showing progress text, a description and
 * either a gem icon or a lock. Rows that are finished but not yet seen play an unlock animation
 * and effects, staggered by timers, and are then remembered in SoulSysPredefine.m_ActiveStateDic
 * and in PlayerPrefs so later calls show them without animation. The constructor must run first to
 * find the panel, grid and button, and SetData rebuilds every row on each call. The button passes
 * (100, false) to the callback only when every row is finished.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class ActivePanel
{
    GameObject m_ui;
    UIGrid m_items;
    /// <summary>
    /// Both maps key a stagger index to a TimerHelper timer id, so a later SetData can kill a
    /// still-pending timer for the same index before storing the new one.
    /// </summary>
    Dictionary<int,int> fxuIds = new Dictionary<int,int>();
    Dictionary<int,int> animIds = new Dictionary<int,int>();
    GameObject m_btn;
    Action<int,bool> m_call;
    public ActivePanel(GameObject parent, Action<int,bool> call)
    {
        m_call = call;
        m_ui = TGCommonFunc.GetGameObjectByName(parent, "ActivePanel");
        m_items = TGCommonFunc.GetComponentByName<UIGrid>(m_ui, "RowTable");
        m_btn = TGCommonFunc.GetGameObjectByName(m_ui, "Btn_Active");
    }

    /// <summary>
    /// Clears the old rows, then builds new ones. The id selects both the in-memory seen-flags
    /// array and the PlayerPrefs key prefix.
    /// </summary>
    public void SetData(List<ActiveItemData> datas,int id)
    {
        if (m_items == null )
            return;
        int count = m_items.transform.childCount;
        if(count != 0)
        {
            for (int i = 0; i < count; i++)
            {
                GameObject.Destroy(m_items.transform.GetChild(i).gameObject);
            }
        }
        
        bool acitveFinishi = true;
        int k = 0;
        if(datas != null)
        {
            // The flags array is created once per id and sized to the list count at that moment.
            if (!SoulSysPredefine.m_ActiveStateDic.ContainsKey(id))
            {
                SoulSysPredefine.m_ActiveStateDic.Add(id, new bool[datas.Count]);
            }
            for (int i = 0; i < datas.Count; i++)
            {
                bool finish = datas[i].m_finish;
                GameObject item = PubMethod.GetInstanceGobyPrefab((GameObject)SoulSys.m_ObjDic["PlayerSys/SoulSys/Row_Item"], m_items.gameObject);
                m_items.repositionNow = true;
                item.name = i.ToString();
                UISprite itemLock = TGCommonFunc.GetComponentByName<UISprite>(item, "Sprite_Lock");
                GameObject itemFinish = TGCommonFunc.GetGameObjectByName(item, "Sprite_Finish");
                itemFinish.SetActive(false);
                UILabel labelFinish = TGCommonFunc.GetComponentByName<UILabel>(item, "LabelFinish");
                UILabel labelDes = TGCommonFunc.GetComponentByName<UILabel>(item, "Label_Des");

                GameObject fxu1 = TGCommonFunc.GetGameObjectByName(item, "FXU_UnLock_Light");
                GameObject fxu3 = TGCommonFunc.GetGameObjectByName(itemFinish, "FXU_UnLock_Finish");
                Animation anim = item.GetComponent<Animation>();
                if(fxu1 != null)
                {
                    fxu1.SetActive(false);
                }
                if(fxu3 != null)
                {
                    fxu3.SetActive(false);
                }
                GameObject fxu2 = TGCommonFunc.GetGameObjectByName(itemLock.gameObject, "FXU_Light");
                if(fxu2 != null)
                {
                    fxu2.SetActive(false);
                }
                // A negative current value shows a fixed label instead of a number: -1 with limit
                // 3 gives that label followed by "/3", while 2 with limit 5 gives "2/5".
                labelFinish.text = string.Format("{0}/{1}", datas[i].m_curValue >= 0 ? datas[i].m_curValue.ToString() : "通关", datas[i].m_limitValue);
                labelDes.text = datas[i].m_des;
                GameObject bgObj = TGCommonFunc.GetGameObjectByName(itemLock.gameObject, "BG");
                // A single unfinished row is enough to block the button's callback.
                if (!finish)
                    acitveFinishi = false;
                // Finished row i uses a one-based gem sprite, so i = 2 gives "spirit_gem_3".
                string iconStr = finish ? "spirit_gem_" + (i + 1) : "lock";
                bgObj.SetActive(finish);
                if (finish)
                {
                    // The PlayerPrefs key is id and i concatenated, so id 12 and row 3 give "123".
                    // A row flagged here is shown in its final state at once.
                    if (SoulSysPredefine.m_ActiveStateDic[id][i] || PlayerPrefs.HasKey(string.Format("{0}{1}",id, i)))
                    {
                        itemFinish.SetActive(true);
                        itemLock.spriteName = iconStr;
                        if (fxu2 != null) fxu2.SetActive(true);
                    }
                    else
                    {
						// k counts only newly finished rows in this call. The first one (index 0)
						// animates immediately, and each later one waits 0.5 × index seconds, so
						// the third new row fires after 1.0 s.
						int index = k++;
                        if (index <= 0)
                        {
                            itemLock.spriteName = iconStr;
                            itemFinish.SetActive(true);
                            if(anim != null)     
                                anim.CrossFade("FXU_Soultype_ActivePanel");
                            if(fxu1 != null)
                            {
                                fxu1.SetActive(true);
                            }
                            if(fxu2 != null)
                            {
                                fxu2.SetActive(true);
                            }
                            if (fxu2 != null && fxu3 != null)
                            {
                                fxu3.SetActive(true);
                            }
                        }
                        else
                        {
                          
                            // Icon, BG and finish sprite stay hidden until this timer runs
                            // PlayAni.
                            int id1 = TimerHelper.SetTimer(()=> {
                                PlayAni(index,itemFinish.gameObject, anim, itemLock, iconStr);
                            },0.5f*index);
                            int id2 = TimerHelper.SetTimer(() => {
                                PlayFxu( fxu1,fxu2,fxu3, index);
                            }, 0.5f * index);
                            // If a timer id already exists for this index, it is killed first, so
                            // only the newest schedule for that index remains.
                            if (!animIds.ContainsKey(index))
                            {
                                animIds.Add(index,id1);
                            }else
                            {
                                if (animIds[index] != -1) TimerHelper.KillTimer(animIds[index]);
                                animIds[index] = id1;
                            }
                            if (!fxuIds.ContainsKey(index))
                            {
                                fxuIds.Add(index,id2);
                            }
                            else
                            {
                                if (fxuIds[index] != -1) TimerHelper.KillTimer(fxuIds[index]);
                                fxuIds[index] = id2;
                            }
                        }
                        // Persisting the key keeps this row from animating again in later calls or
                        // sessions.
                        PlayerPrefs.SetInt(string.Format("{0}{1}", id, i), 1);
                    }
                }
                SoulSysPredefine.m_ActiveStateDic[id][i] = true;
            }
            // The handler is rebound on each call and captures this call's acitveFinishi value.
            TGCommonFunc.ChangeBtnMsg(m_btn, (GameObject btn) =>
            {
                if(!acitveFinishi)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("条件不足");
                    return;
                }
                m_call(100,false);
            },UIButtonMsg.Trigger.OnClick, AudioType.BtnClick);
        }
    }

    /// <summary>
    /// This is the delayed effect step. It enables whichever effect objects exist, then kills the
    /// timer recorded for indexId.
    /// </summary>
    void PlayFxu(GameObject fxu1,GameObject fxu2,GameObject fxu3,int indexId)
    {
        if (fxu1 != null)fxu1.SetActive(true);
        if (fxu2 != null) fxu2.SetActive(true);
        if (fxu3 != null) fxu3.SetActive(true);
        if (fxuIds.ContainsKey(indexId))
        {
            TimerHelper.KillTimer(fxuIds[indexId]);
        }
    }

    /// <summary>
    /// This is the delayed visual step. It applies the gem sprite, shows the BG child, starts the
    /// unlock animation, shows the finish sprite, and then kills the timer recorded for id.
    /// </summary>
    void PlayAni(int id, GameObject sprite, Animation anim, UISprite icon, string iconStr)
    {
        if (icon != null)
        {
            icon.spriteName = iconStr;
            GameObject bg = TGCommonFunc.GetGameObjectByName(icon.gameObject, "BG");
            bg.SetActive(true);
        }
        if (anim != null) anim.CrossFade("FXU_Soultype_ActivePanel");
        if (sprite != null) sprite.SetActive(true);
        if (animIds.ContainsKey(id))
        {
            TimerHelper.KillTimer(animIds[id]);
        }
    }
    /// <summary>
    /// Does nothing if the panel object was not found in the constructor.
    /// </summary>
    public void SetActive(bool active)
    {
        if(m_ui != null)
            m_ui.SetActive(active);
    }

    /// <summary>
    /// Destroys the whole panel hierarchy, including its rows.
    /// </summary>
    public void DestroyPanel()
    {
        if (m_ui != null)
            GameObject.Destroy(m_ui);
    }
}
