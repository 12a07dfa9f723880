using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// The player's mail box (2/60): the list arrives after login and the resource bar shows how many
/// mails are still unread.
/// </summary>
public class MailMgr : Singleton<MailMgr>
{
    public List<core.MailInfo.data> mailList = new List<core.MailInfo.data>();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(2, 60, S023c_LoadMailList, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(2, 60, S023c_LoadMailList);
        mailList.Clear();
    }

    public void Send_LoadMailList()
    {
        Session.session.Send(make_C023c_LoadMailList.Make());
    }

    public int GetRemainMail()
    {
        int count = 0;
        foreach (core.MailInfo.data mail in mailList)
        {
            if (!mail.read)
                ++count;
        }
        return count;
    }

    private void S023c_LoadMailList(NetworkPacket _msg)
    {
        c2g.S_LoadMailList.data data = _msg.GetPacketData<c2g.S_LoadMailList.data>();
        mailList = data.mails;
        WinMsg.SendMsg(WinMsgType.UPDATE_MAIL_COUNT);
    }
}
