/*
 * Stores mails keyed by mail_sid_ and reports failure with a return value instead of throwing.
 * Adding a duplicate sid, changing the state of an unknown sid or deleting a missing one each
 * return false, and looking up an unknown sid returns null.
 */
using System;
using System.Collections.Generic;

public class MailBag
{
    public Dictionary<Int64, GameMail> game_mails_ = new Dictionary<long, GameMail>();

    public MailBag()
    {
    }

    public bool addNewMail(GameMail new_mail)
    {
        if (this.game_mails_.ContainsKey(new_mail.mail_sid_))
        {
            return false;
        }

        this.game_mails_.Add(new_mail.mail_sid_, new_mail);

        return true;
    }

    public bool modMailState(Int64 mail_sid, byte state)
    {
        if (!this.game_mails_.ContainsKey(mail_sid))
        {
            return false;
        }

        // Changes the stored object in place, so a reference already taken from getGameMail sees
        // the new state.
        this.game_mails_[mail_sid].state_ = state;

        return true;
    }

    public bool delMail(Int64 mail_sid)
    {
        return this.game_mails_.Remove(mail_sid);
    }

    public GameMail getGameMail(Int64 mail_sid)
    {
        if (!this.game_mails_.ContainsKey(mail_sid))
        {
            return null;
        }

        return this.game_mails_[mail_sid];
    }
}
