using System;

/// <summary>
/// What this build of the client offers: the region flags (kr…, jp…, ru…, en…), the features
/// switched on or off (open…), the client version and the notices shown around login, all set in
/// the "VersionMgr" section of data/Settings.json; and the clocks, the device's (Now) and the
/// server's (serverNow, serverTime).
/// </summary>
public class VersionMgr : PluginSingleton<VersionMgr>
{
    /// <summary>
    /// A notice shown before login or from the profile screen; none when its text is empty.
    /// </summary>
    public class SysNotice
    {
        public string text = string.Empty;

        public bool HasNotice
        {
            get { return !string.IsNullOrEmpty(text); }
        }
    }

    /// <summary>
    /// The client version sent when entering the game.
    /// </summary>
    public string version = string.Empty;

    public SysNotice notice_BeforeGame = new SysNotice();
    public SysNotice notice_AfterGame = new SysNotice();

    // Login and accounts.
    public bool fastLogin;
    public bool ruFastLoginPlatformName;
    public bool jpFastLoginPlatformName;
    public bool ruBanFastLogin;
    public bool ruNoBindTips;
    public bool ruRightProtect;
    public bool ruInsufficientMemoryPrompt;
    public bool ruForceCloseBeforeGameNotice;
    public bool krKaKao;
    public bool krServerIDShowType;
    public bool severNumberShowInShortType;
    public bool thirdplatformserverlist;
    public bool thirdplatformserverlisttest;
    public bool enUrlDownLoadIpAndCountry;
    public bool useTimestampCheck;
    public bool closeErrorLogSend;
    public bool opengcm;
    public bool biAndroidAdId;

    // Main screen, profile and settings.
    public bool openGuild;
    public bool openhelp;
    public bool jpHelpSys;
    public bool jpMailHelp;
    public bool openExchangeCode;
    public bool notificationSetting;
    public bool ruClosePushBtn;
    public bool krCsWindows;
    public bool oenFirstBuy;
    public bool firstBuyTips;
    public bool krPopupGift;
    public bool enActNotice;
    public bool openAppstoreScore;
    public bool tipsWriteComment;
    public bool jpFriendActionRemind;
    public bool divRedPointEffect;
    public bool enUseSeverTime;
    public bool ruLocalTimeShow;
    public bool globalTimeFormat;
    public bool europeandateformat;
    public bool ruPlural;
    public bool ruUIChange;

    // Cards, VIP and activities.
    public bool cardQualityName;
    public bool viewGrowthValue;
    public bool jpElement;
    public bool openVipView;
    public bool jpVipViewClose;
    public bool vipopenautobattle;
    public bool ruDelVipSign;
    public bool openCallFriend;
    public bool crystalDrawPondOpen;
    public bool jpMagicDraw;
    public bool jpMagicDrawRewardBtn;
    public bool enFaceBook;
    public bool ruFaceBook;
    public bool enFacebookFriend;
    private int rareLegendCardViewLevel = 4;

    // Fights, teams, guild and chat.
    public bool openAutoBattle;
    public bool openChangeLeader;
    public bool openbattlechat;
    public bool addBattleAcceleration;
    public bool CanOpenFriendLeader;
    public bool enCardTeamCheckError;
    public bool krGuildWarQueue;
    public bool ruGuildWarChat;
    public bool ruMemberOnline;
    public bool openTranslation;
    public bool jpWorldChannel;

    // Fight recording: whether the device can record, the server's switch, the player's own
    // switch (kept on the device under closeWeRecKey) and whether a recording runs now.
    public bool supportWeRec;
    public bool closeWeRec;
    public string closeWeRecKey = "CloseWeRec";
    public bool localCloseWeRec;
    public bool isRecording;

    /// <summary>
    /// The player's switch that turns fight effects off, kept on the device under closeEffectKey.
    /// </summary>
    public string closeEffectKey = "CloseEffect";
    public bool localCloseEffect;

    // The server's clock minus the device's, in milliseconds.
    private long serverOffset;

    public VersionMgr()
    {
        GameSettings.Apply(this, "VersionMgr");
        localCloseWeRec = LocalSave.GetBool(closeWeRecKey);
        localCloseEffect = LocalSave.GetBool(closeEffectKey);
    }

    /// <summary>
    /// The lowest card quality whose draw shows the rare effect; the qualities above it show the
    /// legend effect.
    /// </summary>
    public static int GetRareLegendCardViewLevel()
    {
        return Instance.rareLegendCardViewLevel;
    }

    /// <summary>
    /// Whether fights are not recorded, by the server's switch or the player's.
    /// </summary>
    public bool GetCloseWeRec()
    {
        return closeWeRec || localCloseWeRec;
    }

    public bool GetServerCloseWeRec()
    {
        return closeWeRec;
    }

    /// <summary>
    /// The device's time.
    /// </summary>
    public DateTime Now
    {
        get { return DateTime.Now; }
    }

    /// <summary>
    /// The server's time, in milliseconds since 1970-01-01 UTC; setting it (from a server reply)
    /// sets the server clock.
    /// </summary>
    public long serverTime
    {
        get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + serverOffset; }
        set { serverOffset = value - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
    }

    /// <summary>
    /// The server's time in the device's time zone.
    /// </summary>
    public DateTime serverNow
    {
        get { return DateTime.Now.AddMilliseconds(serverOffset); }
    }
}
