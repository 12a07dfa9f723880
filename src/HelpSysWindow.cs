/*
 * Builds a scrollable list of help entries, one row per RefHelpSystem record, and pages through it
 * with up and down arrows tied to a scroll bar. OnInitUIControlLogic clones a template row into a
 * table for each record. Rows whose isLable is "0" get a button that opens RuleWindow with the
 * record's localized title and content; other rows show only a title label and hide the button.
 * The arrows move the scroll bar by a fixed fraction, and each scroll bar change re-checks which
 * arrows are visible.
 */
using c2g;
using System;
using System.Collections.Generic;
using UnityEngine;

public class HelpSysWindow : BaseWindowWrapper<HelpSysWindow>
{
	/// <summary>
	/// One cloned row. Init binds the button to Turn, while infoTitle and infoContent are assigned
	/// afterwards by the window, so Turn reads whatever the window set last.
	/// </summary>
	public class HelpGroup : UIGroup
	{
		public UILabelEx helpName;

		public UILabelEx helpNameOnOpen;

		public GameObject button;

		public string infoContent;

		public string infoTitle;

		public UIButton clickButton;

		public void Init(GameObject _parent)
		{
			InitGroup(_parent);
			helpName = _parent.GetChildControl<UILabelEx>("Lbl_Title");
			helpNameOnOpen = _parent.GetChildControl<UILabelEx>("Btn_Temp/Lbl_Content");
			button = _parent.GetChildControl<Transform>("Btn_Temp").gameObject;
			clickButton = _parent.GetChildControl<UIButton>("Btn_Temp");
			EventDelegate.Set(clickButton.onClick, Turn);
		}

		public void Turn()
		{
			// Both fields are localization keys resolved at click time; infoContent is only
			// assigned for rows whose button stays visible.
			BaseWindowWrapper<RuleWindow>.instance.OpenAndShowRule(GameMessage.GetLang(infoTitle), GameMessage.GetLang(infoContent));
		}
	}

	private UIButton closeButton;

	private UILabel title;

	private UIPanel markPanel;

	/// <summary>
	/// Static, so every HelpSysWindow shares it; it is the template row cloned for each entry.
	/// </summary>
	private static GameObject checkButton;

	private UITable markTable;

	private UIScrollBar scrollBar;

	private UIScrollView scrollView;

	private UIButton btnNext;

	private UIButton btnPre;

	private int totalTitleNum;

	/// <summary>
	/// Row count treated as one page: at or below it both arrows are hidden, and it sets the scroll
	/// step.
	/// </summary>
	private int onePageTitleNum = 8;

	protected override void OnInitUIControlLogic()
	{
		base.OnInitUIControlLogic();
		markPanel = uiPrefab.GetChildControl<UIPanel>("UISv_Button/Panel");
		scrollView = uiPrefab.GetChildControl<UIScrollView>("UISv_Button/Panel");
		markTable = markPanel.gameObject.GetComponentInChildrenFast<UITable>();
		subUIPanels.Add(markPanel);
		if (markTable != null)
		{
			// Each table layout returns the scroll view to its start position, so the view matches
			// the rows added below.
			markTable.onReposition = scrollView.ResetPosition;
		}
		checkButton = uiPrefab.GetChildControl<Transform>("UISv_Button/Prefab_Temp").gameObject;
		closeButton = uiPrefab.GetChildControl<UIButton>("Btn_Out");
		title = uiPrefab.GetChildControl<UILabel>("Container_Bg/Lbl_Title");
		scrollBar = uiPrefab.GetChildControl<UIScrollBar>("UISv_Button/Prefab_ScrollBar");
		btnNext = uiPrefab.GetChildControl<UIButton>("UISv_Button/Btn_Down");
		btnPre = uiPrefab.GetChildControl<UIButton>("UISv_Button/Btn_Up");
		int num = 0;
		title.text = GameMessage.GetLang("SysHelp");
		Dictionary<int, RefHelpSystem>.ValueCollection values = RefHelpSystem.helpsystem.Values;
		foreach (RefHelpSystem item in values)
		{
			HelpGroup helpGroup = new HelpGroup();
			helpGroup.Init(NGUITools.AddChild(markTable.gameObject, checkButton));
			// Rows are named by their position in the record enumeration, "0", "1" and so on.
			helpGroup.parent.name = num.ToString();
			num++;
			helpGroup.infoTitle = item.Title;
			// A value of "0" marks a clickable entry; any other value makes a plain heading with
			// its button hidden.
			if (item.isLable == "0")
			{
				helpGroup.helpNameOnOpen.text = GameMessage.GetLang(item.Title);
				helpGroup.infoContent = item.Content;
			}
			else
			{
				helpGroup.helpName.text = GameMessage.GetLang(item.Title);
				helpGroup.button.SetActive(false);
			}
		}
		EventDelegate.Set(closeButton.onClick, new EventDelegate.Callback(Close));
		EventDelegate.Set(scrollBar.onChange, OnScorllBarChange);
		EventDelegate.Set(btnNext.onClick, OnNextClick);
		EventDelegate.Set(btnPre.onClick, OnPreClick);
		// Forces a layout, which through onReposition also resets the scroll view.
		markTable.repositionNow = true;
	}

	protected override void OnOpen()
	{
		base.OnOpen();
	}

	private void OnScorllBarChange()
	{
		RefreshArrowState();
	}

	private void RefreshArrowState()
	{
		// totalTitleNum is only refreshed here, so the arrow handlers use the count from the last
		// scroll bar change.
		totalTitleNum = markTable.children.Count;
		if (totalTitleNum <= onePageTitleNum)
		{
			btnPre.gameObject.SetActive(false);
			btnNext.gameObject.SetActive(false);
		}
		else
		{
			// Each arrow shows unless the bar sits exactly at its end, 0 for up and 1 for down.
			btnPre.gameObject.SetActive(scrollBar.value != 0f);
			btnNext.gameObject.SetActive(scrollBar.value != 1f);
		}
	}

	private void OnNextClick()
	{
		// Each click moves one page's share of the scrollable rows. With 20 rows the step is 8 /
		// 12 ≈ 0.667, so two clicks from 0 reach 0.667 and then min(1.333, 1) = 1. The arrows only
		// show when there are more rows than onePageTitleNum, so the divisor is then positive.
		float pageStep = (float)onePageTitleNum / (totalTitleNum - onePageTitleNum);
		scrollBar.value = Math.Min(pageStep + scrollBar.value, 1f);
	}

	private void OnPreClick()
	{
		float pageStep = (float)onePageTitleNum / (totalTitleNum - onePageTitleNum);
		scrollBar.value = Math.Max(scrollBar.value - pageStep, 0f);
	}
}
