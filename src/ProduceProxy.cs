/*
 * Drives one row of the item source list. It binds the row's labels, button and background texture
 * once, and SetData then fills the row from a produce record looked up by ID. RefreshTip picks
 * which of two tip labels shows, based on whether the source's feature or level is open. The
 * switch in SetData wires the row button to the matching screen. The same proxy is reused for
 * different IDs, so every pass replaces the button handler rather than adding one. A missing
 * record, or a first-buy entry once the first-crystal flag is set, hides the row instead of
 * filling it.
 */
using UnityEngine;

public class ProduceProxy
{
    public GameObject go;
    public UILabelEx lblDesc;
    public UILabelEx lblTipOpen;
    public UILabelEx lblTipNoOpen;
    public UILabelEx lblState;
    public UIButtonEx btnClick;
    public UITexture textureBg;

    /// <summary>
    /// Item this row was opened for; the Normal-level click handler reads it when opening level
    /// preparation.
    /// </summary>
    private RefUniformItem viewItem;

    public ProduceProxy(GameObject _go)
    {
        go = _go;
        // The button sits on the row root itself, not on a child.
        btnClick = go.GetComponent<UIButtonEx>();
        lblDesc = go.GetChildControl<UILabelEx>("Lbl_Content");
        lblTipOpen = go.GetChildControl<UILabelEx>("Lbl_Tip");
        lblTipNoOpen = go.GetChildControl<UILabelEx>("Lbl_Tip2");
        lblState = go.GetChildControl<UILabelEx>("Lbl_State");
        textureBg = go.GetChildControl<UITexture>("Texture_Bg");
    }

