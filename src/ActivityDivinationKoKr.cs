/*
 * Shows a special divination draw: a featured card, prices for one and ten draws, a probability
 * string and a countdown. OnOpen reads the prices from LotteryMgr's activityRandom and the card,
 * probability and dates from ActivityMgr's superSpecialDrawInfo. OnPreOpen registers a draw-result
 * handler and the per-frame RefreshTime, and OnPreClose removes both. A successful draw result
 * opens DivinationResultWindow and plays its effect.
 */
using System;
using UnityEngine;
using CrystalNetClient;

/// <summary>
/// Korea
/// </summary>
public class ActivityDivinationKoKr:ActivitySubWindow
{
	ViewCardGroup viewCardGroup;
	UIButton btDrawOne;//抽1次
	UIButton btDrawTen;//抽10次
	UILabel lbTime;
	UILabel lbDrawOnePrice;//抽1次
	UILabel lbDrawTenPrice;//抽10次
	UILabel lbProbability;

	public ActivityDivinationKoKr()
	{
	}
	#region Override Methods
	protected override void OnInitUIControlLogic ()
	{
		base.OnInitUIControlLogic ();
		btDrawOne=uiPrefab.GetChildControl<UIButton>("Btn_DrawOnce");
		btDrawTen=uiPrefab.GetChildControl<UIButton>("Btn_DrawTen");
		// The rule button is hidden in this window.
		uiPrefab.GetChildControl<UIButton>("Btn_Rule").gameObject.SetActive(false);
		lbDrawOnePrice=uiPrefab.GetChildControl<UILabel>("Btn_DrawOnce/Lbl_Cost");
		lbDrawTenPrice=uiPrefab.GetChildControl<UILabel>("Btn_DrawTen/Lbl_Cost");
		lbProbability=uiPrefab.GetChildControl<UILabel>("Lbl_LuckValue");
		EventDelegate.Set(btDrawOne.onClick,OnDrawOne);
		EventDelegate.Set(btDrawTen.onClick,OnDrawTen);
		lbTime=uiPrefab.GetChildControl<UILabel>("Lbl_Time");
		viewCardGroup=new ViewCardGroup();
		viewCardGroup.InitGroup(uiPrefab.GetChildControl<Transform>("Prefab_CardView").gameObject);
	}

	protected override void OnPreOpen ()
	{
		base.OnPreOpen ();
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)MessageCateory.Role, (int)core.core.RoleCode.DrawRandomCardForClient, OnGetDrawCardResult);
		EventDelegate.Add(WindowManager.Instance.onUpdate,RefreshTime);//倒计时显示
	}

	protected override void OnPreClose ()
	{
		base.OnPreClose ();
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)MessageCateory.Role, (int)core.core.RoleCode.DrawRandomCardForClient, OnGetDrawCardResult);
		EventDelegate.Remove(WindowManager.Instance.onUpdate,RefreshTime);

	}

	protected override void OnClose ()
	{
		// Clears the card view with null when the window closes.
		viewCardGroup.SetCardGroupValue(null,this);
	}

	protected override void OnOpen ()
	{
		base.OnOpen ();
		// Prices come from the activity draw's RefRandomCard, read each time the window opens.
		RefRandomCard cost = Singleton<LotteryMgr>.Instance.activityRandom;
		lbDrawOnePrice.text=cost.OneCost.ToString();
		int dpro= PluginSingleton<ActivityMgr>.Instance.superSpecialDrawInfo.probability;
		// Values above 9 are split into a tens part and a ones digit, each prefixed by "Divine".
		// For example, 37 gives "Divine3Divine7" and 5 gives "Divine5".
		if(dpro > 9)
		{
			int n1 = dpro/10;
			int n2 = dpro - n1*10;
			lbProbability.text = "Divine"+n1.ToString()+"Divine"+n2.ToString();
		}
		else
		{
			lbProbability.text = "Divine"+dpro.ToString();
		}

		// A price turns red when the player's crystals fall below it.
		lbDrawOnePrice.color=PluginSingleton<PlayerInforMgr>.Instance.playerInfo.crystal>=cost.OneCost ? Color.white : Color.red;
		lbDrawTenPrice.text=cost.TenCost.ToString();
		lbDrawTenPrice.color=PluginSingleton<PlayerInforMgr>.Instance.playerInfo.crystal>=cost.TenCost ? Color.white : Color.red;

		viewCardGroup.defaultAnim = true;
		CardInfo cardInfo = new CardInfo ();
		// find card template.
		RefUniformItem mRefUniformItem = RefUniformItem.GetRef(PluginSingleton<ActivityMgr>.Instance.superSpecialDrawInfo.cardID);
		// The card is set only when a template exists for cardID, with a count of 1.
		if(mRefUniformItem != null)
		{
			cardInfo.SetRefData(mRefUniformItem.ItemID, 1);
			viewCardGroup.SetCardGroupValue(cardInfo,this);
		}
	}
	#endregion

	#region Private Method
	private void OnDrawOne()
	{
	}
	
	private void OnDrawTen()
	{
	}

	#endregion

	#region Net
	private void OnGetDrawCardResult(NetworkPacket packet)
	{
		c2g.S_DrawRandomCards.data ret=packet.GetPacketData<c2g.S_DrawRandomCards.data>();
		// Any result other than OK is dropped with no message.
		if (ret.res != core.ProtoEnum.GeneralErrorResult.GeneralOK)
			return;
		WindowManager.Instance.OpenAndRecordAllOpen<DivinationResultWindow>(BaseWindowWrapper<DivinationResultWindow>.instance);
		BaseWindowWrapper<DivinationResultWindow>.instance.PlayEffect();

	}
	#endregion

	private void RefreshTime()
	{
		DateTime dateBegin = PluginSingleton<ActivityMgr>.Instance.superSpecialDrawInfo.beginTime;
		DateTime dateEnd = PluginSingleton<ActivityMgr>.Instance.superSpecialDrawInfo.endTime;
		// Remaining time is measured against server time, not the device clock.
		TimeSpan timeSpan = dateEnd - PluginSingleton<VersionMgr>.Instance.serverNow;
		lbTime.color = Color.yellow;
		
		// Within the last six hours the countdown shows in red. After the end time it shows the
		// ended text, and before that it shows the date range.
		if (timeSpan.TotalHours <= 6 && timeSpan.TotalHours >= 0)
		{
			lbTime.color = Color.red;
			lbTime.text = GameMessage.GetLang("WorldBossFightLeft", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
		}
		else if(timeSpan.TotalHours < 0)
		{
			lbTime.text = GameMessage.GetLang("$Win_Act_End");
		}
		else
		{
			// The European format casts months to EURMonth and leaves out the hours that the other
			// format includes.
			if(PluginSingleton<VersionMgr>.Instance.europeandateformat)
			{
				lbTime.text = GameMessage.GetLang("$Win_Act_Time",(EURMonth)dateBegin.Month,dateBegin.Day,(EURMonth)dateEnd.Month,dateEnd.Day);
			}
			else
			{
				lbTime.text = GameMessage.GetLang("$Win_Act_Time",dateBegin.Month,dateBegin.Day,
				                                  dateBegin.Hour,dateEnd.Month,dateEnd.Day,dateEnd.Hour);
			}
		}
	}
}
