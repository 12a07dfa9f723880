/*
 * Runs the tutorial guide: the RefGuide table is grouped into chains of steps, and one step at a
 * time is current. Init groups the steps by BaseID into GuideGroup objects sorted by ID and
 * registers one handler per message type. Each handler checks the current step's begin or end
 * condition, then calls BeginGuide or EndCurrentGuide. EndCurrentGuide follows NextID and finishes
 * the group when the chain leaves it. Triggered and finished group IDs come from server packet (2,
 * 25) through SetGuideData, and GuideListener saves them back on session updates. NpcGuideData
 * entries show NPC notices, gated on the current group and on notices already shown.
 */
using System;
using System.Collections.Generic;
using c2g;
using CrystalNetClient;
using UnityEngine;

/// <summary>
/// Nested GuideGroup and NpcGuideData reach this state through
/// Singleton&lt;GameGuideMgr&gt;.Instance, including the private alreadyList, readyList and
/// RecordTriggleGuide.
/// </summary>
public class GameGuideMgr : Singleton<GameGuideMgr>
{
    /// <summary>
    /// Keyed by group ID (the BaseID shared by a chain of steps); each value holds that chain's
    /// steps in ascending ID order.
    /// </summary>
    private Dictionary<int, GuideGroup> guideList = new Dictionary<int, GuideGroup>();
    /// <summary>
    /// Keyed by RefNpcGuide ID; each entry registers its own message handler when constructed.
    /// </summary>
    private Dictionary<int, NpcGuideData> npcguideList = new Dictionary<int, NpcGuideData>();

    public bool isRevGuideData;  //是否收到引导信息返回..通过判定这个才会触发NPC的引导..要不然可能会出错

    /// <summary>
    /// Group IDs that were triggered but not finished; when no step is current, the first entry is
    /// used as the next step ID, so order matters.
    /// </summary>
    public List<int> triggerList = new List<int>();
    /// <summary>
    /// Group IDs already completed; AlreadyGuide reads it, and SetGuideData strips zeros from it.
    /// </summary>
    public List<int> finishList = new List<int>();
    /// <summary>
    /// NPC guide IDs whose notice has been shown; only GuideListener adds to it, moving them over
    /// from readyList.
    /// </summary>
    private List<int> alreadyList = new List<int>();
    /// <summary>
    /// NPC guide IDs shown since the last session update; they reach alreadyList only on the next
    /// GuideListener call.
    /// </summary>
    private List<int> readyList = new List<int>();

    /// <summary>
    /// RefGuide.ID of the current step, 0 when none; curGroup below holds that step's BaseID, and
    /// ChangeGuide always sets both together.
    /// </summary>
    private int curGuide = 0;
    public int curGroup = 0;
    public bool inGuideGroup = false;  //是否引导GROUP中..包含这段时间的对话
    public bool inGuideID = false;  //是否在引导ID中
    /// <summary>
    /// Set on load at team level 1; cleared whenever any group finishes with _finish true, and by
    /// FinishAllGuide.
    /// </summary>
    public bool isFirstGuide = false;  //是否第一次引导..

    public RefGuide CurGuide
    {
        // Looked up from curGuide on every read; the handlers below treat null as "no current
        // step".
        get
        {
            RefGuide guide = RefGuide.GetGuide(curGuide);
            return guide;
        }
    }
    public List<int> ReserveCard
    {
        // Falls back to a new empty list when curGroup has no group, for example when curGroup is
        // 0; otherwise the group's own list is returned, not a copy.
        get
        {
            GuideGroup group = null;
            guideList.TryGetValue(curGroup, out group);
            return group == null ? new List<int>() : group.reserveCard;
        }
    }

