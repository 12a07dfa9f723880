/*
 * Lists hire rewards as rows cloned from a template into a table and keeps a proxy for each row by
 * reward id. SetData opens the window, reuses the rows from the previous call in order, creates
 * rows for extra rewards, destroys leftover rows and lays the table out again. Get All sends the
 * commission request and closes the window.
 */
using c2g;
using System.Collections.Generic;
using UnityEngine;

public class MainRewardWindow : BaseWindowWrapper<MainRewardWindow>
{
	private UIButton btnGetAll;

	private UITable table;

	private GameObject prefab;

	/// <summary>
	/// Keyed by reward id; Dictionary.Add throws if two rewards share an id.
	/// </summary>
	private Dictionary<int, HireRewardProxy> friendInfoProxyList = new Dictionary<int, HireRewardProxy>();

	protected override void OnOpen()
	{
		base.OnOpen();
	}

	protected override void OnClose()
	{
		base.OnClose();
	}

	protected override void OnInitUIControlLogic()
	{
		btnGetAll = uiPrefab.GetChildControl<UIButton>("Btn_AllReceive");
		prefab = uiPrefab.GetChildControl<Transform>("Panel/Container_Sweep").gameObject;
		table = uiPrefab.GetChildControl<UITable>("Panel/Table");
		EventDelegate.Set(btnGetAll.onClick, OnGetAll);
	}

	public void SetData(List<HireRewardInfo> rewardList)
	{
		DoOpen();
		// A snapshot of the old rows taken before the map is cleared. With 3 old rows and 5
		// rewards, 3 are reused and 2 are created; with 5 old rows and 2 rewards, 2 are reused and
		// 3 are destroyed.
		List<HireRewardProxy> list = new List<HireRewardProxy>(friendInfoProxyList.Values);
		friendInfoProxyList.Clear();
		int num = 0;
		int count = list.Count;
		foreach (HireRewardInfo reward in rewardList)
		{
			if (count > num)
			{
				HireRewardProxy hireRewardProxy = list[num];
				hireRewardProxy.SetData(reward);
				friendInfoProxyList.Add(reward.id, hireRewardProxy);
			}
			else
			{
				AddHireRewardInfo(reward);
			}
			num++;
		}
		// Rows past the last reward are destroyed and are not kept in friendInfoProxyList.
		for (int i = num; i < count; i++)
		{
			HireRewardProxy hireRewardProxy2 = list[i];
			hireRewardProxy2.go.Destroy();
		}
		table.repositionNow = true;
	}

	public void AddHireRewardInfo(HireRewardInfo info)
	{
		// Clones the template under the table and registers the new row under its reward id.
		GameObject gameObject = NGUITools.AddChild(table.gameObject, prefab);
		HireRewardProxy hireRewardProxy = new HireRewardProxy(gameObject);
		hireRewardProxy.SetData(info);
		friendInfoProxyList.Add(info.id, hireRewardProxy);
	}

	private void OnGetAll()
	{
		PluginSingleton<FriendMercenaryMgr>.Instance.SendGetCommissionInfo();
		DoClose();
	}
}
