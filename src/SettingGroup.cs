/*
 * Binds the settings panel's music, sound, graphics-quality, effect and recording controls to
 * stored values. OnInitUI must run first to find the child controls and preselect the current
 * quality level. Refresh then reloads each control from PlayerPrefs, QualitySetting and VersionMgr
 * and attaches change handlers. Each handler saves the new value and applies it at once to
 * SoundManager, QualitySetting or VersionMgr.
 */
using System.Collections.Generic;
using UnityEngine;

public class SettingGroup
{
	/// <summary>
	/// Used up by the first OnChangeWeRecClose call, which saves the value but skips the prompt;
	/// later calls may show it.
	/// </summary>
	private bool isFirstOpen = true;

	public GameObject parent;

	private UIToggle togMusicSwitch;

	private UISliderEx mSlider;

	private UIToggle togSoundSwitch;

	private UISliderEx sSlider;

	private UIToggle toggleHigh;

	private UIToggle toggleLow;

	private UIToggle toggleSimple;

	private UIToggle tgeEffectClose;

	private UIToggle tgeWeRecClose;

	private GameObject werecGo;

	public void OnInitUI(GameObject _parent)
	{
		this.parent = _parent;
		this.togMusicSwitch = this.parent.GetChildControl<UIToggle>("1Music/Tge_Button");
		this.mSlider = this.parent.GetChildControl<UISliderEx>("1Music/Slider_Bar");
		this.togSoundSwitch = this.parent.GetChildControl<UIToggle>("2Sound/Tge_Button");
		this.sSlider = this.parent.GetChildControl<UISliderEx>("2Sound/Slider_Bar");
		this.toggleHigh = this.parent.GetChildControl<UIToggle>("3Image/Tge_High");
		this.toggleLow = this.parent.GetChildControl<UIToggle>("3Image/Tge_Low");
		this.toggleSimple = this.parent.GetChildControl<UIToggle>("3Image/Tge_Middle");
		// All three quality toggles are cleared before the current level is selected, so a level
		// other than High, Low or Simple leaves none selected.
		this.toggleHigh.value = false;
		this.toggleLow.value = false;
		this.toggleSimple.value = false;
		this.tgeEffectClose = this.parent.GetChildControl<UIToggle>("4Effect/Tge_Effect");
		this.werecGo = this.parent.GetChildControl<Transform>("5Video").gameObject;
		// Refresh later sets this object's visibility from supportWeRec and the server flag, which
		// replaces the closeWeRec-based value set here.
		this.parent.GetChildControl<Transform>("5Video").gameObject.SetActive(!PluginSingleton<VersionMgr>.Instance.closeWeRec);
		this.tgeEffectClose.value = false;
		this.tgeWeRecClose = this.parent.GetChildControl<UIToggle>("5Video/Tge_Effect");
		if (this.tgeWeRecClose != null)
		{
			this.tgeWeRecClose.gameObject.SetActive(false);
		}
		switch (PluginSingleton<QualitySetting>.Instance.GetQualityLevel())
		{
		case GameQualityLevel.High:
			this.toggleHigh.value = true;
			break;
		case GameQualityLevel.Low:
			this.toggleLow.value = true;
			break;
		case GameQualityLevel.Simple:
			this.toggleSimple.value = true;
			break;
		}
	}

	public void Refresh()
	{
		this.werecGo.SetActive(PluginSingleton<VersionMgr>.Instance.supportWeRec && !PluginSingleton<VersionMgr>.Instance.GetServerCloseWeRec());
		// A missing key reads as 1, so music starts enabled, and any stored value other than 1
		// reads as off; the volume defaults to 0.2 and is clamped, so a stored 1.5 shows as 1.
		this.togMusicSwitch.value = ((PlayerPrefs.GetInt(ConstValue.MUSIC_SWITCH_KEY, 1) != 1) ? false : true);
		this.mSlider.value = Mathf.Clamp01(PlayerPrefs.GetFloat(ConstValue.MUSIC_VALUE_KEY, 0.2f));
		EventDelegate.Set(this.togMusicSwitch.onChange, OnMusicSwitchChanged);
		EventDelegate.Set(this.mSlider.onChange, OnMusicSldChange);
		this.togSoundSwitch.value = ((PlayerPrefs.GetInt(ConstValue.SOUND_SWITCH_KEY, 1) != 1) ? false : true);
		this.sSlider.value = Mathf.Clamp01(PlayerPrefs.GetFloat(ConstValue.SOUND_VALUE_KEY, 1f));
		EventDelegate.Set(this.togSoundSwitch.onChange, OnSoundSwitchChanged);
		EventDelegate.Set(this.sSlider.onChange, OnSoundSldChange);
		// The quality handlers are detached while the stored level is selected, so showing the
		// current level does not call SetQualityLevel again; the effect toggle below uses the same
		// detach, set and reattach order.
		EventDelegate.Remove(this.toggleHigh.onChange, ChangeGoodQuality);
		EventDelegate.Remove(this.toggleLow.onChange, ChangeFastQuality);
		EventDelegate.Remove(this.toggleSimple.onChange, ChangeSimpleQuality);
		switch (PluginSingleton<QualitySetting>.Instance.GetQualityLevel())
		{
		case GameQualityLevel.High:
			this.toggleHigh.value = true;
			break;
		case GameQualityLevel.Low:
			this.toggleLow.value = true;
			break;
		case GameQualityLevel.Simple:
			this.toggleSimple.value = true;
			break;
		}
		EventDelegate.Set(this.toggleHigh.onChange, ChangeGoodQuality);
		EventDelegate.Set(this.toggleLow.onChange, ChangeFastQuality);
		EventDelegate.Set(this.toggleSimple.onChange, ChangeSimpleQuality);
		EventDelegate.Remove(this.tgeEffectClose.onChange, OnChangeEffectClose);
		this.tgeEffectClose.value = PluginSingleton<VersionMgr>.Instance.localCloseEffect;
		EventDelegate.Set(this.tgeEffectClose.onChange, OnChangeEffectClose);
	}