    public void Init()
    {
        // With the debug switch on, nothing is registered and no groups exist, so every later
        // lookup finds nothing.
        if (DebugGuide.IgnoreGuide)
            return;

        WinMsg.RegisterMsg(WinMsgType.REFRESH_GUIDE, OnWindowOpen);
        WinMsg.RegisterMsg(WinMsgType.COMBAT_BEGIN, OnCombatBegin);         //战斗开始
        WinMsg.RegisterMsg(WinMsgType.MEET_BOSS, OnMeetBoss);               //遭遇首领
        WinMsg.RegisterMsg(WinMsgType.FOCUS_CARD, OnFocusCard);             //点击一张卡牌
        WinMsg.RegisterMsg(WinMsgType.FOCUS_CARD_GROUP, OnFocusGroup);      //点击一组卡牌
        WinMsg.RegisterMsg(WinMsgType.FOCUS_BUTTON, OnFocusButton);         //点击一个按钮
        WinMsg.RegisterMsg(WinMsgType.FOCUS_TASK, OnFocusTask);             //点击一个任务
        WinMsg.RegisterMsg(WinMsgType.FOCUS_ARCHIVE, OnFocusArchive);       //点击一个实验
        WinMsg.RegisterMsg(WinMsgType.FOCUS_DAILY, OnFocusDaily);           //点击一个日常
        WinMsg.RegisterMsg(WinMsgType.GUIDE_PROTO, OnSendProto);            //发送协议
        WinMsg.RegisterMsg(WinMsgType.GUIDE_SKILL, OnGuideSkill);           //引导使用技能
        WinMsg.RegisterMsg(WinMsgType.GUIDE_END, OnGuideEnd);               //结束某个引导
        WinMsg.RegisterMsg(WinMsgType.CHANGE_CARDGROUP, OnReceiveProto);    //接收协议
        WinMsg.RegisterMsg(WinMsgType.GUIDE_UNLOCK_EFFECT, OnUnlockEffectEnd);   //引导解锁特效消息
        WinMsg.RegisterMsg(WinMsgType.START_GUIDE, DialogueGuideWindow.OnStartGuide);

        ProtolHandler.Instance.RegisterHandler(2, 25, OnLoadGuideData, true);
        ProtolHandler.Instance.RegisterHandler(2, 26, OnSaveGuideData, true);

        // Each step joins the group keyed by its BaseID. The group is built from the step whose ID
        // equals that BaseID, so that head row supplies the group condition and reserve cards.
        // Example: steps 1001 and 1002 with BaseID 1001 form one group keyed 1001, built from step
        // 1001.
        foreach (var guideBase in RefGuide.guide.Values)
        {
            GuideGroup guideGroup;
            if (!guideList.TryGetValue(guideBase.BaseID, out guideGroup))
            {
                RefGuide parent = null;
                RefGuide.guide.TryGetValue(guideBase.BaseID, out parent);
                guideGroup = new GuideGroup(parent);
                guideList.Add(guideBase.BaseID, guideGroup);
            }
            guideGroup.guideList.Add(guideBase);
        }
        foreach (var group in guideList.Values)
        {
            // Sorting makes guideList[0] the lowest-ID step, which every group trigger passes to
            // RecordTriggleGuide as the chain's start.
            group.guideList.Sort(SortGuideID);
        }
        foreach (var npc in RefNpcGuide.npcGuide.Values)
        {
            NpcGuideData data = new NpcGuideData(npc);
            npcguideList.Add(npc.ID, data);
        }
    }
    public void Clear()
    {
        // Removes the same handler pairs that Init added; groups are emptied afterwards.
        WinMsg.UnregisterMsg(WinMsgType.REFRESH_GUIDE, OnWindowOpen);
        WinMsg.UnregisterMsg(WinMsgType.COMBAT_BEGIN, OnCombatBegin);         //战斗开始
        WinMsg.UnregisterMsg(WinMsgType.MEET_BOSS, OnMeetBoss);               //遭遇首领
        WinMsg.UnregisterMsg(WinMsgType.FOCUS_CARD, OnFocusCard);             //点击一张卡牌
        WinMsg.UnregisterMsg(WinMsgType.FOCUS_CARD_GROUP, OnFocusGroup);      //点击一组卡牌
        WinMsg.UnregisterMsg(WinMsgType.FOCUS_BUTTON, OnFocusButton);         //点击一个按钮
        WinMsg.UnregisterMsg(WinMsgType.FOCUS_TASK, OnFocusTask);             //点击一个任务
        WinMsg.UnregisterMsg(WinMsgType.FOCUS_ARCHIVE, OnFocusArchive);       //点击一个实验
        WinMsg.UnregisterMsg(WinMsgType.FOCUS_DAILY, OnFocusDaily);           //点击一个日常
        WinMsg.UnregisterMsg(WinMsgType.GUIDE_PROTO, OnSendProto);            //发送协议
        WinMsg.UnregisterMsg(WinMsgType.GUIDE_SKILL, OnGuideSkill);           //引导使用技能
        WinMsg.UnregisterMsg(WinMsgType.GUIDE_END, OnGuideEnd);               //结束某个引导
        WinMsg.UnregisterMsg(WinMsgType.CHANGE_CARDGROUP, OnReceiveProto);    //接收协议
        WinMsg.UnregisterMsg(WinMsgType.GUIDE_UNLOCK_EFFECT, OnUnlockEffectEnd);   //引导解锁特效消息
        WinMsg.UnregisterMsg(WinMsgType.START_GUIDE, DialogueGuideWindow.OnStartGuide);

        ProtolHandler.Instance.UnregisterHandler(2, 25, OnLoadGuideData);
        ProtolHandler.Instance.UnregisterHandler(2, 26, OnSaveGuideData);

        guideList.Clear();
    }

