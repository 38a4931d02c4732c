/*
 * Clickable menu element: OnClick plays soundEffectName, which defaults to menu_tap_common, then
 * runs clickHandler, and touchEnabled switches the collider.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
[System.Serializable]
public class Button : MenuMonoBehaviour
{
	public string soundEffectName;
	public CompilerGenerated.VoidCallback clickHandler;
	public Button()
	{
		soundEffectName = "menu_tap_common";
	}

	public bool touchEnabled
	{
		get { return collider.enabled; }
		set { collider.enabled = value; }
	}


	public virtual void OnClick()
	{
		if(soundEffectName != null) {
			SoundEffector.Play(soundEffectName);
		}
		if(clickHandler != null) {
			clickHandler();
		}
	}
	
}
