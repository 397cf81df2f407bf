/*
 * Drives a prefab panel for editing a family's join limit, made of a limit type, a level and an
 * auto-join toggle that are sent together as one command. The constructor instantiates the panel
 * hidden and binds its buttons; SetData shows it and seeds m_curType, m_curLev and the toggle,
 * which the arrow buttons then change. Holding a level arrow runs a 0.2 s repeating timer that
 * calls ChangeLev until release or until a bound is hit, and a timer id of -1 means no timer runs.
 * Confirm sends the values and hides the panel; back and deny only hide it.
 */
using System;
using System.Collections.Generic;
using App;
using UnityEngine;

namespace Family.FamilySysChamber
{
    public class LimitLevPanel
    {
        /// <summary>
        /// Upper bound for m_curLev; ChangeLev clamps at it and stops the increment timer.
        /// </summary>
        const int LevMax = 90;
        /// <summary>
        /// Highest type that ChangeType cycles to, so stepping only alternates between 0 and 1;
        /// type 2 appears only when SetData passes it.
        /// </summary>
        const int TypeMax = 1;
        private GameObject m_go;
        private UILabel m_familyType;
        private UILabel m_curLevLimit;
        private int m_curLev = 1;
        private int m_curType;
        private int m_levAddTimerId = -1;
        private int m_levSubtractionTimerId = -1;
        private UIToggle m_toggle;
        
        /// <summary>
        /// Display text per limit type: 0 lets anyone join, 1 is a level limit, 2 is a combat-power
        /// limit.
        /// </summary>
        private Dictionary<int, string> m_typeDic = new Dictionary<int, string>()
        {
            {0, "允许任何人加入"},
            {1, "等级限制"},
            {2, "战斗力限制"}
        };

        public LimitLevPanel(UnityEngine.Object go, GameObject parent)
        {
            // A null prefab or a failed cast returns early with nothing bound and m_go null.
            if (go == null)
            {
                return;
            }
            m_go = GameObject.Instantiate(go) as GameObject;
            if (m_go == null)
            {
                return;
            }
            PubMethod.DefineChildPosition(m_go, parent);
            m_go.name = go.name;
            m_go.SetActive(false);
            m_familyType = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label_type");
            m_curLevLimit = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label_lev");
            GameObject button = TGCommonFunc.GetGameObjectByName(m_go, "Btn_Back");
            TGCommonFunc.AddBtnMsg(button, (GameObject btnGo)=>
            {
                HidePanel();
            });
            button = TGCommonFunc.GetGameObjectByName(m_go, "Btn_deny");
            TGCommonFunc.AddBtnMsg(button, (GameObject btnGo)=>
            {
                HidePanel();
            });
            button = TGCommonFunc.GetGameObjectByName(m_go, "Btn_sure");
            TGCommonFunc.AddBtnMsg(button, (GameObject btnGo)=>
            {
                // The toggle is on when family_auto_join is 0 (see SetData), so on sends "0" and
                // off sends "1"; e.g. type 1, level 30 and toggle on give "familysetlimitinfo 1 30
                // 0".
                string auto = m_toggle.value ? "0" : "1";
                EldaRaCore.HandleGMCmd(string.Format("familysetlimitinfo {0} {1} {2}", m_curType, m_curLev, auto));
                HidePanel();
            });
            button = TGCommonFunc.GetGameObjectByName(m_go, "LevNext");
            TGCommonFunc.AddBtnMsg(button, (GameObject btnGo)=>
            {
                // At most one increment timer runs; a press while one is running starts nothing
                // new.
                if (m_levAddTimerId == -1)
                {
                    m_levAddTimerId = TimerHelper.SetRepeatTimer(()=>
                    {
                        ChangeLev(true);
                    }, 0.2f);
                }
            }, UIButtonMsg.Trigger.OnPress);
            TGCommonFunc.AddBtnMsg(button, (GameObject btnGo)=>
            {
                // ChangeLev may already have killed this timer at the bound and reset the id,
                // hence the check before killing it here.
                if (m_levAddTimerId != -1)
                {
                    TimerHelper.KillTimer(m_levAddTimerId);
                    m_levAddTimerId = -1;
                }
            }, UIButtonMsg.Trigger.OnRelease);
            button = TGCommonFunc.GetGameObjectByName(m_go, "LevLast");
            TGCommonFunc.AddBtnMsg(button, (GameObject btnGo)=>
            {
                if (m_levSubtractionTimerId == -1)
                {
                    m_levSubtractionTimerId = TimerHelper.SetRepeatTimer(()=>
                    {
                        ChangeLev(false);
                    }, 0.2f);
                }
            }, UIButtonMsg.Trigger.OnPress);
            TGCommonFunc.AddBtnMsg(button, (GameObject btnGo)=>
            {
                if (m_levSubtractionTimerId != -1)
                {
                    TimerHelper.KillTimer(m_levSubtractionTimerId);
                    m_levSubtractionTimerId = -1;
                }
            }, UIButtonMsg.Trigger.OnRelease);
            button = TGCommonFunc.GetGameObjectByName(m_go, "TypeLast");
            TGCommonFunc.AddBtnMsg(button, (GameObject btnGo)=>
            {
                ChangeType(false);
            }, UIButtonMsg.Trigger.OnClick);
            button = TGCommonFunc.GetGameObjectByName(m_go, "TypeNext");
            TGCommonFunc.AddBtnMsg(button, (GameObject btnGo)=>
            {
                ChangeType(true);
            }, UIButtonMsg.Trigger.OnClick);
            m_toggle = TGCommonFunc.GetComponentByName<UIToggle>(m_go, "Toggle0");
        }