    #region Private Function
    //这里是初始化
    public void SetGuideData(int _guideGroup, string _triggerList, string _finishList)
    {
        // Rebuilds progress from semicolon-separated ID strings, skipping empty pieces: "3;5;"
        // gives [3, 5]. int.Parse throws on a non-numeric piece.
        inGuideGroup = false;
        inGuideID = false;
        alreadyList.Clear();
        triggerList.Clear();
        string[] elements = _triggerList.Split(';');
        for (int i = 0; i < elements.Length; ++i)
        {
            if (string.IsNullOrEmpty(elements[i]) == false)
            {
                triggerList.Add(int.Parse(elements[i]));
            }
        }

        finishList.Clear();
        elements = _finishList.Split(';');
        for (int i = 0; i < elements.Length; ++i)
        {
            if (string.IsNullOrEmpty(elements[i]) == false)
            {
                finishList.Add(int.Parse(elements[i]));
            }
        }
        // Zeros are dropped from the finished list only: "0;7" leaves [7].
        finishList.RemoveAll(RemoveEmpty);

        // The saved group ID is used as a step ID, which works because a group's key equals its
        // head step's ID. ChangeGuide may still skip it if the group is finished or the level does
        // not match.
        RefGuide newGuide = RefGuide.GetGuide(_guideGroup);
        if (newGuide != null)
            ChangeGuide(newGuide);

        if (PlayerInforMgr.Instance.playerInfo.teamLevel == 1)
        {
            isFirstGuide = true;
            WinMsg.SendMsg(WinMsgType.TRIGGER_GUIDE_1, 0);
        }

        // The snapshot starts equal to the loaded state, so GuideListener does not save straight
        // back what was just loaded.
        listenGroup = curGroup;
        listenTrigger = new List<int>(triggerList);
        listenFinish = new List<int>(finishList);
        readyList = new List<int>();
        EventDelegate.Add(Session.onUpdate, GuideListener);
    }
    private int listenGroup = 0;
    private List<int> listenTrigger = new List<int>();
    private List<int> listenFinish = new List<int>();
    /// <summary>
    /// Called on every session update. It detects changes by comparing the group and the list sizes
    /// only, so trigger list [3] becoming [4] keeps count 1 and sends no save.
    /// </summary>
    private void GuideListener()
    {
        if (listenGroup != curGroup || listenTrigger.Count != triggerList.Count || listenFinish.Count != finishList.Count)
        {
            Send_SaveGuideData();
            listenGroup = curGroup;
            listenTrigger = new List<int>(triggerList);
            listenFinish = new List<int>(finishList);
        }
        // Promoting here, instead of in BeginNpcGuide, means an NPC guide whose PreID was shown
        // during this update waits until the next one.
        for (int i = 0; i < readyList.Count; ++i)
            alreadyList.Add(readyList[i]);
        readyList.Clear();
    }
    public static bool RemoveEmpty(int _obj)
    {
        // Predicate for RemoveAll: 0 means "no group" throughout this class.
        return _obj == 0;
    }
    public static int SortGuideID(RefGuide g1, RefGuide g2)
    {
        // Ascending by step ID, for List.Sort in Init.
        return g1.ID.CompareTo(g2.ID);
    }

    //强制开始一个引导
    public void ForceBeginGuide(int _guide)
    {
        // Clears the current step, then FinishGuideGroup(_guide, false) reopens the group and
        // records it. The RecordTriggleGuide call afterwards does not add it to the trigger list
        // twice, because of its Contains check.
        Debug.LogWarning("强制开始某个引导 ： " + _guide);
        ChangeGuide(null);
        FinishGuideGroup(_guide, false);
        RefGuide guideBase = RefGuide.GetGuide(_guide);
        RecordTriggleGuide(guideBase);
    }
    public void ForceFinishGuide(int _guide)
    {
        // FinishGuideGroup leaves curGuide untouched, so EndCurrentGuide still sees the step. The
        // next step in the same group is then rejected by ChangeGuide, because the group is now
        // finished.
        Debug.LogWarning("强制完成某个引导 ： " + _guide);
        FinishGuideGroup(_guide, true);
        if (curGroup == _guide)
            EndCurrentGuide();
    }
    public void ForceAddGuide(string[] _guides)
    {
        for (int i = 0; i < _guides.Length; ++i)
        {
            // Each entry must be a numeric group ID, otherwise int.Parse throws; each group is
            // reopened and recorded in turn, so the last one ends up current.
            int _guide = int.Parse(_guides[i]);
            RefGuide guideBase = RefGuide.GetGuide(_guide);
            FinishGuideGroup(_guide, false);
            RecordTriggleGuide(guideBase);
        }
    }
    public void ForceEndGuide()
    {
        // With no current group, FinishGuideGroup returns at once and EndCurrentGuide finds no
        // step.
        FinishGuideGroup(curGroup, true);
        EndCurrentGuide();
    }
    public void FinishAllGuide()
    {
        // Every known group key is marked finished and the trigger list is emptied, so no group
        // can become current again until data is reloaded.
        foreach (var guide in guideList.Keys)
        {
            if (!finishList.Contains(guide))
            {
                finishList.Add(guide);
            }
        }
        triggerList.Clear();

        // GUIDE_END is broadcast with the current step ID before it is cleared, so OnGuideEnd can
        // still match it against the current step.
        WinMsg.SendMsg(WinMsgType.GUIDE_END, curGuide);
        ChangeGuide(null);
        inGuideGroup = false;
        inGuideID = false;
        isFirstGuide = false;
        WinMsg.SendMsg(WinMsgType.UI_CLOSE_WINDOW, "DialogueGuideWindow");

        // The download window is opened only once the guide is off and downloads are waiting.
        if (DownloadMgr.Instance.delayDownLoadList.Count > 0)
            WinMsg.SendMsg(WinMsgType.UI_OPEN_WINDOW, "DownLoadWindow");
    }
    #endregion

