//公用玩家头像
using UnityEngine;
using static GameClient;
using Msdk;
using System;

public class UIIcon : MonoBehaviour
{
    public UILabel lb_name;//名字
    public UILabel lb_lastLogin;//最后一次登录
    public UILabel lb_lv;//等级
    public UITexture spt_icon;//图标
    public UISprite[] spt_vipValue;//VIP等级
    /// <summary>
    /// Fills the shared player card; a null record leaves it unchanged. The displayed name starts
    /// as name_ and is replaced by the nickname from NewFriendSystem.QqFriends when an entry's
    /// openId equals name_.
    /// </summary>
    public void SetIcon(SPlayerFriendInfo friendInfo)
    {
        if (friendInfo == null)
        {
            return;
        }
        lb_name.text = friendInfo.name_;
        lb_lv.text = friendInfo.level_.ToString();
        // The texture is cleared before the material looked up from the head icon id is assigned.
        spt_icon.mainTexture = null;
        spt_icon.material = PubMethod.GetPlayerIconMaterialByName(PubMethod.GetPlayerTextureIconById(friendInfo.headIcon_id_));
        lb_lastLogin.text = this.GetLastLoginTimeString(friendInfo.last_time_);
        // Online players get a green label, others a gray-blue one.
        lb_lastLogin.color = friendInfo.online_ == 1 ? new Color32(90, 255, 125, 255) : new Color32(130, 160, 180, 255);
        SetVipLevel.Execute(friendInfo.vip_level_, spt_vipValue);
        NewFriendSystem newFriend = EldaRaCore.GetIntance().GetSubSys<NewFriendSystem>(ESubSys.Friend);
        if (newFriend == null)
        {
            return;
        }
        PersonInfo oneInfo = newFriend.QqFriends.Find((PersonInfo friend) => { return friend.openId == friendInfo.name_; });
        if (oneInfo != null)
        {
            lb_name.text =oneInfo.nickName;
        }
    }

    string GetLastLoginTimeString(long time)
    {
        // Seconds since the client's epoch date, compared with last_time_ as seconds. Example: a
        // gap of 200000 seconds gives 2 days ago (200000 / 86400 truncated to 2); any gap under
        // 86400 gives the within-24-hours text.
        double now = (DateTime.Now - GameClient.date_1970_).TotalSeconds;
        if ((now - time) >= 86400)
        {
            var t = (int)((now - time) / 86400);
            return t + "天前";
        }
        else
        {
            return "24小时内";
        }
    }

}
