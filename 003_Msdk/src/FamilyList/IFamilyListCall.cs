/*
 * Calls from the family list screens to their controller: browsing, searching, sorting, paging,
 * applying to join, and creating a family.
 */
namespace FamilyList
{
    #region Function Calls
    public interface IFamilyListCall
    {
        void OnCloseUI();
        void OnRandomApply();
        void OnApplyJoin();
        void OnWaitForJoinRes();
        void OnShowCreateFamilyUI();
        void OnFindFamily(string inputInfo);
        void OnCancelFindFamily();
        void OnChatWithLeader();
        void OnSwitchPage(bool forward);
        /// <summary>
        /// The sort key comes from FamilyList.SortType.
        /// </summary>
        void OnSortList(SortType sortType);
        void OnSelectFamily(long familyKey);
        /// <summary>
        /// Creation takes a name, notice text and the chosen badge ID.
        /// </summary>
        void OnCreateFamily(string familyName, string familyNotice, int badgeID);
        void OnCancelCreate();
        void OnShowBadgeSelectUI(int badgeID);
        void EnterFamily();
        void SetListEnd();
        void AddCoin();
        void AddDiamond();
    }
    #endregion
}