    private void OnWindowOpen(params object[] _objs)
    {
        RefGuide _guide = CurGuide;
        if (_guide == null) return;
        if (_guide.BeginContidion != WinMsgType.REFRESH_GUIDE) return;
        // Payload: _objs[0] is handed to the step as guideObj, and _objs[1] is the window name,
        // compared ordinally against the begin value.
        string windowName = (string)_objs[1];
        if (!_guide.BeginConditionValue.Equals(windowName)) return;
        GuideData data = new GuideData(_guide, _objs[0]);
        BeginGuide(data);
    }
    private void OnCombatBegin(params object[] _objs)
    {
        RefGuide _guide = CurGuide;
        if (_guide == null) return;
        if (_guide.BeginContidion != WinMsgType.COMBAT_BEGIN) return;
        //战斗的开始会传递进战斗ID
        int combatID = (int)_objs[0];
        // An empty begin value matches any combat; otherwise the combat ID must equal the parsed
        // value.
        if (!string.IsNullOrEmpty(_guide.BeginConditionValue) && combatID != int.Parse(_guide.BeginConditionValue)) return;
        GuideData data = new GuideData(_guide, _objs[0]);
        BeginGuide(data);
    }
    private void OnMeetBoss(params object[] _objs)
    {
        RefGuide _guide = CurGuide;
        if (_guide == null) return;
        if (_guide.BeginContidion != WinMsgType.MEET_BOSS) return;//遭遇首领
        // Begins on any boss encounter, with no value to compare.
        GuideData data = new GuideData(_guide, _objs[0]);
        BeginGuide(data);
    }
    private void OnFocusCard(params object[] _objs)
    {
        RefGuide _guide = CurGuide;
        if (_guide == null) return;
        if (_guide.BeginContidion != WinMsgType.FOCUS_CARD) return;//点击一张卡牌
        // _objs[0] must be a GameObject, or the cast throws; it becomes the object that the guide
        // points at.
        GuideData data = new GuideData(_guide, (GameObject)_objs[0]);
        BeginGuide(data);
    }
    private void OnFocusGroup(params object[] _objs)
    {
        RefGuide _guide = CurGuide;
        if (_guide == null) return;
        if (_guide.BeginContidion != WinMsgType.FOCUS_CARD_GROUP) return;//点击一组卡牌
        GuideData data = new GuideData(_guide, (GameObject)_objs[0]);
        BeginGuide(data);
    }
    private void OnFocusButton(params object[] _objs)
    {
        RefGuide _guide = CurGuide;
        if (_guide == null) return;
        if (_guide.BeginContidion != WinMsgType.FOCUS_BUTTON) return;//点击一个按钮
        GuideData data = new GuideData(_guide, (GameObject)_objs[0]);
        BeginGuide(data);
    }
    private void OnFocusTask(params object[] _objs)
    {
        RefGuide _guide = CurGuide;
        if (_guide == null) return;
        if (_guide.BeginContidion != WinMsgType.FOCUS_TASK) return;//点击一个任务
        // Payload is task ID then its GameObject; the begin value must parse as an int here.
        int taskID = (int)_objs[0];
        if (taskID != int.Parse(_guide.BeginConditionValue)) return;
        GameObject taskGo = (GameObject)_objs[1];
        GuideData data = new GuideData(_guide, taskGo);
        BeginGuide(data);
    }
    private void OnFocusArchive(params object[] _objs)
    {
        RefGuide _guide = CurGuide;
        if (_guide == null) return;
        if (_guide.BeginContidion != WinMsgType.FOCUS_ARCHIVE) return;//点击一个实验
        // Same payload shape as OnFocusTask: ID first, GameObject second.
        int archiveID = (int)_objs[0];
        if (archiveID != int.Parse(_guide.BeginConditionValue)) return;
        GameObject archiveGo = (GameObject)_objs[1];
        GuideData data = new GuideData(_guide, archiveGo);
        BeginGuide(data);
    }
    private void OnFocusDaily(params object[] _objs)
    {
        RefGuide _guide = CurGuide;
        if (_guide == null) return;
        if (_guide.BeginContidion != WinMsgType.FOCUS_DAILY) return;//点击一个日常
        // Same payload shape again: activity ID, then the GameObject.
        int activityID = (int)_objs[0];
        if (activityID != int.Parse(_guide.BeginConditionValue)) return;
        GameObject activityGo = (GameObject)_objs[1];
        GuideData data = new GuideData(_guide, activityGo);
        BeginGuide(data);
    }
    private void OnSendProto(params object[] _objs)
    {
        RefGuide _guide = CurGuide;
        if (_guide == null) return;
        if (_guide.BeginContidion != WinMsgType.GUIDE_PROTO) return;//发送协议
        string proto = (string)_objs[0];
        // Proto names are compared case-insensitively, using the current culture.
        if (!_guide.BeginConditionValue.Equals(proto, StringComparison.CurrentCultureIgnoreCase)) return;
        GuideData data = new GuideData(_guide, proto);
        BeginGuide(data);
    }
    private void OnGuideSkill(params object[] _objs)
    {//引导使用技能
        RefGuide _guide = CurGuide;
        if (_guide == null) return;
        if (_guide.BeginContidion != WinMsgType.GUIDE_SKILL) return;
        GuideData data = new GuideData(_guide, _objs[0]);
        BeginGuide(data);
    }

