/*
 * Shows the player's profile window: experience progress, team power, level, player ID, VIP and
 * portrait group, plus buttons for portrait, border and name changes, logout, account transfer,
 * notices, settings, gift codes and policy pages. OnInitUIControlLogic looks up the controls once
 * and wires their clicks, with VersionMgr flags deciding which buttons appear and, under krKaKao,
 * moving several fields onto alternate controls under Spt_Kakao. OnPreOpen registers protocol
 * handlers and player-info events and then refreshes, and OnPreClose removes the same set. Server
 * replies and events lead back to RefreshWnd, and account-transfer replies are kept in moveData
 * for the follow-up dialogs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Setup, opening and closing happen in the OnInitUIControlLogic, OnPreOpen and OnPreClose
/// overrides, and each of them also calls the base version.
/// </summary>
public class PlayerDetialWindow : BaseWindowWrapper<PlayerDetialWindow>
{
	private UIProgressBarEx teamXp;
	private UILabelEx lblExpPercent;
	private UILabelEx lblTeamPower;
	private UILabelEx lblLevellCap;
	private UILabelEx lblPlayerID;

	private UIButton btnChangedPortrait;
	private UIButton btnChangeBorder;
	private UIButton btnChangedName;
	private UIButton btnLogOut;
	private UIButton btnAccountOut;
	private UIButton btnHelpSys;
	private UIButton btnNotice;
	private UIButton btnSetting;
	private UIButton btnExchangedCode;
	private UIButton btnReport;
	private UIButton shareToFacebook;

	private UIButton btKK_Copy;
	private UIButton btkk_Exit;
	private UIButton btkk_LogOut;
	private UIButton btkk_MsgNotice;
	private UILabel lbkk_kakaoID;
	private UIButton btkk_NaverCafe;

	private UIButton btnWeRec;
	private UIButton policy;
	private UIButton terms;

	/// <summary>
	/// These groups are created with the window and bound to their child objects in
	/// OnInitUIControlLogic. RefreshWnd later feeds them player data.
	/// </summary>
	VIPGroup vipGroup = new VIPGroup();
	UIPlayerGroup playerGroup = new UIPlayerGroup();
	SettingGroup setting = new SettingGroup();

    /// <summary>
    /// Holds the latest account-transfer reply. ViewMoveOut, CopyCode and CloseMoveOutTip all read
    /// it, so OnAccountMoveOut must store it before any of them runs.
    /// </summary>
    c2g.S_AccountMoveOut.data moveData;

    private UIButton bindingUser;

	protected override void OnInitUIControlLogic ()
	{
		base.OnInitUIControlLogic();

		vipGroup.InitGroup(uiPrefab.GetChildControl<Transform>("Spt_Vip").gameObject);
		var btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
		teamXp = uiPrefab.GetChildControl<UIProgressBarEx>("DetialContent/UIPrg_NewName");
		lblExpPercent = uiPrefab.GetChildControl<UILabelEx>("DetialContent/UIPrg_NewName/Lbl_Content");
		lblTeamPower = uiPrefab.GetChildControl<UILabelEx>("DetialContent/Lbl_TeamBattleValue");
		lblLevellCap = uiPrefab.GetChildControl<UILabelEx>("DetialContent/Lbl_HeroMaxLevelValue");
		lblPlayerID = uiPrefab.GetChildControl<UILabelEx>("DetialContent/Lbl_PlayerIDValue");

		btnChangedPortrait = uiPrefab.GetChildControl<UIButton>("Btn_ChangeHeadPic");
		btnChangeBorder = uiPrefab.GetChildControl<UIButton>("Btn_ChangeHeadFrame");
		btnChangedName = uiPrefab.GetChildControl<UIButton>("Btn_ChangeName");
		btnLogOut = uiPrefab.GetChildControl<UIButton>("Btn_Logout");
		btnAccountOut = uiPrefab.GetChildControl<UIButton>("Btn_UserChange");
		bindingUser = uiPrefab.GetChildControl<UIButton>("Btn_UserBind");
		btnWeRec=uiPrefab.GetChildControl<UIButton>("Btn_RecordWeb");

		playerGroup.InitGroup (uiPrefab.GetChildControl<Transform> ("Prefab_PlayerGroup").gameObject);

		// EventDelegate.Set replaces a button's existing handlers rather than adding to them. That
		// is why rebinding the same field in the krKaKao branch leaves a single handler per
		// button.
		EventDelegate.Set(btnClose.onClick, Close);
		EventDelegate.Set(btnChangedPortrait.onClick, OnChangedPortrait);
		EventDelegate.Set(btnChangeBorder.onClick, PlayerChangeHeadFrameWindow.Open);
		EventDelegate.Set(btnChangedName.onClick, OnChangedName);
		EventDelegate.Set(btnLogOut.onClick, OnLogOut);
		EventDelegate.Set(btnAccountOut.onClick, AccountMoveOut);
		EventDelegate.Set (bindingUser.onClick, () => {
			RuUserSetWindow.Open();
		});
        
		//日服帮助
		if (PluginSingleton<VersionMgr>.Instance.jpHelpSys) {
			// btnHelpSys is only looked up when jpHelpSys is set and stays null otherwise.
			btnHelpSys = uiPrefab.GetChildControl<UIButton> ("Btn_HelpSys");
			EventDelegate.Set (btnHelpSys.onClick, OnOpenHelpSys);
		}

		setting.OnInitUI(uiPrefab.GetChildControl<Transform>("Setting").gameObject);
		btnSetting = uiPrefab.GetChildControl<UIButton>("Btn_Setting");
        btnSetting.gameObject.SetActive(PluginSingleton<VersionMgr>.Instance.notificationSetting);
		btnExchangedCode = uiPrefab.GetChildControl<UIButton>("Btn_ExchangeGift");
        btnNotice = uiPrefab.GetChildControl<UIButton>("Btn_Notice");

        btnSetting.gameObject.SetActive(!PluginSingleton<VersionMgr>.Instance.ruClosePushBtn);

		// With krCsWindows set, the settings button first shows a confirmation prompt that leads
		// to OnBtnQuest, instead of opening SettingWindow.
		if (PluginSingleton<VersionMgr>.Instance.krCsWindows) {
			EventDelegate.Set(btnSetting.onClick, ShowSendEmailNotice);
		} else {
			EventDelegate.Set(btnSetting.onClick, SettingWindow.Open);
		}
        EventDelegate.Set(btnExchangedCode.onClick, ExchangeCodeWindow.Open);
        // Opens the after-game notice only when one exists; otherwise it shows a fading
        // "NoSysNotice" tip. The krKaKao branch binds an identical lambda to its own notice
        // button.
        EventDelegate.Set(btnNotice.onClick, () => {

            if (PluginSingleton<VersionMgr>.Instance.notice_AfterGame.HasNotice)
            {
                NoticeWindow.instance.OpenWnd(SysNoticeType.AfterGameNotice);
            }
            else
            {
                CenterTipsWindow.instance.AddFadeTips(Color.white, GameMessage.GetLang("NoSysNotice"));
            }
        });

		// The record button shows only when supportWeRec is on and GetCloseWeRec returns false. A
		// click passes 3 to WeRecSDKInterface.
		btnWeRec.gameObject.SetActive(PluginSingleton<VersionMgr>.Instance.supportWeRec && !PluginSingleton<VersionMgr>.Instance.GetCloseWeRec());
		EventDelegate.Set (btnWeRec.onClick, () => {
			PluginSingleton<ThirdPlatformMgr>.Instance.WeRecSDKInterface(3);
		});
			
        //韩服kakao
        if (PluginSingleton<VersionMgr>.Instance.krKaKao)
        {
			// Under krKaKao the default ID label, portrait, logout, notice, settings and gift-code
			// controls are hidden. The same fields are then reassigned to copies under Spt_Kakao,
			// so RefreshPlayerDetail and OnPreOpen, which only use the fields, act on the
			// alternate controls without checking the flag.
			uiPrefab.GetChildControl<Transform> ("Spt_Kakao").gameObject.SetActive (true);
			//用ID的备用
			uiPrefab.GetChildControl<UILabelEx>  ("DetialContent/Lbl_PlayerIDValue").gameObject.SetActive (false);
			uiPrefab.GetChildControl<UILabelEx> ( "DetialContent/Lbl_PlayerID").gameObject.SetActive (false);
			lblPlayerID.gameObject.SetActive (false);

			// This reassignment has to come after the old label is hidden, because from here on
			// the field no longer points at it.
			lblPlayerID = uiPrefab.GetChildControl<UILabelEx> ("Spt_Kakao/Lbl_PlayerIDValue");

			//头像
			uiPrefab.GetChildControl<UIButton> ("Btn_ChangeHeadPic").gameObject.SetActive (false);
			btnChangedPortrait = uiPrefab.GetChildControl<UIButton> ("Spt_Kakao/Btn_ChangeHeadPic");
			EventDelegate.Set(btnChangedPortrait.onClick, OnChangedPortrait);

            //去掉多余按钮
			//退出登录
			uiPrefab.GetChildControl<UIButton>("Btn_Logout").gameObject.SetActive(false);
			uiPrefab.GetChildControl<UIButton>("Btn_Notice").gameObject.SetActive(false);
			uiPrefab.GetChildControl<UIButton>("Btn_NaverCafe_R").gameObject.SetActive(false);

			btnNotice = uiPrefab.GetChildControl<UIButton> ("Spt_Kakao/Btn_Notice");
			EventDelegate.Set(btnNotice.onClick, () =>
			{
				if (PluginSingleton<VersionMgr>.Instance.notice_AfterGame.HasNotice)
				{
					NoticeWindow.instance.OpenWnd(SysNoticeType.AfterGameNotice);
				}
				else
				{
					CenterTipsWindow.instance.AddFadeTips(Color.white, GameMessage.GetLang("NoSysNotice"));
				}
			});

			uiPrefab.GetChildControl<UIButton>("Btn_Setting").gameObject.SetActive(false);
			btnSetting = uiPrefab.GetChildControl<UIButton>("Spt_Kakao/Btn_Setting");
			if (PluginSingleton<VersionMgr>.Instance.krCsWindows) {
				EventDelegate.Set(btnSetting.onClick, OnBtnQuest);
			} else {
				EventDelegate.Set(btnSetting.onClick, SettingWindow.Open);
			}

			uiPrefab.GetChildControl<UIButton>("Btn_ExchangeGift").gameObject.SetActive(false);
			btnExchangedCode = uiPrefab.GetChildControl<UIButton>("Spt_Kakao/Btn_ExchangeGift");
			EventDelegate.Set(btnExchangedCode.onClick, ExchangeCodeWindow.Open);

			btKK_Copy = uiPrefab.GetChildControl<UIButton> ("Spt_Kakao/Btn_Copy");
			// Concatenates "16_" with the user ID from FriendMgr and hands the string to
			// getSDKConfig. CopyCode builds the same kind of string from the transfer password.
			EventDelegate.Set(btKK_Copy.onClick, () =>
				{
					//复制
					string str = "16_"+PluginSingleton<FriendMgr>.Instance.kakaoInviteInfo.kakaoinfo.UserID;
					PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig(str);
				});

			btkk_Exit = uiPrefab.GetChildControl<UIButton> ("Spt_Kakao/Btn_Exit");
			// In this layout the exit button reuses the confirm-then-logout flow of OnLogOut,
			// while the button named Btn_Logout goes to OnNullify.
			EventDelegate.Set(btkk_Exit.onClick, OnLogOut);

			btkk_LogOut = uiPrefab.GetChildControl<UIButton> ("Spt_Kakao/Btn_Logout");
			EventDelegate.Set(btkk_LogOut.onClick, OnNullify);

			btkk_MsgNotice = uiPrefab.GetChildControl<UIButton> ("Spt_Kakao/Tge_News");
			EventDelegate.Set(btkk_MsgNotice.onClick, () =>
				{
					string str = "26_10"; //10是类型号
					PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig(str);
				});

			// lbkk_kakaoID is assigned only here, and RefreshPlayerDetail writes to it only under
			// the same krKaKao check.
			lbkk_kakaoID =  uiPrefab.GetChildControl<UILabel> ("Spt_Kakao/Lbl_PlayerKakaoIDValue");
			btkk_NaverCafe = uiPrefab.GetChildControl<UIButton> ("Spt_Kakao/Btn_NaverCafe");
			EventDelegate.Set(btkk_NaverCafe.onClick, OnOpenNaverCafe);

        }
		

		// The share button starts hidden. OnPreOpen shows it when ruFaceBook is set and OnPreClose
		// hides it again, so the flag is rechecked on every opening.
		shareToFacebook = uiPrefab.GetChildControl<UIButton>("Btn_Share");
		EventDelegate.Set(shareToFacebook.onClick, ShareToFacebook);
		shareToFacebook.gameObject.SetActive(false);

		policy = uiPrefab.GetChildControl<UIButton>("Btn_Policy");
		terms = uiPrefab.GetChildControl<UIButton>("Btn_Terms");

		// The link targets come from the language table through GameMessage.GetLang and are opened
		// with Application.OpenURL.
		EventDelegate.Set(policy.onClick, ()=>{
			Application.OpenURL (GameMessage.GetLang ("PrivacyPolicy"));
		});
		EventDelegate.Set(terms.onClick, ()=>{
			Application.OpenURL(GameMessage.GetLang("ServiceProvision"));
		});
	}
    private void ShowSendEmailNotice()
    {
        // The first callback closes the prompt and the second runs OnBtnQuest.
        SystemPromptWindow.instance.OpenAndShowTooltip( GameMessage.GetLang("ShowSendEmailNotice"), GameMessage.GetLang("$Win_SystemPrompt_Cancel"), GameMessage.GetLang("$Win_Notice_Sure"), SystemPromptWindow.instance.DoClose, OnBtnQuest);
    }
    private void OnBtnQuest()
    {
        // The player ID fills both {0} and {1}, and the last server ID fills {2}. For example, ID
        // 5001 with a saved "3,7" gives 5001, 5001 and 7. Under krKaKao the formatted string is
        // discarded in favour of the KRCSURL text.
        string str = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id.ToString();
        string str2 = PlayerDetialWindow.getLastServerId();
        string str3 = "http://event.support.example:8090/cs?charId={0}&accId={1}&chnlId={2}";
        str3 = string.Format(str3, str, str, str2);
        if (PluginSingleton<VersionMgr>.Instance.krKaKao) {
            str3 = GameMessage.GetLang("KRCSURL");
        }
        // The address gets the same "6_" prefix that OnOpenNaverCafe uses before both go to
        // getSDKConfig.
        string str4 = "6_"+str3;
        PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig(str4);
    }
	private void OnOpenNaverCafe()
	{
		string str = "http://community.example/gamerpg";
		if (PluginSingleton<VersionMgr>.Instance.krKaKao) {
			str = "http://community.example/gamekakao"; 
		}
		string str2 = "6_"+str;
		PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig(str2);
	}
    public static string getLastServerId()
    {

        // Returns the last comma-separated entry of the saved value. For example, "3,7,12" splits
        // into three parts and yields "12", and a value without commas is returned whole.
        string LastServerId = LocalSave.GetString("LastServerId");
        string[] IdList = LastServerId.Split(',');
        if ((IdList.Length - 1) < 0)
        {
            return string.Empty;
        }
        return IdList[IdList.Length - 1];
    }
	protected override void OnPreOpen()
	{
		// Every handler and event added here is removed in OnPreClose with the same IDs and the
		// same krKaKao condition. Dropping either side leaves handlers live after closing or
		// subscribes the events twice, so each change would trigger two refreshes.
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(1,82,OnGoBackToLoginWnd);

		if (PluginSingleton<VersionMgr>.Instance.krKaKao) {
			PluginSingleton<ProtolHandler>.Instance.RegisterHandler(1,144,OnKaKaoLogOut);
		}
		
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(2,46,OnAccountMoveOut);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(11,7,ChangePlayerIconBorder);
		PluginSingleton<PlayerInforMgr>.Instance.changePlayerIconEvent += OnChangePlayerIconEvent;
		PluginSingleton<PlayerInforMgr>.Instance.changePlayerNameEvent += OnChangePlayerNameEvent;

		// The base open runs after registration but before the flag-dependent toggles and the
		// first RefreshWnd.
		base.OnPreOpen();

		// Under krKaKao this toggles the Spt_Kakao copy, because the field was reassigned during
		// init.
		btnExchangedCode.gameObject.SetActive(PluginSingleton<VersionMgr>.Instance.openExchangeCode);
		if(PluginSingleton<VersionMgr>.Instance.jpMailHelp)
		{
			// btnReport is only fetched and shown when jpMailHelp is set. Its handler is reset on
			// every opening, which is harmless because Set replaces the previous one.
			btnReport = uiPrefab.GetChildControl<UIButton> ("Btn_Report");
			btnReport.gameObject.SetActive (true);
			EventDelegate.Set(btnReport.onClick, ShowNotice);
		}

		if(PluginSingleton<VersionMgr>.Instance.ruFaceBook)
		{
			shareToFacebook.gameObject.SetActive(true);
		}
		RefreshWnd();
	}

	protected override void OnPreClose ()
	{
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(1,82,OnGoBackToLoginWnd);
		if (PluginSingleton<VersionMgr>.Instance.krKaKao) {
			PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(1,144,OnKaKaoLogOut);
		}
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(2,46,OnAccountMoveOut);
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(11,7,ChangePlayerIconBorder);
		
		PluginSingleton<PlayerInforMgr>.Instance.changePlayerIconEvent -= OnChangePlayerIconEvent;
		PluginSingleton<PlayerInforMgr>.Instance.changePlayerNameEvent -= OnChangePlayerNameEvent;
		
		shareToFacebook.gameObject.SetActive(false);

		base.OnPreClose ();
	}

	private void RefreshWnd()
	{
		// Fills the profile labels first and then refreshes the setting group. Icon, border and
		// name changes all come back through here.
		RefreshPlayerDetail();
		setting.Refresh();
	}

	#region 玩家详情

	void RefreshPlayerDetail()
	{
		PlayerInfo playerInfo = PluginSingleton<PlayerInforMgr>.Instance.playerInfo;
		vipGroup.SetVipGroup(PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().VIPLevel);
		playerGroup.SetGroupValue(playerInfo);

		int exp = playerInfo.exp;
		int TeamExpCap = RefTeamexp.GetRefTeamexp(playerInfo.teamLevel).UpExp;
		// The float cast keeps the division from truncating. With exp 450 and an UpExp of 1000 for
		// the team level, the bar is set to 0.45 and the label reads "450/1000".
		float progress = exp / (float)TeamExpCap;
		teamXp.value = progress;
		lblExpPercent.text = exp + "/" + TeamExpCap;

		// The power comes from the normal team in CardTeamMgr, not from PlayerInfo.
		lblTeamPower.text = PluginSingleton<CardTeamMgr>.Instance.normalTeam.GetTeamPower().ToString();
		lblLevellCap.text = playerInfo.teamLevel.ToString();
		lblPlayerID.text = playerInfo.id.ToString();
         if (PluginSingleton<VersionMgr>.Instance.krKaKao)
        {
            lbkk_kakaoID.text = PluginSingleton<FriendMgr>.Instance.kakaoInviteInfo.kakaoinfo.UserID;
        }
	}
	//日服帮助机制
	public void sendMail()
	{
		string sendEmail = GameMessage.GetLang("JPQA_EMAIL");
		string subject = GameMessage.GetLang("JPQA_SUBJECT");
		// Arguments are filled into the JPQA_BODY template in this order: last server ID, player
		// name, player ID, device name, device identifier.
		string strbody = string.Format(GameMessage.GetLang("JPQA_BODY"), PlayerDetialWindow.getLastServerId(), PluginSingleton<PlayerInforMgr>.Instance.playerInfo.name, PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id, PluginSingleton<ThirdPlatformMgr>.Instance.GetDeviceName(), PluginSingleton<ThirdPlatformMgr>.Instance.GetDeviceUniqueIdentifier());
		// Subject and body are escaped with EscapeDataString so spaces and reserved characters
		// survive the mailto query string; the address itself is used as read.
		strbody = System.Uri.EscapeDataString(strbody);
		subject = System.Uri.EscapeDataString(subject);
		Application.OpenURL("mailto:" + sendEmail + "?subject=" + subject + "&body=" + strbody);
	}

	void OnChangedPortrait()
	{
		PlayerChangeHeadPicWindow.Open();
	}

	void OnChangedName()
	{
		PlayerChangeNameWindow.Open();
	}

	void ShowNotice()
	{
		ExplainWindow.instance.DoOpen ();
	}

	public void ShareToFacebook(){

		// The screenshot coroutine is started before the share string is sent. The string joins
		// "19_" plus subject and body with "@launchShare@" separators and ends in two separators
		// with nothing between them.
		CoDelegator.Coroutine (EnFaceBookShare());
	    string json = "19_" + GameMessage.GetLang ("RUshare_subject") + "@launchShare@" + GameMessage.GetLang ("RUshare_body_detial") + "@launchShare@" + "@launchShare@";

        Debug.Log(json);
		PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig(json);
	}

	IEnumerator EnFaceBookShare()
	{
		Application.CaptureScreenshot ("picture0001.png");
		yield return 0;
	}

	#endregion

	#region 玩家详情部分

	/// <summary>
	/// 退出
	/// </summary>
	void OnLogOut()
	{
        // Logout needs confirmation: the first callback does nothing and the second sends the
        // logout message over Launch.session.
        SystemPromptWindow.instance.OpenAndShowTooltip(GameMessage.GetLang("Logout"), GameMessage.GetLang("TakeOffAllEquipTips_No"), GameMessage.GetLang("TakeOffAllEquipTips_Yes"), UnityEngineExtends.DoNothing, delegate
		{
			//套接字发送退出
			Launch.session.Send(make_C0152_Logout.Make());
		});
	}

	/// <summary>
	/// 打开帮助系统
	/// </summary>
	void OnOpenHelpSys()
	{
		HelpSysWindow.instance.DoOpen ();
	}

	void AccountMoveOut(){

        // Sends the transfer request only when fastLogin is on. The reply arrives at
        // OnAccountMoveOut through handler (2,46), which is registered only while the window is
        // open.
        if (PluginSingleton<VersionMgr>.Instance.fastLogin) {
            PluginSingleton<PlayerInforMgr>.Instance.Send_AccountMoveOut();
        }
	}

	void OnNullify(){
		//解除账号绑定
		SystemPromptWindow.instance.OpenAndShowTooltip(GameMessage.GetLang("kakaoNullifyNotice"), GameMessage.GetLang("TakeOffAllEquipTips_No"), GameMessage.GetLang("TakeOffAllEquipTips_Yes"), UnityEngineExtends.DoNothing, delegate
			{
				// Sends type 1, the only type OnKaKaoLogOut acts on when the reply comes back.
				Launch.session.Send(make_C0190_KaKaoLogout.Make(1));
			});
	}

	void OnKaKaoLogOut(CrystalNetClient.NetworkPacket _msg)
	{
		var packetData = _msg.GetPacketData<c2g.S_KaKaoLogout.data>();
		Debug.Log("-------------OnKaKaoLogOut12222");
        if(packetData.success && packetData.type == 1)
        {
            Debug.Log("-------------OnKaKaoLogOut");
            // After the SDK call this sends the same logout message as OnLogOut. Replies that
            // failed or carry another type are only logged.
            PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig("26_2");
			Launch.session.Send(make_C0152_Logout.Make());
        }
	}

	/// <summary>
	/// 返回登录界面(简单粗暴)
	/// </summary>
	void OnGoBackToLoginWnd(CrystalNetClient.NetworkPacket _msg)
	{
		// The relogin styles are set before LoadStage so the login screen starts in ReloginSDK
		// mode. The player ID, the WorldBossMgr inspiring time and the login cache are reset
		// before leaving.
		Singleton<Account_ThirdPlatform>.Instance.reLoginStyle = 1;
		Singleton<LoginMgr>.Instance.loginStyle = LoginStyle.ReloginSDK;

		PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id = 0;
		Singleton<WorldBossMgr>.Instance.InspiringTime = 0;
		Singleton<LoginMgr>.Instance.ClearLoginCache();
		Singleton<StageMgr>.Instance.LoadStage(GameStage.LoginScreen);
	}

    void OnAccountMoveOut(CrystalNetClient.NetworkPacket _msg)
	{
        // Stored before ViewMoveOut so the dialog and its callbacks read this reply.
        moveData = _msg.GetPacketData<c2g.S_AccountMoveOut.data>();

        ViewMoveOut();
	}

    void ViewMoveOut() {

        c2g.S_AccountMoveOut.data packetdata = moveData;
        core.ProtoEnum.GeneralErrorResult ret = packetdata.ret;
        if (ret == core.ProtoEnum.GeneralErrorResult.Ok)
        {
            // On Ok, shows the password and the remaining time converted from seconds, with
            // CopyCode and CloseMoveOutTip as the buttons. Any other result shows the enum name as
            // a message.
            SystemPromptWindow.instance.OpenAndShowTooltip( GameMessage.GetLang("AccountMoveOut", packetdata.pwd,TimeUtil.SecondsToTime_One((double)packetdata.remain)) , "$Win_Activity_CallFriend_CopeId" , "$Win_SystemPrompt_Accept", new EventDelegate.Callback(CopyCode),new EventDelegate.Callback(CloseMoveOutTip), false);
        }
        else
        {
            GameMessage.ShowMessage(((core.ProtoEnum.GeneralErrorResult)packetdata.ret).ToString());
        }
    }

	void CopyCode(){
        c2g.S_AccountMoveOut.data packetdata = moveData;
		// Builds the string from the stored password with the "16_" prefix, passes it to
		// getSDKConfig and shows "CopySuccess".
		string str = "16_" + packetdata.pwd;
		PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig(str);
		GameMessage.ShowMessage ("CopySuccess");
	}

	void CloseMoveOutTip(){
        c2g.S_AccountMoveOut.data packetdata = moveData;
		// Uses the stored remain value rather than a recomputed one, so going back through
		// ViewMoveOut shows the same time as before.
		SystemPromptWindow.instance.OpenAndShowTooltip(GameMessage.GetLang("AccountOutTip", TimeUtil.SecondsToTime_One((double)packetdata.remain)) , new EventDelegate.Callback(UnityEngineExtends.DoNothing), new EventDelegate.Callback(ViewMoveOut));
	}

	void ChangePlayerIconBorder(CrystalNetClient.NetworkPacket _packet)
	{		
		var packetdata = _packet.GetPacketData<c2g.S_ChangePlayerIconBorder.data> ();

		// The two result enums are compared through an int cast, so this check depends on their Ok
		// values being numerically equal.
		if(packetdata.ret == (core.ProtoEnum.SettingResult)(int)PacketInfoIdDefine.SettingResult.Ok){
			RefreshWnd();
		}
	}

	void OnChangePlayerNameEvent(string _name)
	{
		// Refreshes the labels and then closes the name-change window that raised the event.
		RefreshWnd();
		PlayerChangeNameWindow.Close();
	}

	void OnChangePlayerIconEvent(int _cardId)
	{
		// The card ID is not used; the whole window is refreshed instead.
		RefreshWnd();
	}

	#endregion
}