	private void OnMusicSwitchChanged()
	{
		// Muting sets the volume to 0 but leaves the saved slider value alone, so turning music
		// back on restores, for example, 0.2.
		PlayerPrefs.SetInt(ConstValue.MUSIC_SWITCH_KEY, (!this.togMusicSwitch.value) ? 0 : 1);
		SoundManager.instance.audioMusic_Volumn = ((!this.togMusicSwitch.value) ? 0f : this.mSlider.value);
	}

	private void OnMusicSldChange()
	{
		PlayerPrefs.SetFloat(ConstValue.MUSIC_VALUE_KEY, this.mSlider.value);
		// Slider moves are always saved but applied only while the switch is on, so adjusting a
		// muted channel stays silent.
		if (this.togMusicSwitch.value)
		{
			SoundManager.instance.audioMusic_Volumn = this.mSlider.value;
		}
	}

	private void OnSoundSwitchChanged()
	{
		PlayerPrefs.SetInt(ConstValue.SOUND_SWITCH_KEY, (!this.togSoundSwitch.value) ? 0 : 1);
		SoundManager.instance.audioSound_Volumn = ((!this.togSoundSwitch.value) ? 0f : this.sSlider.value);
	}

	private void OnSoundSldChange()
	{
		PlayerPrefs.SetFloat(ConstValue.SOUND_VALUE_KEY, this.sSlider.value);
		if (this.togSoundSwitch.value)
		{
			SoundManager.instance.audioSound_Volumn = this.sSlider.value;
		}
	}

	private void ChangeFastQuality()
	{
		// onChange also fires when a toggle turns off, so this check lets only the newly selected
		// level be applied.
		if (this.toggleLow.value)
		{
			PluginSingleton<QualitySetting>.Instance.SetQualityLevel(GameQualityLevel.Low);
		}
	}

	private void ChangeGoodQuality()
	{
		if (this.toggleHigh.value)
		{
			PluginSingleton<QualitySetting>.Instance.SetQualityLevel(GameQualityLevel.High);
		}
	}

	private void ChangeSimpleQuality()
	{
		if (this.toggleSimple.value)
		{
			PluginSingleton<QualitySetting>.Instance.SetQualityLevel(GameQualityLevel.Simple);
		}
	}

	private void OnChangeWeRecClose()
	{
		// The value is saved and copied into VersionMgr before the first-call check, so even the
		// first change is kept.
		LocalSave.SetBool(PluginSingleton<VersionMgr>.Instance.closeWeRecKey, this.tgeWeRecClose.value);
		PluginSingleton<VersionMgr>.Instance.localCloseWeRec = this.tgeWeRecClose.value;
		if (this.isFirstOpen)
		{
			this.isFirstOpen = false;
			return;
		}
		// When the value is false, a tooltip is shown; one of its callbacks sets the toggle back
		// to true, which runs this method again, saves true and shows no prompt.
		if (!PluginSingleton<VersionMgr>.Instance.localCloseWeRec)
		{
			Session.ShowTooltip1(RefLanguage.GetLang("$NoVideoTip"), UnityEngineExtends.DoNothing, delegate
			{
				this.tgeWeRecClose.value = true;
			}, false);
		}
	}

	private void OnChangeEffectClose()
	{
		// Saved locally and mirrored into localCloseEffect, which Refresh reads back into the
		// toggle.
		LocalSave.SetBool(PluginSingleton<VersionMgr>.Instance.closeEffectKey, this.tgeEffectClose.value);
		PluginSingleton<VersionMgr>.Instance.localCloseEffect = this.tgeEffectClose.value;
	}
}