    private void OnGuideEnd(params object[] _objs)
    {
        RefGuide _guide = CurGuide;
        if (_guide == null) return;
        // End handlers test EndContidion, not BeginContidion; here the end value must parse as the
        // ID of the step that was ended.
        if (_guide.EndContidion != WinMsgType.GUIDE_END) return;
        int guideID = (int)_objs[0];
        if (int.Parse(_guide.EndContidionValue) != guideID) return;
        EndCurrentGuide();
    }
    private void OnReceiveProto(params object[] _objs)
    {
        RefGuide _guide = CurGuide;
        if (_guide == null) return;
        if (_guide.EndContidion != WinMsgType.CHANGE_CARDGROUP) return;
        string proto = (string)_objs[0];
        // A case-insensitive string match of the end value ends the step.
        if (!_guide.EndContidionValue.Equals(proto, StringComparison.CurrentCultureIgnoreCase)) return;
        EndCurrentGuide();
    }
    private void OnUnlockEffectEnd(params object[] _objs)
    {
        RefGuide _guide = CurGuide;
        if (_guide == null) return;
        if (_guide.EndContidion != WinMsgType.GUIDE_UNLOCK_EFFECT) return;
        string groupName = (string)_objs[0];
        // The payload is a group name, matched case-insensitively against the end value.
        if (!_guide.EndContidionValue.Equals(groupName, StringComparison.CurrentCultureIgnoreCase)) return;
        EndCurrentGuide();
    }

    #region void
    public void FinishGuideGroup(int _groupID, bool _finish)
    {
        // 0 is ignored, so calls made while no group is current do nothing.
        if (_groupID == 0) return;
        Debug.LogWarning("引导组结束 : " + _groupID);
        if (_finish)
        {
            isFirstGuide = false;

            if (!finishList.Contains(_groupID))
                finishList.Add(_groupID);
            triggerList.Remove(_groupID);
            WinMsg.SendMsg(WinMsgType.FINISH_GUIDE, _groupID);
        }
        else
        {
            // Reopening removes the finished mark and records the group again, which also makes
            // its head step current.
            finishList.Remove(_groupID);
            RecordTriggleGuide(RefGuide.GetGuide(_groupID));
        }
        // Only fills an empty slot, using the first triggered group ID as a head step ID.
        if (curGuide == 0 && triggerList.Count > 0)
            ChangeGuide(RefGuide.GetGuide(triggerList[0]));
    }
    private void RecordTriggleGuide(RefGuide _guide)
    {
        // A finished group is never recorded again; otherwise it joins the trigger list once and
        // immediately replaces the current step through ChangeGuide.
        if (_guide == null) return;
        if (AlreadyGuide(_guide.BaseID)) return;
        Debug.LogWarning("记录引导组 : " + _guide.BaseID);
        if (!triggerList.Contains(_guide.BaseID))
            triggerList.Add(_guide.BaseID);
        ChangeGuide(_guide);
    }
    #endregion
    #region bool
    public bool AlreadyGuide(int _groupID)
    {
        // Group 0 never counts as done.
        if (_groupID == 0) return false;
        if (finishList.Contains(_groupID)) return true;
        return false;
    }
    #endregion

