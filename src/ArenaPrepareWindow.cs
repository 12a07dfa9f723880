/*
 * Shows the player's arena score and grade, with one row per offered opponent. Opening the window
 * registers for the arena info reply and then requests it. The reply handler redraws everything
 * from ArenaMgr's stored state, and closing the window unregisters. Rows are looked up in the
 * prefab the first time they are needed and reused on later replies.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The arena screen, opened beside the resource bar: the player's arena score and grade, and the
/// opponents the arena info reply (6/1) offers, each with a challenge that begins the arena fight.
/// </summary>
public class ArenaPrepareWindow : ScreenWindow<ArenaPrepareWindow>
{
    private UILabel lblScore;
    private UILabel lblGrade;
    private readonly List<GameObject> rows = new List<GameObject>();
    private readonly List<UIPlayerGroup> players = new List<UIPlayerGroup>();

    public ArenaPrepareWindow() : base(ToggleWindow.PlayerPVP)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        lblScore = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_Score");
        lblGrade = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_Grade");
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        // The handler is registered before the request below is sent, so the reply cannot arrive
        // while nothing is listening.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(6, 1, OnArenaInfo, false);
        Singleton<ArenaMgr>.Instance.Send_RequirePlayerArenaInfo();
    }

    protected override void OnClose()
    {
        base.OnClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(6, 1, OnArenaInfo);
    }

    private void OnArenaInfo(CrystalNetClient.NetworkPacket _msg)
    {
        long score = Singleton<ArenaMgr>.Instance.playerArenaInfo.score;
        lblScore.text = score.ToString();
        lblGrade.text = ArenaMgr.ArenaGradeLabel[ArenaMgr.GetArenaGrade(score)];
        List<ArenaOpponentInfo> opponents = Singleton<ArenaMgr>.Instance.opponents;
        // The loop runs to the larger of the opponent and row counts, so rows left from an
        // earlier, longer reply get hidden. For example, 3 rows and 2 opponents hides row index 2.
        for (int i = 0; i < Mathf.Max(opponents.Count, rows.Count); i++)
        {
            if (i == rows.Count)
            {
                // Row index i uses the child named Player(i+1), so index 0 is Player1. The rows
                // and players lists grow together and share indices.
                rows.Add(uiPrefab.GetChildControl<Transform>("UIGrid/Player" + (i + 1)).gameObject);
                players.Add(new UIPlayerGroup());
                players[i].InitGroup(rows[i].GetChildControl<Transform>("Prefab_PlayerGroup").gameObject);
            }
            rows[i].SetActive(i < opponents.Count);
            if (i < opponents.Count)
            {
                // This is a fresh local on each pass, so each button's lambda keeps its own
                // opponent's cid.
                ArenaOpponentInfo opponent = opponents[i];
                players[i].SetGroupValue(opponent);
                rows[i].GetChildControl<UILabel>("Lbl_Score").text = opponent.score.ToString();
                // EventDelegate.Set replaces the handler left from an earlier reply instead of
                // adding a second one.
                EventDelegate.Set(rows[i].GetChildControl<UIButton>("Btn_Challenge").onClick,
                    () => Singleton<ArenaCombatMgr>.Instance.Send_BeginArenaFight(opponent.cid));
            }
        }
    }
}
