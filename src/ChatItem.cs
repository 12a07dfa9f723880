/*
 * Fills one chat bubble from a ChatInfo: sender name and VIP mark (or a notice title for system
 * messages), send time, message text, and a background sized to the widest line. Messages whose
 * content carries an invite link are rewritten into a clickable underlined label. A click goes
 * through IsLineUpShowTip, which may first leave the guild fight queue, and then ClickInviteLabel
 * parses the ids back out of the link and asks GuildTDMgr about the mine. When translation is
 * enabled, TranslateText toggles a second label filled by the GetTranslateData coroutine, which
 * resizes and re-anchors the background and asks the window's current ChatGroup to reposition.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine;
using core;

using CoClass;


public class ChatItem : UIGroup
{
    private UIButton playVoice;
    private UILabelEx content;
    private UILabelEx emoticon;
    private UIEventTrigger labelEvent;
    private UILabelEx time;
    private UILabelEx name;
    private UILabelEx vipLv;
    private UISprite chatBg;
    private ChatInfo chatInfo;
    private UIButtonEx btn_translate;
    private UILabelEx translateContent;

    private UIPlayerGroup playerGroup = new UIPlayerGroup();

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
        content = UnityEngineExtends.GetChildControl<UILabelEx>(_parent, "Lbl_Content");
        emoticon = UnityEngineExtends.GetChildControl<UILabelEx>(_parent, "Lbl_Emoticon");
        // The content label gets an event trigger and a collider so NGUI can deliver clicks on its
        // link text.
        labelEvent = NGUITools.AddMissingComponent<UIEventTrigger>(content);
        NGUITools.AddMissingComponent<BoxCollider>(content);
        time = UnityEngineExtends.GetChildControl<UILabelEx>(_parent, "Lbl_Time");
        name = parent.GetChildControl<UILabelEx>("Lbl_Name");
        vipLv = parent.GetChildControl<UILabelEx>("Lbl_Vip");
        chatBg = UnityEngineExtends.GetChildControl<UISprite>(_parent, "Spt_ChatBg");
        playerGroup.InitGroup(UnityEngineExtends.GetChildControl<Transform>(_parent, "Prefab_PlayerGroup").gameObject);

        btn_translate = UnityEngineExtends.GetChildControl<UIButtonEx>(_parent, "Btn_Translate");
        translateContent = UnityEngineExtends.GetChildControl<UILabelEx>(_parent, "Lbl_TranslateContent");

        // The translation label starts hidden; its active state is what TranslateText checks to
        // decide between showing and hiding.
        translateContent.gameObject.SetActive(false);

        if (PluginSingleton<VersionMgr>.Instance.openTranslation)
        {
            EventDelegate.Add(btn_translate.onClick, TranslateText);
            btn_translate.gameObject.SetActive(true);
        }
        else
            btn_translate.gameObject.SetActive(false);

        playVoice = UnityEngineExtends.GetChildControl<UIButton>(_parent, "Btn_RecordVoice");
        playVoice.gameObject.SetActive(false);
    }

    protected override void ClearGroup()
    {
        base.ClearGroup();
        content.text = string.Empty;
        time.text = string.Empty;
        chatInfo = null;
        name.text = string.Empty;
        vipLv.text = string.Empty;
        translateContent.text = string.Empty;
    }

    public void SetGroupValue(ChatInfo _chatInfo)
    {
        ClearGroup();

        // ClearGroup has just nulled chatInfo, so this branch runs for any non-null argument and
        // rebuilds every field.
        if (chatInfo != _chatInfo)
        {
            chatInfo = _chatInfo;
            if (!IsSystemMsg())
            {
                playerGroup.SetGroupValue(chatInfo);
                name.text = chatInfo.name;
                // Any nonzero VIP level shows the same fixed mark, and the ruDelVipSign flag
                // removes it.
                vipLv.text = chatInfo.vipLevel == 0 ? string.Empty : "【VIP】";
                if (PluginSingleton<VersionMgr>.Instance.ruDelVipSign)
                {
                    vipLv.text = string.Empty;
                }
            }
            else
            {
                name.text = GameMessage.GetLang("$Win_PlayerDetial_Notice");
            }
            SetContent();
            SetTimeValue(chatInfo.sendTime);
        }
        else
        {
            SetTimeValue(chatInfo.sendTime);
        }

        float btnTransWidth = 0f;
        // The translate button's width is reserved in the header only when translation is enabled.
        if (PluginSingleton<VersionMgr>.Instance.openTranslation)
        {
            btnTransWidth = NGUIMath.CalculateRelativeWidgetBounds(btn_translate.transform).size.x;
        }

        // Width is the larger of the header row plus 100 and the message plus 80. For example, VIP
        // 40, name 100 and button 60 give 300, and content 250 gives 330, so the width is 330.
        chatBg.width = (int)Mathf.Max(vipLv.printedSize.x + name.printedSize.x + btnTransWidth + 100f, content.printedSize.x + 80f);
    }

    private void SetTimeValue(int _time)
    {
        time.text = TimeUtil.SecondsToTimeEx(_time, true);
    }

    private void SetContent()
    {
        string show_content = chatInfo.message;
        // Cleared first because the click handler is added only for invite links, and a rebuilt
        // item must not keep an older one.
        labelEvent.onClick.Clear();
        if (!string.IsNullOrEmpty(chatInfo.content) && chatInfo.content.StartsWith("dmyx://"))
        {
            // The text after the prefix is split on '/'; for example, a tail of td/5/2/7/9 gives
            // player 5, server 2, level 7 and mine 9. Ids that fail to parse stay 0.
            string[] strs = chatInfo.content.Substring("dmyx://".Length).Trim().Split('/');
            if (strs.Length >= 5 && strs[0].Equals("td"))
            {
                int playerid = 0;
                int serverId = 0;
                int levelId = 0;
                int minid = 0;
                string refName = string.Empty;
                int.TryParse(strs[1], out playerid);
                int.TryParse(strs[2], out serverId);
                int.TryParse(strs[3], out levelId);
                int.TryParse(strs[4], out minid);

                // The level id is looked up as a RefTDMine entry, whose Level selects the RefLevel
                // that supplies the shown name.
                RefLevel refLevel = RefLevel.GetRefLevel(RefTDMine.GetRef(levelId).Level);

                refName = refLevel.GetName();

                // The link payload inside [url=] is the colon-separated id text that
                // ClickInviteLabel splits: player, mine, server.
                show_content = string.Format("{0}: [064f67][url={1}:{2}:{3}][u]{4}[/u][/url][-]", GameMessage.GetLang("TD_Invite_Defence"),
                                                                    playerid, minid, serverId, refName);

                EventDelegate.Add(labelEvent.onClick, IsLineUpShowTip);
            }
            // Content with the prefix but without a valid td link still reaches this line and
            // shows the plain message.
            content.text = show_content.FormatColorString("[38210c]");

        }
        else
        {
            content.text = show_content.FormatColorString("[38210c]");
        }
    }

    #region
    private void ClickInviteLabel()
    {
        // Invite clicks are ignored while the player is in a dungeon.
        if (Singleton<StageMgr>.Instance.GameScene == GameStage.Dungeon)
        {
            return;
        }

        // Only the link under the last touch or click point is used, so clicks elsewhere on the
        // label do nothing.
        string url = content.GetUrlAtPosition(UICamera.lastHit.point);

        if (!string.IsNullOrEmpty(url))
        {
            string[] urlStrs = url.Split(':');
            int playerId = 0;
            int minId = 0;
            int sId = 0;
            if (urlStrs.Length >= 2)
            {
                int.TryParse(urlStrs[0], out playerId);
                int.TryParse(urlStrs[1], out minId);
                int.TryParse(urlStrs[2], out sId);
            }

            // The player's own invite is only logged. For other players, a mine already known to
            // GuildTDMgr shows a notice instead of sending a request.
            if (PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id != playerId)
            {
                TDMineInfo tDMineInfo = PluginSingleton<GuildTDMgr>.Instance.GetMineInfo(minId);

                //已经帮助过
                if (tDMineInfo != null)
                {
                    GameMessage.ShowMessage("$TDSendAlready");
                    return;
                }

                PluginSingleton<GuildTDMgr>.Instance.Send_C1219_GuildTD_Help_AskMineInfo(minId, sId);
                return;
            }
            Debug.Log("自己不能接受自己的邀请...");
        }
    }

    private void IsLineUpShowTip()
    {
        // While queued for a guild fight, the player is asked to confirm. Accepting sends the
        // leave-queue request and then follows the link, and declining does nothing.
        if (PluginSingleton<GuildWarMgr>.Instance.guildFightQueue.Count > 0)
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("KRquitqueue"), () => {
                PluginSingleton<GuildWarMgr>.Instance.Send_GuildWar_ReqLeaveGuildFightQueue(PluginSingleton<GuildWarMgr>.Instance.id);
                ClickInviteLabel();
            }, UnityEngineExtends.DoNothing, false);
        }
        else
            ClickInviteLabel();
    }
    #endregion

    public void Show(bool _show)
    {
        parent.SetActive(_show);
    }

    private string GetVIPTextColor(int _vipLv)
    {
        // Levels outside the listed ranges fall through to the last tag.
        if (_vipLv == 0)
            return "[e0cdb5]";

        if (_vipLv >= 1 && _vipLv <= 2)
            return "[84ff4e]";

        if (_vipLv >= 3 && _vipLv <= 4)
            return "[57faff]";

        if (_vipLv >= 6 && _vipLv <= 8)
            return "[ff6cf6]";

        return "[ffdd6f]";
    }

    private bool IsSystemMsg()
    {
        return chatInfo == null ? false : !chatInfo.IsSelf() && string.IsNullOrEmpty(chatInfo.name);   //玩家名为空，表示为系统公告
    }

    #region 翻译

    public IEnumerator GetTranslateData(string text, string target)
    {
        string GoogleTranslateKey = PluginSingleton<GeneralDefine>.Instance.GoogleTranslateKey;

        // The text is URL-escaped before it goes into the query string of the translation API
        // request; target is the language code passed by TranslateText.
        string url = string.Format("https://translation.googleapis.com/language/translate/v2?key={0}&q={1}&target={2}", GoogleTranslateKey, WWW.EscapeURL(text), target);

        WWW www = new WWW(url);
        yield return www;

        if (www.isDone)
        {
            if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
            {
                // The response JSON is parsed by Translation, and an empty result falls back to
                // the untranslated text.
                string translation = Singleton<Translation>.Instance.GetTranslatedTextByLitJson(www.text);

                if (string.IsNullOrEmpty(translation))
                {
                    translation = text;
                }

                translateContent.SetActive(true);

                // Reuses the content label's 8-character colour prefix so the translation matches
                // its colour.
                translateContent.text = translation.FormatColorString(content.text.Substring(0, 8));

                // The background only grows here: it takes the wider of its current width and the
                // translation plus 80.
                chatBg.width = (int)Mathf.Max(chatBg.width, translateContent.printedSize.x + 80f);

                // Anchoring the bottom to the translation label stretches the bubble down to cover
                // it.
                chatBg.bottomAnchor.target = translateContent.transform;

                chatBg.ResetAnchors();

                // Waits one frame so the new size and anchors apply before the table repositions.
                yield return null;

                // An empty key never matches lastKey, so the list repositions without jumping to
                // the end.
                BaseWindowWrapper<ChatWindow>.instance.GetCurrentGroup().RefreshView(string.Empty);
            }
            else
            {
                Debug.LogError(www.error);
            }
        }
    }

    private void TranslateText()
    {
        if (translateContent.gameObject.activeSelf)//隐藏翻译文本
        {
            translateContent.SetActive(false);
            translateContent.text = string.Empty;

            float btnTransWidth = 0f;

            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(btn_translate.transform);
            btnTransWidth = b.size.x;
            // Recomputes the width as SetGroupValue does, always counting the button, since this
            // handler is only attached when translation is enabled.
            chatBg.width = (int)Mathf.Max(vipLv.printedSize.x + name.printedSize.x + btnTransWidth + 100f, content.printedSize.x + 80f);

            // Anchoring back to the content label shrinks the bubble to the message alone.
            chatBg.bottomAnchor.target = content.transform;

            chatBg.ResetAnchors();

            // Passing this item's name scrolls to the end only if it is the newest message.
            BaseWindowWrapper<ChatWindow>.instance.GetCurrentGroup().RefreshView(parent.name);
        }
        else//显示翻译文本
        {
            string contentStr = content.text;

            //去掉 FormatColorString 加上的前8个字符和后3个字符
            contentStr = contentStr.Substring(8, contentStr.Length - 11);

            // An empty message sends no request.
            if (!string.IsNullOrEmpty(contentStr))
            {
                // Started through CoDelegator; the translation label appears only when the request
                // succeeds.
                CoDelegator.Coroutine(GetTranslateData(contentStr, PluginSingleton<GeneralDefine>.Instance.TranslateLanguage));
            }
        }
    }

    #endregion
}