    #region Guide
    private void ChangeGuide(RefGuide _guide)
    {
        // Null clears both IDs but leaves inGuideID and inGuideGroup as they are.
        if (_guide == null)
        {
            curGuide = 0;
            curGroup = 0;
            Debug.LogWarning("清空引导");
            return;
        }
        // A finished group is removed from the triggers, and the next trigger is tried. This
        // recursion ends because each pass either removes one entry or accepts a step.
        if (AlreadyGuide(_guide.BaseID))
        {
            curGuide = 0;
            curGroup = 0;
            Debug.LogWarning("这个ID已经引导过了：" + _guide.BaseID);
            triggerList.Remove(_guide.BaseID);
            if (triggerList.Count > 0)
                ChangeGuide(RefGuide.GetGuide(triggerList[0]));
            return;
        }
        // Needs an exact level match when RestrictLevel is set: a step with RestrictLevel 5 at
        // team level 6 has its group marked finished and skipped.
        if (_guide.RestrictLevel != 0 && _guide.RestrictLevel != PlayerInforMgr.Instance.playerInfo.teamLevel)
        {
            Debug.LogWarning("引导和当前等级不符合：" + _guide.BaseID);
            FinishGuideGroup(_guide.BaseID, true);
            // FinishGuideGroup may already have picked the next triggered group when curGuide was
            // 0; the current step is started again here.
            if (curGroup != 0)
                ChangeGuide(RefGuide.GetGuide(curGuide));
            return;
        }

        curGuide = _guide.ID;
        curGroup = _guide.BaseID;
        Debug.LogWarning("切换引导 : " + _guide.ID);

        // The window's REFRESH_GUIDE may have already fired, so an open window starts the step at
        // once, with the step itself as guideObj.
        if (_guide.BeginContidion == WinMsgType.REFRESH_GUIDE &&
            Session.CheckWindowHasOpen(_guide.BeginConditionValue))
        {
            GuideData data = new GuideData(_guide, _guide);
            BeginGuide(data);
        }
    }
    private void BeginGuide(GuideData _data)
    {
        // Only one step runs at a time; further begin events are dropped until EndCurrentGuide
        // clears inGuideID.
        if (inGuideID) return;
        inGuideGroup = true;
        inGuideID = true;
        RefGuide _guide = _data.guide;
        Debug.LogWarning("引导开始: " + _guide.ID);
        if (_guide.GuideType != null && _guide.GuideType.Count > 0)
        {
            if (_guide.GuideType.Contains(GuideType.需要定位指引))
            {
                // The target widget is looked up by the path "ClickWindow/ClickWidget" under the
                // first UIRoot.
                Transform trans = UnityEngineExtends.GetChildControl<Transform>(UIRoot.list[0].gameObject, _guide.ClickWindow + "/" + _guide.ClickWidget);
                if (trans == null || string.IsNullOrEmpty(_guide.ClickWindow))
                {
                    Debug.LogError("肯定是你控件绝对路径配错了,无法开始这个引导");
                    // Broadcasts the step's own end message, as an int for GUIDE_END and as a
                    // string otherwise, so the matching end handler skips the step.
                    WinMsg.SendMsg(CurGuide.EndContidion, CurGuide.EndContidion == WinMsgType.GUIDE_END ? (object)int.Parse(CurGuide.EndContidionValue) : CurGuide.EndContidionValue);
                    return;//肯定是你控件绝对路径配错了,无法开始这个引导
                }
                _data.guideObj = trans.gameObject;
            }
            // Only steps with guide types send START_GUIDE, which Init routes to
            // DialogueGuideWindow.OnStartGuide.
            WinMsg.SendMsg(WinMsgType.START_GUIDE, _data);
        }
        // Always sent with the step ID; NpcGuideData entries with the GUIDE_NPC condition compare
        // it against their value.
        WinMsg.SendMsg(WinMsgType.GUIDE_NPC, _guide.ID);
    }
    public void EndCurrentGuide()
    {
        RefGuide guide = CurGuide;
        if (guide == null) return;
        // Cleared first, so that ChangeGuide can begin the next step right away if its window is
        // already open.
        inGuideID = false;
        Debug.LogWarning("结束引导 : " + guide.ID);
        RefGuide next = RefGuide.GetGuide(guide.NextID);
        //如果是第一次引导的..ONLY第一次..结束需要一个消息
        if (isFirstGuide)
            Send.SendMsg(SendType.FIRSTGUIDE_END, 0);
        //以下...否则读下一个引导..
        ChangeGuide(next);
        //如果下一个和当前这个Base 的ID不相等时候...代表是下一组引导了..需要记录一下..引导完成
        if (next == null || next.BaseID != guide.BaseID)
        {
            inGuideGroup = false;
            FinishGuideGroup(guide.BaseID, true);
        }
    }
    #endregion