    public void SetData(int produceId, RefUniformItem _viewItem)
    {
        RefProduce refProduce = RefProduce.GetRef(produceId);
        // A produce ID without a record hides the row and leaves its earlier text, tips and
        // handler as they were.
        if (refProduce == null)
        {
            go.SetActive(false);
            return;
        }
        viewItem = _viewItem;
        // Tip visibility depends only on the record's dungeon type and the current unlock state,
        // and is set before the row is activated.
        RefreshTip(refProduce);
        go.SetActive(true);
        lblDesc.text = refProduce.GetDesc();
        // Hidden by default; it is shown again only for Normal levels whose LevelMgr type is
        // Special.
        lblState.enabled = false;
        ChangeBg(refProduce.BgIcon);
        switch (refProduce.DungeonType)
        {
            case DungeonType.Normal:
                // EventDelegate.Set replaces any handler left from a previous entry on this reused
                // row. The lambda reads the viewItem field at click time.
                EventDelegate.Set(btnClick.onClick, () =>
                {
                    DefaultOpen.OpenLevelPrepareWindow(refProduce.ID, viewItem);
                });
                RefLevel levelData = RefLevel.GetRefLevel(refProduce.ID);
                if (levelData != null)
                {
                    if (PluginSingleton<LevelMgr>.Instance.GetLevelType(levelData) == AdventureType.Special)
                        lblState.enabled = true;
                }
                break;
            case DungeonType.Arena:
                EventDelegate.Set(btnClick.onClick, DefaultOpen.OpenPvpWindow);
                break;
            case DungeonType.RiskArena:
                EventDelegate.Set(btnClick.onClick, DefaultOpen.OpenRichRiskWindow);
                break;
            case DungeonType.DT_ArenaCenter:
                EventDelegate.Set(btnClick.onClick, DefaultOpen.OpenArenaSelectWindow);
                break;
            case DungeonType.LADDER_ARENA:
                EventDelegate.Set(btnClick.onClick, DefaultOpen.OpenLadderArenaWindow);
                break;
            case DungeonType.Boss:
                EventDelegate.Set(btnClick.onClick, DefaultOpen.OpenBossLevelWindow);
                break;
            case DungeonType.TrailDungeon:
                EventDelegate.Set(btnClick.onClick, DefaultOpen.OpenTrialWindow);
                break;
            case DungeonType.EndlessTower:
                EventDelegate.Set(btnClick.onClick, DefaultOpen.OpenClimbTowerWindow);
                break;
            case DungeonType.DT_ElementLevel:
                EventDelegate.Set(btnClick.onClick, DefaultOpen.OpenElementLevel);
                break;
            case DungeonType.DT_WORLD_BOSS:
                EventDelegate.Set(btnClick.onClick, DefaultOpen.OpenWorldBossWindow);
                break;
            case DungeonType.DT_Divination:
                EventDelegate.Set(btnClick.onClick, DefaultOpen.OpenDivinationWindow);
                break;
            case DungeonType.DT_MarketShop:
                EventDelegate.Set(btnClick.onClick, DefaultOpen.OpenMarketShopWindow);
                break;
            case DungeonType.DT_GuildShop:
                EventDelegate.Set(btnClick.onClick, DefaultOpen.OpenGuildShopWindow);
                break;
            case DungeonType.DT_WorldShop:
                // The PVP unlock is checked only when clicked: a locked player gets a message
                // instead of the shop, although RefreshTip shows this entry's open tip.
                EventDelegate.Set(btnClick.onClick, () =>
                {
                    if (PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.PVP) == false)
                    {
                        GameMessage.ShowMessage("CannotEnterWorldShop");
                        return;
                    }
                    ShopStaticWindow.instance.OpenWindow(StoreType.Salary);
                });
                break;
            case DungeonType.DT_MagicShop:
                // The magic and pet shop entries both open the market shop window, each on its own
                // tab.
                EventDelegate.Set(btnClick.onClick, () =>
                {
                    DefaultOpen.OpenMarketShopWindow(MarketTab.DestinationTab);
                });
                break;
            case DungeonType.DT_PetShop:
                EventDelegate.Set(btnClick.onClick, () =>
                {
                    DefaultOpen.OpenMarketShopWindow(MarketTab.PetTab);
                });
                break;
            case DungeonType.DT_FirestBuy:
                // With the first-crystal flag set, the row is hidden and returns before any
                // handler is set. RefreshTip has already run and marked it open.
                if (Singleton<ShopBuyCrystalMgr>.Instance.isFirstBuyCrystal)
                {
                    go.SetActive(false);
                    return;
                }
                EventDelegate.Set(btnClick.onClick, DefaultOpen.OpenFirstBuyWindow);
                break;
            case DungeonType.DT_Maze:
                EventDelegate.Set(btnClick.onClick, DefaultOpen.OpenMazeWindow);
                break;
            case DungeonType.DT_MazeShop:
                // Like the world shop, the maze shop checks the Maze unlock only when clicked and
                // shows a message if it is locked.
                EventDelegate.Set(btnClick.onClick, () =>
                {
                    if (PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Maze) == false)
                    {
                        GameMessage.ShowMessage("CannotEnterMaze");
                        return;
                    }
                    ShopStaticWindow.instance.OpenWindow(StoreType.Maze);
                });
                break;
            case DungeonType.DT_ActMaze:
                EventDelegate.Set(btnClick.onClick, () =>
                {
                    DefaultOpen.OpenActivityWindowByProduct(ActivityType.MazeRichMan);
                });
                break;
            case DungeonType.DT_Resource:
                EventDelegate.Set(btnClick.onClick, DefaultOpen.OpenMineSelectWindow);
                break;
            case DungeonType.BalanceArena:
                EventDelegate.Set(btnClick.onClick, DefaultOpen.OpenBalanceArena);
                break;
            default:
                // An unknown type clears the button's handler, so a reused row never opens the
                // previous source's screen.
                btnClick.onClick.Clear();
                Debug.LogError("未知的枚举类型：" + refProduce.DungeonType);
                break;
        }
    }

    public void RefreshTip(RefProduce refProduce)
    {
        // Stays false for unknown types and for Normal levels with no level record, so those rows
        // show the not-open tip.
        bool isOpen = false;
        switch (refProduce.DungeonType)
        {
            case DungeonType.Normal:
                RefLevel levelData = RefLevel.GetRefLevel(refProduce.ID);
                if (levelData != null)
                    isOpen = PluginSingleton<LevelMgr>.Instance.IsOpenLevel(levelData);
                break;
            case DungeonType.Arena:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.ArenaPVP);
                break;
            case DungeonType.RiskArena:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.RichRisk);
                break;
            case DungeonType.DT_ArenaCenter:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.PVP);
                break;
            case DungeonType.LADDER_ARENA:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.LadderArena);
                break;
            case DungeonType.Boss:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.BossLevel);
                break;
            case DungeonType.TrailDungeon:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.TrialTask);
                break;
            case DungeonType.EndlessTower:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.DreamLand);
                break;
            case DungeonType.DT_ElementLevel:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.ElementLevel);
                break;
            case DungeonType.DT_WORLD_BOSS:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.WorldBoss);
                break;
            case DungeonType.DT_Divination:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Gacha);
                break;
            case DungeonType.DT_MarketShop:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.UT_MarketShop);
                break;
            case DungeonType.DT_TowerShop:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.MoneyTower);
                break;
            case DungeonType.DT_GuildShop:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Guild);
                // The guild shop needs both the Guild unlock and a guild sid other than 0: with
                // the unlock done but sid 0, isOpen ends false.
                isOpen &= !PluginSingleton<GuildMgr>.Instance.guildInfo.sid.Equals(0L);
                break;
            case DungeonType.DT_WorldShop:
                // World shop and first-buy entries always count as open here; their own checks
                // happen in the click handler and in SetData.
                isOpen = true;
                break;
            case DungeonType.DT_MagicShop:
                // Magic and pet shops both depend on the market shop unlock.
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.UT_MarketShop);
                break;
            case DungeonType.DT_PetShop:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.UT_MarketShop);
                break;
            case DungeonType.DT_FirestBuy:
                isOpen = true;
                break;
            case DungeonType.BalanceArena:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.BalancedArena);
                break;
            case DungeonType.DT_Maze:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Maze);
                break;
            case DungeonType.DT_MazeShop:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Maze);
                break;
            case DungeonType.DT_ActMaze:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Level_Act20002);
                break;
            case DungeonType.DT_Resource:
                isOpen = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Mine);
                break;
            default:
                Debug.LogError("未知的枚举类型：" + refProduce.DungeonType);
                break;
        }
        // Exactly one of the two tip labels is visible after each call.
        lblTipOpen.gameObject.SetActive(isOpen);
        lblTipNoOpen.gameObject.SetActive(!isOpen);
    }

    private void ChangeBg(string textureName)
    {
        // A row without a background texture logs an error and keeps its current look.
        if (textureBg == null)
        {
            Debug.LogError("找不到texture");
            return;
        }
        // The background comes from a material asset named BgIcon plus ".mat", and only its main
        // texture is copied onto the UITexture.
        Material bgTexture = PluginSingleton<LocalAssetMgr>.Instance.Load_UIAsset<Material>(textureName + ".mat");
        // When the load returns null, the previous texture stays, so a reused row can keep an
        // earlier entry's background.
        if (bgTexture != null)
            textureBg.mainTexture = bgTexture.mainTexture;
        else
        {
            Debug.LogError("ChangeRole: load " + textureName + ".mat failed!");
            return;
        }
    }
}