        public void SetData(int type, int lev)
        {
            m_go.SetActive(true);
            m_curType = type;
            m_curLev = lev;
            // type must be 0, 1 or 2, or the dictionary lookup throws KeyNotFoundException.
            SetTypeValue(m_typeDic[m_curType]);
            SetLevValue(m_curLev.ToString());
            // With no family_active_ the toggle keeps whatever value it last had.
            if (GameClient.game_client_.family_active_ != null)
            {
                m_toggle.value = GameClient.game_client_.family_active_.family_auto_join == 0;
            }
        }
        
        void HidePanel()
        {
            if (m_go != null)
            {
                m_go.SetActive(false);
            }
        }
        void SetLevValue(string value)
        {
            if (m_curLevLimit != null)
            {
                m_curLevLimit.text = value;
            }   
        }

        void SetTypeValue(string value)
        {
            if (m_familyType != null)
            {
                m_familyType.text = value;
            }   
        }

        public void Destory()
        {
            // Only drops these references; HidePanel and the label setters check for null after
            // this.
            m_go = null;
            m_familyType = null;
            m_curLevLimit = null;
        }

        void ChangeLev(bool forward)
        {
            var symbol = forward ? 1 : -1;
            m_curLev += symbol;
            // The floor is 0, not 1: from level 1 one step down gives 0, which is clamped, shows
            // the minimum message and stops the decrement timer.
            if (m_curLev <= 0)
            {
                m_curLev = 0;
                PublicDialogSys.GetInstance().ShowFlashDialog("已经达到最小值");
                if (m_levSubtractionTimerId != -1)
                {
                    TimerHelper.KillTimer(m_levSubtractionTimerId);
                    m_levSubtractionTimerId = -1;
                }
            }

            // At the top, e.g. 89 + 1 = 90, the value stays at LevMax, the maximum message shows
            // and the increment timer stops.
            if (m_curLev >= LevMax)
            {
                m_curLev = LevMax;
                PublicDialogSys.GetInstance().ShowFlashDialog("已经达到最大值");
                if (m_levAddTimerId != -1)
                {
                    TimerHelper.KillTimer(m_levAddTimerId);
                    m_levAddTimerId = -1;
                }
            }
            SetLevValue(m_curLev.ToString());
        }

        void ChangeType(bool forward)
        {
            // Wraps by presetting m_curType so the step below lands on the other end: from 0
            // backward it becomes 2, then 1; from 1 forward it becomes -1, then 0.
            if (m_curType == 0 && !forward)
            {
                m_curType = TypeMax + 1;
            }
            else if (m_curType >= TypeMax && forward)
            {
                m_curType = -1;
            }
            var symbol = forward ? 1 : -1;
            m_curType += symbol;
            SetTypeValue(m_typeDic[m_curType]);
        }
    }
}