    #region Proto
    private void OnLoadGuideData(NetworkPacket _msg)
    {
        // Handler for server packet (2, 25); isRevGuideData is set only after the state is
        // rebuilt.
        S_LoadClientGuide.data msg = _msg.GetPacketData<S_LoadClientGuide.data>();
        SetGuideData(msg.groupId, msg.triggerList, msg.finishList);
        isRevGuideData = true;
    }
    private void OnSaveGuideData(NetworkPacket _msg)
    {

    }

    public void Send_RequireGuideData()
    {
        Session.session.Send(make_C0219_LoadClientGuide.Make());
    }
    public void Send_SaveGuideData()
    {
        // Uses the same ";" format that SetGuideData parses, for example [3, 5] becomes "3;5" and
        // an empty list becomes "". Note the argument order: finished IDs are passed before
        // triggered ones.
        List<string> finishIDs = new List<string>();
        for (int i = 0; i < finishList.Count; ++i)
        {
            finishIDs.Add(finishList[i].ToString());
        }
        List<string> triggerIDs = new List<string>();
        for (int i = 0; i < triggerList.Count; ++i)
        {
            triggerIDs.Add(triggerList[i].ToString());
        }
        Session.session.Send(make_C021a_SaveClientGuide.Make(curGroup, string.Join(";", finishIDs.ToArray()), string.Join(";", triggerIDs.ToArray())));
    }
    #endregion

    /// <summary>
    /// Pairs a step with an event object: a window payload, a clicked GameObject, a proto string or
    /// the step itself; BeginGuide may replace it with the widget it finds.
    /// </summary>
    public class GuideData
    {
        public RefGuide guide;
        public object guideObj;

        public GuideData(RefGuide _guide, object _obj)
        {
            guide = _guide;
            guideObj = _obj;
        }
    }
    /// <summary>
    /// Built from a chain's head step. Its constructor registers one message handler, chosen by the
    /// group condition, and each handler records guideList[0], the lowest-ID step. A null head
    /// leaves the defaults and registers nothing.
    /// </summary>
    public class GuideGroup
    {
        public WinMsgType groupCondition = WinMsgType.NONE;
        public string conditionValue = string.Empty;
        public bool dontAgain;
        public List<RefGuide> guideList = new List<RefGuide>();
        public List<int> reserveCard = new List<int>();

