using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// One mail entry; the body is stored as head, content and end parts.
/// </summary>
public class GameMail
{
    public long mail_sid_ = 0;
    public string sender_;
    public string theme_;
    public string content_head_;
    public string content_;
    public string content_end_;
    public byte state_ = 0;
    public DateTime time_;
    public List<GameClient.PlayerReward> accessory_;

    /// <summary>
    /// The values of state_ that the mail screen reads; its list sorts by state ascending
    /// ("null->undo->readed"), unread mail before read.
    /// </summary>
    public static class MAIL_STATE
    {
        public const byte MAIL_STATE_UNREAD = 1;
        public const byte MAIL_STATE_READED = 2;
    }
}
