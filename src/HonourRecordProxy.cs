/*
 * Binds one fight record row: time since the fight, score change, win or loss and attack or
 * defense icons, the opponent's portrait, and a playback button that requests the fight review. A
 * null record hides the row, which is how HonorArenaRecordWindow clears unused rows.
 */
using UnityEngine;

public class HonourRecordProxy : UIGroup
{
    UIButton buttonView;
    UILabelEx recordTime;
    UILabelEx deltaScore;
    UISprite matchResult;
    UISprite matchType;

    long fightId;
    ArenaRecordInfo record;
    UIPlayerGroup playerGroup = new UIPlayerGroup();
    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        buttonView = _parent.GetChildControl<UIButton>("Btn_Playback");
        recordTime = _parent.GetChildControl<UILabelEx>("Lbl_WhenToFight");
        deltaScore = _parent.GetChildControl<UILabelEx>("Spt_State/Lbl_Grades");
        matchResult = _parent.GetChildControl<UISprite>("Spt_State/Spt_State");
        matchType = _parent.GetChildControl<UISprite>("Spt_Action");

        playerGroup.InitGroup(parent.GetChildControl<Transform>("Prefab_PlayerGroup").gameObject);
    }

    public void SetGroupValue(ArenaRecordInfo _record)
    {
        // For a null record, sid and fightId are reset to 0 before the row is hidden.
        sid = _record != null ? _record.sideInfo.cid : 0;

        fightId = _record != null ? _record.fightId : 0;

        if (_record == null)
        {
            parent.SetActive(false);
            return;
        }
        record = _record;

        parent.SetActive(true);

        recordTime.text = TimeUtil.TimeStampToMaxDesc((int)_record.saveTime, VersionMgr.Instance.serverNow);

        // In the final stage the shown score comes from the configured per-result values, and only
        // attack fights (fightType 0) earn it; a defense record shows +0.
        if (HonorArenaMgr.Instance.isFinalState)
        {
            int delta = 0;
            if (_record.fightType == 0)
            {
                switch (_record.result)
                {
                    case 0:
                        delta = GeneralDefine.Instance.GloryArena_FinalWinScore;
                        break;
                    case 1:
                        delta = GeneralDefine.Instance.GloryArena_FinalLoseScore;
                        break;
                    case 2:
                        delta = GeneralDefine.Instance.GloryArena_FinalDrawScore;
                        break;
                }
            }
            deltaScore.text = "+" + delta;
        }
        else
        {
            // Outside the final stage the sign follows the result: e.g. result 1 with scoreDelta
            // 12 shows -12, and a win with scoreDelta -5 still shows +5.
            bool isPositive = _record.result == 0;
            deltaScore.text = (isPositive ? "+" : "-") + Mathf.Abs(_record.scoreDelta);
        }


        // Only result 0 counts as a win here; draws use the loss icon.
        RefIcon.SetSprite(matchResult, _record.result == 0 ? "ArenaWin" : "ArenaLose");
        RefIcon.SetSprite(matchType, _record.fightType == 0 ? "ArenaAtk" : "ArenaDef");

        parent.name = (1000000000000000 - _record.saveTime).ToString();//让排序名字比之前的实际记录时间短，这样可以从尾部追加

        EventDelegate.Set(buttonView.onClick, OnReviewClick);
        playerGroup.SetGroupValue(_record.sideInfo);
        playerGroup.groupButton.onClick.Clear();

    }

    void OnReviewClick()
    {
        // HonorArenaRecordWindow handles the reply and opens the review.
        HonorArenaMgr.Instance.SendReadGloryArenaFightReview(record.sideInfo.serverId, record.sideInfo.cid, fightId);
    }
}
