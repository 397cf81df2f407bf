/*
 * Builds and runs a popup list of random events, each row offering one mini game with its name,
 * description, icon and reward slots. Show adds one row per unit of each event's m_count, filling
 * it from the game client's scene tables, and closeUI hides the panel and destroys every row. Each
 * row keeps the parent's close method and the fight-UI callback; pressing a row's start button
 * enters the mini game, hides the fight UI and then closes the whole list. Pressing and releasing
 * a reward slot shows and hides that reward's tip.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using UnityEngine;
using Mini;
using DG.Tweening;

    public class RandomEventUI
    {
        /// <summary>
        /// Panel root, looked up by name under the object given to the constructor; when it is not
        /// found the grid, scroll view and close button stay unset.
        /// </summary>
        private GameObject gameObject;
        private UIGrid ListGrid;
        private UIScrollView ListScrollView;
        private GameObject Btn_Close;
        /// <summary>
        /// Passed to every row; rows hand it to the mini-game system and call it with false when a
        /// game starts.
        /// </summary>
        private System.Action<bool> m_hideFightUI;
        public RandomEventUI(GameObject go, System.Action<bool> hideFightUI)
        {
            m_hideFightUI = hideFightUI;
            gameObject = TGCommonFunc.GetGameObjectByName(go, "EventListPanel");

            if (gameObject)
            {
                ListGrid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Grid");
                ListScrollView = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "Scroll View");
                Btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close");
                TGCommonFunc.AddBtnMsg(Btn_Close, delegate(GameObject btn)
                {
                    closeUI();
                });

                // The panel starts hidden until Show is called.
                gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Also serves as each row's completion callback, so starting any event closes the whole
        /// list.
        /// </summary>
        private void closeUI()
        {
            gameObject.SetActive(false);
            // DestroyImmediate removes the child at once, so childCount drops every pass and the
            // loop ends; Destroy is deferred to the end of the frame, which would leave the count
            // unchanged and keep the loop running.
            while (ListGrid.transform.childCount > 0)
                GameObject.DestroyImmediate(ListGrid.transform.GetChild(0).gameObject);
        }
        /// <summary>
        /// Rows are added to whatever the grid already holds. Example: events {type A, count 2} and
        /// {type B, count 1} give three rows: A, A, B.
        /// </summary>
        public void Show(List<SEventData> EventList)
        {
            gameObject.SetActive(true);
            for (int i = 0; i < EventList.Count; i++)
            {
                for (int j = 0; j < EventList[i].m_count; j++)
                {
                    GameObject itemGo = PubMethod.GetInstanceGObyPath("FightFieldMapSys/RandomEventListItem", ListGrid.gameObject);
                    RandomEventItemUI itemUI = new RandomEventItemUI(itemGo, closeUI, m_hideFightUI);
                    MiniGameData gameItem = game_client_.getSceneGameCell(EventList[i].m_type);
                    itemUI.Show(gameItem);
                }
            }
            // NGUI's grid acts on repositionNow in a later update, so the callback set on the next
            // line is already in place and resets the scroll view once the rows are laid out.
            ListGrid.repositionNow = true;
            ListGrid.onReposition = new UIGrid.OnReposition(ListScrollView.ResetPosition);
        }
        /// <summary>
        /// One list row, bound to an instantiated item prefab; Show must run before the start
        /// button or reward slots are used, since it sets the game type and the reward list.
        /// </summary>
        public class RandomEventItemUI
        {
            private GameObject ItemGO;
            private GameObject Btn_GO, rewardGo;
            private UILabel NameLabel, DescLabel;
            private UISprite Icon;
            /// <summary>
            /// Set by Show from the game data and passed to the mini-game system on start.
            /// </summary>
            int miniGameType = 0;
            List<ItemNormalUI> rewardList;
            System.Action m_CallBace;
            System.Action<bool> m_hideFightUI;
            public RandomEventItemUI(GameObject go, System.Action callBace, System.Action<bool> hideFightUI)
            {
                m_CallBace = callBace;
                m_hideFightUI = hideFightUI;
                ItemGO = go;
                Btn_GO = TGCommonFunc.GetGameObjectByName(ItemGO, "Btn_GO");
                rewardGo = TGCommonFunc.GetGameObjectByName(ItemGO, "Items");
                NameLabel = TGCommonFunc.GetComponentByName<UILabel>(ItemGO, "TitleLabel");
                DescLabel = TGCommonFunc.GetComponentByName<UILabel>(ItemGO, "DescLabel");
                Icon = TGCommonFunc.GetComponentByName<UISprite>(ItemGO, "Icon");

                TGCommonFunc.AddBtnMsg(Btn_GO, buttonClick);
                if (rewardGo)
                {
                    // Every reward slot gets a press handler that shows its tip and a release
                    // handler that hides it.
                    for (int i = 0; i < rewardGo.transform.childCount; i++)
                    {
                        TGCommonFunc.AddBtnMsg(rewardGo.transform.GetChild(i).gameObject, ShowTips, UIButtonMsg.Trigger.OnPress);
                        TGCommonFunc.AddBtnMsg(rewardGo.transform.GetChild(i).gameObject, CliseTips, UIButtonMsg.Trigger.OnRelease);
                    }
                }
            }
            public void Show(MiniGameData gameItem)
            {
                miniGameType = gameItem.m_type;
                NameLabel.text = gameItem.game_name;
                DescLabel.text = gameItem.game_desc;
                Icon.spriteName = gameItem.game_icon;
                List<PlayerReward> playerRewardList = game_client_.getSceneGameRewardCell(gameItem.m_type, game_client_.player_.player_level_, 2);
                rewardList = new List<ItemNormalUI>();
                // Every slot is hidden first, then one slot per reward is shown in order, so with
                // four slots and two rewards, slots 2 and 3 stay hidden.
                for (int i = 0; i < rewardGo.transform.childCount; i++)
                {
                    rewardGo.transform.GetChild(i).gameObject.SetActive(false);
                }
                for (int i = 0; i < playerRewardList.Count; i++)
                {
                    rewardGo.transform.GetChild(i).gameObject.SetActive(true);
                    ItemNormalUI info = new ItemNormalUI(rewardGo.transform.GetChild(i).gameObject);
                    ItemNormalData initData = PubMethod.GetItemNormalData(playerRewardList[i]);
                    info.Show(initData);
                    info.nameShow = false;
                    rewardList.Add(info);
                }
            }
            /// <summary>
            /// Finds the reward entry whose BoxGO is the pressed slot and shows its tip at the
            /// slot's position.
            /// </summary>
            private void ShowTips(GameObject btn)
            {
                for (int i = 0; i < rewardList.Count; i++)
                {
                    if (btn == rewardList[i].BoxGO)
                    {
                        CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), rewardList[i].DialogData, btn.transform.position);
                    }
                }
            }
            private void CliseTips(GameObject btn)
            {
                CommonTipsManager.getInstance().hideTips();
            }
            /// <summary>
            /// Order matters: the system and mini game are entered first, then the fight UI is
            /// hidden, and only last is the parent closed, because closing destroys this row's own
            /// object.
            /// </summary>
            private void buttonClick(GameObject btn)
            {
                if (btn == Btn_GO)
                {
                    UIFightFieldChapterPanelScript.isStartRandomEvent = true;
                    EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.EIT_MINIGAME_UPLIMIT);
                    MiniGamesSys.GetInstance().EnterSys(miniGameType, m_hideFightUI);
                    m_hideFightUI.Invoke(false);
                    m_CallBace.Invoke();
                }
            }
        }
    }
