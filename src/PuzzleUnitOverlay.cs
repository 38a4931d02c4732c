/*
 * Shows one god's portrait, name, comment and three weapon markers, then animates the portrait
 * into place. Prepare fills the labels and texture from master, so Master must be called before it
 * runs. show_builtins and hide_builtins stagger fade, scale and slide tweens off baseDelay. With
 * useMoving on, the portrait starts at firstPosition with a random push, and Update moves it each
 * frame toward destination with a damped spring until it is within 0.3 units, where it snaps in
 * place and stops.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Boo.Lang;
using FiveRocksUnity;


[Serializable]
public class PuzzleUnitOverlay : PuzzleOverlayBase
{
	public UnitMaster master;
	public bool useMoving = true;
	public Vector3 firstPosition;
	
	protected GameObject unit_image;
	protected UITexture unit_image_texture;
	protected GameObject unit_name;
	protected UILabel unit_name_label;
	protected GameObject unit_comment;
	protected UILabel unit_comment_label;
	/// <summary>
	/// Holds Weapon_0 to Weapon_2 in slot order; entries may be null and are skipped by every loop
	/// over them.
	/// </summary>
	protected List weapons;

	protected float elapsed_time;
	protected Vector3 velocity = Vector3.zero;
	protected Vector3 force = Vector3.zero;
	/// <summary>
	/// Once this is set, Update stops moving the portrait.
	/// </summary>
	protected bool goal;	
	
	public override void Awake ()
	{
		base.Awake ();
		unit_image = this.GetChild ("UnitImage");
		unit_image_texture = unit_image.GetComponent<UITexture> ();
		unit_name = this.GetChild ("UnitName");
		unit_name_label = unit_name.GetComponent<UILabel> ();
		unit_comment = this.GetChild ("UnitComment");
		unit_comment_label = unit_comment.GetComponent<UILabel> ();
		weapons = new List (new object[] { 
			this.GetChild ("Weapon_0"),
			this.GetChild ("Weapon_1"),
			this.GetChild ("Weapon_2")
		}, true);
	}
	
	public override string comment {
		get { return master.localizedComment; }
	}
	
	public override void Prepare ()
	{
		unit_name_label.text = master.localizedName;
		unit_comment_label.text = this.comment;
		unit_image_texture.mainTexture = master == null ? null : MenuMonoBehaviour.LoadCharacterTexture (master.name) as Texture;
		// Player.weapons maps a god name to a list of per-slot values. A slot with no entry, or
		// with a value of 0 or less, gets the empty base sprite. For example, ws = [2, 0] marks
		// slots 1 and 2 empty and leaves slot 0 unchanged.
		List ws = Player.weapons [master.name] as List;
		int i = -1;
		foreach (GameObject w in weapons) {
			i++;
			if (w == null) {
				continue;
			}
			if ((ws == null || i >= ws.Count ? 0 : Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (ws [i])) <= 0) {
				w.GetComponent<UISprite> ().spriteName = "mark_equip_base";
			}
		}
	}
	
	public override float baseDelay {
		get { return 0.5f; }
	}
	
	public override float titleDelay {
		// The title fades in 0.3 s after baseDelay, while the name and comment start at baseDelay
		// + 0.32 and + 0.33.
		get { return this.baseDelay + 0.3f; }
	}
	
	public override float backgroundDelay {
		get { return this.baseDelay; }
	}
		
	public override void show_builtins (bool animated)
	{
		base.show_builtins (animated);
		if (useMoving) {
			force = this.random_force ();
			unit_image.transform.localPosition = firstPosition;
			// The portrait rotates to 0 over 0.8 s from a start angle drawn by RandomAbs(405,
			// 450).
			MenuMonoBehaviour.Animate (MenuMonoBehaviour.EaseOutBack (MenuMonoBehaviour.FromR (MenuMonoBehaviour.TweenR (unit_image, 0.8f, 0f), MenuMonoBehaviour.RandomAbs (405f, 450f))), animated);
		} else {
			// Placed directly at destination: force and velocity are still zero, so Update
			// measures zero distance and sets goal on its first frame.
			unit_image.transform.localPosition = destination ();
		}
		unit_image.transform.localScale = Vector3.zero;
		MenuMonoBehaviour.Animate (MenuMonoBehaviour.EaseOutBack (MenuMonoBehaviour.FromS (MenuMonoBehaviour.TweenS (unit_image, 0.4f, 1f), 0f)), animated);
		MenuMonoBehaviour.Animate (MenuMonoBehaviour.EaseOutSine (MenuMonoBehaviour.Delay (MenuMonoBehaviour.FromA (MenuMonoBehaviour.TweenA (unit_name, 0.4f, 1f), 0f), this.baseDelay + 0.32f)), animated);
		MenuMonoBehaviour.Animate (MenuMonoBehaviour.EaseInOutSine (MenuMonoBehaviour.Delay (MenuMonoBehaviour.FromY (MenuMonoBehaviour.TweenY (unit_name, 0.4f, unit_name.transform.localPosition.y), unit_name.transform.localPosition.y - 20), this.baseDelay + 0.32f)), animated);
		MenuMonoBehaviour.Animate (MenuMonoBehaviour.EaseOutSine (MenuMonoBehaviour.Delay (MenuMonoBehaviour.FromA (MenuMonoBehaviour.TweenA (unit_comment, 0.4f, 1f), 0f), this.baseDelay + 0.33f)), animated);
		foreach (GameObject weapon in weapons) {
			if (weapon == null) {
				continue;
			}
			MenuMonoBehaviour.Animate (MenuMonoBehaviour.EaseOutSine (MenuMonoBehaviour.Delay (MenuMonoBehaviour.FromA (MenuMonoBehaviour.TweenA (weapon, 0.4f, 1f), 0f), this.baseDelay + 0.45f)), animated);
		}
	}
	
	public override void hide_builtins (bool animated)
	{
		base.hide_builtins (animated);
		MenuMonoBehaviour.Animate (MenuMonoBehaviour.EaseInBack (MenuMonoBehaviour.TweenS (unit_image, 0.3f, 0)), animated);
		MenuMonoBehaviour.Animate (MenuMonoBehaviour.Delay (MenuMonoBehaviour.EaseOutSine (MenuMonoBehaviour.FromA (MenuMonoBehaviour.TweenA (unit_name, 0.3f, 0), 1f)), 0.04f), animated);
		MenuMonoBehaviour.Animate (MenuMonoBehaviour.Delay (MenuMonoBehaviour.EaseOutSine (MenuMonoBehaviour.FromA (MenuMonoBehaviour.TweenA (unit_comment, 0.3f, 0), 1f)), 0.06f), animated);
		foreach (GameObject weapon in weapons) {
			if (weapon == null) {
				continue;
			}
			MenuMonoBehaviour.Animate (MenuMonoBehaviour.EaseOutSine (MenuMonoBehaviour.Delay (MenuMonoBehaviour.FromA (MenuMonoBehaviour.TweenA (weapon, 0.3f, 0), 1f), 0.06f)), animated);
		}
	}
	
	public override Vector3 random_force ()
	{
		// The push has a uniformly random direction and a length of 40 to 90. Update adds it and
		// then multiplies it by 0.7 each frame, so it dies out within a few frames.
		float angle = UnityEngine.Random.Range (0, 2 * Mathf.PI);
		float length = UnityEngine.Random.Range (40.0f, 90.0f);
		float x = length * Mathf.Cos (angle);
		float y = length * Mathf.Sin (angle);
		var force = new Vector3 (x, y, 0);
		return force;
	}
	
	public override void Update ()
	{
		float delta_time = Time.deltaTime;
		elapsed_time += delta_time;
		if (!goal) {
			var dest = this.destination ();
			Vector3 movement = Vector3.zero;
			movement += force;
			force *= 0.7f;
			// Velocity eases toward 15% of the remaining offset at a rate of 0.3 per frame at 30
			// fps. For example, from rest 100 units away, velocity becomes 100 * 0.15 * 0.3 = 4.5
			// after one such frame.
			velocity += ((dest - unit_image.transform.localPosition) * 0.15f - velocity) * 0.3f * 30 * delta_time;
			movement += velocity;
			unit_image.transform.localPosition += movement;
			if ((dest - unit_image.transform.localPosition).magnitude < 0.3f) {
				goal = true;
				unit_image.transform.localPosition = dest;
			}
		}
	}
	
	public override Vector3 destination ()
	{
		return new Vector3 (-152, 97, 0);
	}
	
	public PuzzleUnitOverlay Master (UnitMaster m)
	{
		master = m;
		return this;
	}

	public PuzzleUnitOverlay UseMoving (bool m)
	{
		useMoving = m;
		return this;
	}

	public PuzzleUnitOverlay FirstPosition (Vector3 fp)
	{
		firstPosition = fp;
		return this;
	}
}
