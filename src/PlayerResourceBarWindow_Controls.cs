/*
 * Looks up the bar's controls in the prefab once and wires their buttons. The main and back
 * containers each get their own stamina, gold and crystal groups, and both sets share the same add
 * handlers, so either bar buys the same way.
 */
using UnityEngine;

public partial class PlayerResourceBarWindow : BaseWindowWrapper<PlayerResourceBarWindow>
{
    /// <summary>
    /// Binds the bar once: on the main screen the stamina, gold and crystal with their add buttons,
    /// VIP, experience, portrait, mail, chat and buffs; on other screens the back bar with its
    /// resources, back button and title.
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        containerMain = uiPrefab.GetChildControl<Transform>("Container_Main").gameObject;
        mainStrength = BindResource("Container_Main/Strength", OnAddStrengthEvent);
        mainGold = BindResource("Container_Main/Gold", OnAddGoldEvent);
        mainCystal = BindResource("Container_Main/Crystal", OnAddCystalEvent);
        // Press opens the stamina tips and release closes them, so the tips show only while the
        // button is held.
        EventDelegate.Add(mainStrength.groupButton.onPress, OpenStrengthTips);
        EventDelegate.Add(mainStrength.groupButton.onRelease, CloseStrengthTips);
        vipGroup.InitGroup(uiPrefab.GetChildControl<Transform>("Container_Main/Lbl_Vip").gameObject);
        exp = uiPrefab.GetChildControl<UIProgressBarEx>("Container_Main/Pgb_Exp");
        percent = uiPrefab.GetChildControl<UILabelEx>("Container_Main/Pgb_Exp/Lbl_Percent");
        playerGroup.InitGroup(uiPrefab.GetChildControl<Transform>("Container_Main/PlayerGroup").gameObject);
        mail = uiPrefab.GetChildControl<UIButton>("Container_Main/Btn_Mail");
        mailTag = uiPrefab.GetChildControl<UILabelEx>("Container_Main/Btn_Mail/Lbl_Tag");
        EventDelegate.Add(mail.onClick, DefaultOpen.OpenMailWindow);
        chat = uiPrefab.GetChildControl<UIButton>("Container_Main/Btn_Chat");
        chatButtonRedLabel = uiPrefab.GetChildControl<UILabel>("Container_Main/Btn_Chat/Lbl_Tag");
        EventDelegate.Add(chat.onClick, DefaultOpen.OpenChatWindow);
        buffTable = uiPrefab.GetChildControl<UITable>("Container_Main/Tab_Buff");
        buffPrefab = uiPrefab.GetChildControl<Transform>("Container_Main/Tab_Buff/Prefab_Buff").gameObject;
        // Hidden so the template itself is never shown in the buff table.
        buffPrefab.SetActive(false);

        containerBack = uiPrefab.GetChildControl<Transform>("Container_Back").gameObject;
        otherStrength = BindResource("Container_Back/Strength", OnAddStrengthEvent);
        otherGold = BindResource("Container_Back/Gold", OnAddGoldEvent);
        otherCystal = BindResource("Container_Back/Crystal", OnAddCystalEvent);
        levelBack = uiPrefab.GetChildControl<UIButtonEx>("Container_Back/Btn_Back");
        scenTitle = uiPrefab.GetChildControl<UILabelEx>("Container_Back/Lbl_Title");
        // The title starts hidden.
        scenTitle.SetActive(false);
    }

    /// <summary>Gold + asks to buy gold with crystal (the gold-launch prompt).</summary>
    void OnAddGoldEvent()
    {
        // Passes the gold-launch refresh type to ProcessAddEvent; the gold add buttons on both
        // bars use this handler.
        ProcessAddEvent(DailyRefresh_ValueType.RT_GoldLaunch);
    }

    /// <summary>
    /// Builds one resource group from the child at _path and adds _onAdd to its add button.
    /// EventDelegate.Add appends, so binding the same path twice would add the handler twice.
    /// </summary>
    ResourceUIButton BindResource(string _path, EventDelegate.Callback _onAdd)
    {
        ResourceUIButton resource = new ResourceUIButton();
        resource.InitGroup(uiPrefab.GetChildControl<Transform>(_path).gameObject);
        EventDelegate.Add(resource.add.onClick, _onAdd);
        return resource;
    }
}