        public GuideGroup(RefGuide _base)
        {
            if (_base == null) return;
            groupCondition = _base.GroupCondition;
            reserveCard = _base.ReserveCard;
            conditionValue = _base.GroupConditionValue;
            switch (groupCondition)
            {
                case WinMsgType.NONE:
                    break;
                case WinMsgType.LEVEL_CAHNGE: WinMsg.RegisterMsg(groupCondition, OnLevelChanged); break;
                case WinMsgType.FINISH_GUIDE: WinMsg.RegisterMsg(groupCondition, OnConditionValue); break;
                case WinMsgType.TRIGGER_GUIDE_1:
                case WinMsgType.TRIGGER_GUIDE_2:
                case WinMsgType.TRIGGER_GUIDE_3:
                case WinMsgType.TRIGGER_GUIDE_4:
                case WinMsgType.TRIGGER_GUIDE_5:
                case WinMsgType.TRIGGER_GUIDE_6:
                case WinMsgType.TRIGGER_GUIDE_7:
                case WinMsgType.TRIGGER_GUIDE_8:
                case WinMsgType.TRIGGER_GUIDE_9:
                case WinMsgType.TRIGGER_GUIDE_10: WinMsg.RegisterMsg(groupCondition, OnTriggerGuide); break;
                case WinMsgType.NEW_SYSTEM_OPEN: WinMsg.RegisterMsg(groupCondition, OnEnterNewSystem); break;
            }
        }
        private void OnLevelChanged(params object[] _objs)
        {
            // Fires only when the level crosses the target: with target 10, a change from 9 to 10
            // or from 8 to 12 triggers, but a change from 10 to 11 does not.
            int originLevel = (int)_objs[0];
            int targetLevel = (int)_objs[1];
            int target = int.Parse(conditionValue);
            if (originLevel < target && targetLevel >= target)
            {
                //这个方法不会重复清除..如果已经上一级就会拒绝添加
                Singleton<GameGuideMgr>.Instance.RecordTriggleGuide(guideList[0]);
            }
        }
        private void OnConditionValue(params object[] _objs)
        {
            // Chains this group after another one: the payload of FINISH_GUIDE is the finished
            // group ID.
            int gid = (int)_objs[0];
            int match = int.Parse(conditionValue);
            if (gid == match)
            {
                Singleton<GameGuideMgr>.Instance.RecordTriggleGuide(guideList[0]);
            }
        }
        private void OnTriggerGuide(params object[] _objs)
        {
            // Any of the TRIGGER_GUIDE_n messages starts the chain, without comparing a value.
            Singleton<GameGuideMgr>.Instance.RecordTriggleGuide(guideList[0]);
        }
        private void OnEnterNewSystem(params object[] _objs)
        {
            string template = (string)_objs[0];
            // An ordinal match of the opened system's template name against the condition value.
            if (template.Equals(conditionValue))
            {
                Singleton<GameGuideMgr>.Instance.RecordTriggleGuide(guideList[0]);
            }
        }
    }
    /// <summary>
    /// Registers one handler chosen by the begin condition. The two mob select and mob close
    /// conditions listen on the Send channel rather than WinMsg.
    /// </summary>
    public class NpcGuideData
    {
        private RefNpcGuide npcGuide;
        public NpcGuideData(RefNpcGuide _npcGuide)
        {
            npcGuide = _npcGuide;
            switch (_npcGuide.BeginCondition)
            {
                case WinMsgType.GUIDE_NPC: WinMsg.RegisterMsg(_npcGuide.BeginCondition, OnGuideBegin); break;
                case WinMsgType.GUIDE_NPC_OPEN:
                case WinMsgType.GUIDE_NPC_CLICK:
                case WinMsgType.GUIDE_NPC_CLOSE:
                case WinMsgType.GUIDE_NPC_OPEN_CLOSE:
                case WinMsgType.NPCINFO: WinMsg.RegisterMsg(_npcGuide.BeginCondition, OnGuideObject); break;
                case WinMsgType.GUIDE_NPC_MOB_SELECT: Send.RegisterMsg(SendType.GUIDE_SELECT_MOB, OnGuideSelectMob); break;
                case WinMsgType.GUIDE_NPC_MOB_CLOSE: Send.RegisterMsg(SendType.MAGIC_BEGIN_SEND, OnGuideMob); break;
                case WinMsgType.GUIDE_NPC_MOB_USE: WinMsg.RegisterMsg(WinMsgType.GUIDE_NPC_MOB_USE, OnGuideMob); break;
            }
        }
        private void OnGuideBegin(params object[] _objs)
        {
            // Matches the step ID that BeginGuide sends with GUIDE_NPC.
            int guideID = (int)_objs[0];
            if (int.Parse(npcGuide.BeginConditionValue) == guideID)
                BeginNpcGuide();
        }
        private void OnGuideObject(params object[] _objs)
        {
            // Shows its notice on any matching message, without comparing a value.
            BeginNpcGuide();
        }
        private void OnGuideSelectMob(params object[] _objs)
        {
            // The mob ID is read from payload index 2.
            int mobID = (int)_objs[2];
            if (int.Parse(npcGuide.BeginConditionValue) == mobID)
                BeginNpcGuide();
        }
        private void OnGuideMob(params object[] _objs)
        {
            // Shorter payloads are ignored; the mob ID is at index 1.
            if (_objs.Length < 2) return;
            int mobID = (int)_objs[1];
            if (int.Parse(npcGuide.BeginConditionValue) == mobID)
                BeginNpcGuide();
        }

        private void BeginNpcGuide()
        {
            // Group 0 makes the notice valid in any group. It shows once, and only after its PreID
            // notice has reached alreadyList.
            if (Singleton<GameGuideMgr>.Instance.curGroup == npcGuide.GuideGroupID || npcGuide.GuideGroupID == 0)
            {
                if (!Singleton<GameGuideMgr>.Instance.alreadyList.Contains(npcGuide.ID))
                {
                    if (npcGuide.PreID == 0 || Singleton<GameGuideMgr>.Instance.alreadyList.Contains(npcGuide.PreID))
                    {
                        Singleton<GameGuideMgr>.Instance.readyList.Add(npcGuide.ID);
                        GameMessage.ShowSystemNotice(GameMessage.GetLang(npcGuide.Dialogue), MessageWindowType.NPC_Guide);
                    }
                }
            }
        }
    }
}
