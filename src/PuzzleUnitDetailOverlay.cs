/*
 * Extends the unit overlay with the actions a player can take on one god: share it, leave it,
 * browse other gods, or spend lightning to deploy or unlock it. Callers configure the overlay
 * through the chained Index, Unit and IsDeployed setters before it is shown. show_children and
 * hide_children pick the same branch from those fields, so each button that is shown is later
 * hidden. Actions that open another screen or notify a caller are deferred through
 * call_when_closed, and the overlay then closes itself.
 */
using UnityEngine;
using System;
using Boo.Lang;
using FiveRocksUnity;
using CompilerGenerated;


[Serializable]
public class PuzzleUnitDetailOverlay : PuzzleUnitOverlay
{
	/// <summary>
	/// This is the index passed to Player.RemoveUnit; while it stays -1, the Leave and Other Gods
	/// buttons are not shown.
	/// </summary>
	public int index = -1;
	public Unit unit;
	public bool isDeployed;
	public RemovedCallback removeHandler;
	/// <summary>
	/// Set once a deploy or unlock has passed both confirmations, just before the overlay closes.
	/// </summary>
	public bool isPerformedAction;
	
	protected GameObject share;
	protected OverlayButtonCell remove;
	protected OverlayButtonCell gods;
	protected OverlayLightningCell deploy;
	
	public override void Awake ()
	{
		base.Awake ();
		share = this.GetChild ("Share");
		AsButton (share).clickHandler = share_click_handler;
	}
	
	public override void Prepare ()
	{
		base.Prepare ();
		this.title.GetComponent<UILabel> ().text = I18NModule.@_ ("GOD DETAIL");
	}
	
	public override float baseDelay {
		get { return 0.1f; }
	}
	
	public override string comment {
		// With a unit set, level, attack and experience are appended to the base comment. Attack
		// becomes a percentage with one decimal: atk 0.1234 gives (int)123.4 = 123, then 12.3. The
		// checked cast throws on overflow.
		get { return unit != null ? I18NModule.@_ ("%0\n\nStatus:\nLevel %1\nAttack %2%\nEXP %3/%4", base.comment, unit.lv.ToString (), (checked ((int)(unit.atk * 1000)) / 10.0f).ToString (), unit.exp.ToString (), unit.maxExp.ToString ()) : base.comment; }
	}
	
	public override void show_children (bool animated)
	{
		if (unit != null) {
			MenuMonoBehaviour.Animate (MenuMonoBehaviour.Delay (MenuMonoBehaviour.EaseOutSine (MenuMonoBehaviour.FromA (MenuMonoBehaviour.TweenA (share, 0.4f, 1f), 0)), 0.7f), animated);
			// There are three cases when a unit is set. A unit at a roster index gets Leave and
			// Other Gods. A unit that is not deployed gets Deploy Now, priced at its master cost.
			// Otherwise only Close is shown.
			if (index >= 0) {
				remove = this.show_button_at (2.0f, animated, 0.67f).LabelText (I18NModule.@_ ("Leave")).ClickHandler (this.remove_click_handler);
				gods = this.show_button_at (1.0f, animated, 0.66f)
					.LabelText (I18NModule.@_ ("Other Gods"))
						.ClickHandler (gods_click_handler);
			} else if (!isDeployed) {
				this.show (deploy = this.make<OverlayLightningCell> ()
						.LabelText (I18NModule.@_ ("Deploy Now"))
						.Lightning (unit.master.cost)
						.ClickHandler (this.deploy_click_handler), 
					1.5f, animated, 0.67f);
			}
		} else {
			// With no unit, the share control is hidden, and Deploy Now uses the unlock cost
			// unless canUnlockforce excludes this god.
			SetWidgetActive (share, false);
			if (master.canUnlockforce) {
				this.show (deploy = this.make<OverlayLightningCell> ()
						.LabelText (I18NModule.@_ ("Deploy Now"))
						.Lightning (master.unlockCost)
						.ClickHandler (unlock_click_handler), 
					1.5f, animated, 0.67f);
			}
		}
		this.show_close (animated, 0.65f).LabelText (I18NModule.@_ ("Close"));
	}
	
	/// <summary>
	/// These branches must mirror show_children, because remove, gods and deploy are assigned only
	/// on the branch that showed them.
	/// </summary>
	public override void hide_children (bool animated)
	{
		if (unit != null) {
			MenuMonoBehaviour.Animate (MenuMonoBehaviour.Delay (MenuMonoBehaviour.EaseOutSine (MenuMonoBehaviour.FromA (MenuMonoBehaviour.TweenA (share, 0.3f, 0), 1f)), 0.07f), animated);
			if (index >= 0) {
				this.hide_button (remove, animated, 0.04f);
				this.hide_button (gods, animated, 0.045f);
			} else if (!isDeployed) {
				this.hide (deploy, animated, 0.04f);
			}
		} else if (master.canUnlockforce) {
			this.hide (deploy, animated, 0.04f);
		}
		this.hide_close (animated, 0.05f);
	}
	
	public override Vector3 random_force ()
	{
		return Vector3.zero;
	}
	
	public void share_click_handler ()
	{
		this.Share (I18NModule.@_ ("Checkout my %0 in @playMUJO! #mujo", master.localizedName));
	}
	
	public void remove_click_handler ()
	{
		MenuMonoBehaviour.PresentConfirm (I18NModule.@_ ("Are you sure?\n\n* %0's level doesn't reset and you can get the god from box again.", master.localizedName))
			.PositiveLabelText (I18NModule.@_ ("OK, Leave %0", master.localizedName)).PositiveIsDanger ().ConfirmHandler (this.remove_confirm_handler);
	}

	public void remove_confirm_handler (ConfirmOverlay overlay, bool positive)
	{
		if (positive) {
			// The unit is removed at once, but removeHandler runs only after the close finishes,
			// and it receives this overlay.
			Player.RemoveUnit (index);
			this.call_when_closed (delegate {
				if (removeHandler != null)
					removeHandler (this);
			});
			this.Close ();
		}
		overlay.Close ();
	}
	
	public void gods_click_handler ()
	{
		this.call_when_closed (delegate {
			MenuMonoBehaviour.PresentOverlay<UnitListOverlay> ();
		});
		this.Close ();
	}
	
	public void unlock_click_handler ()
	{
		deploy_now (master.unlockCost, "Unlock");
	}
	
	public void deploy_click_handler ()
	{
		deploy_now (unit.master.cost, "Deploy");
	}
	
	/// <summary>
	/// Two nested confirmations guard the spend: the deploy question first, then the lightning held
	/// and needed, both shown with thousands separators. Only when both are accepted does the close
	/// callback spend the lightning, create the unit, present the new-unit overlay, and log the
	/// action as the lower-cased type plus the god name.
	/// </summary>
	public void deploy_now (int cost, string type)
	{
		var request = new {
			cost = cost,
			type = type,
		};
		MenuMonoBehaviour.PresentConfirm (I18NModule.@_ ("Are you sure want to deploy %0 now?", master.localizedName)).ConfirmHandler (delegate(ConfirmOverlay overlay, bool positive) {
			if (positive) {
				MenuMonoBehaviour.PresentConfirm (I18NModule.@_ ("Your lightning will be used.\n\nHave:%0\nNeed:%1", Boo.Lang.Runtime.RuntimeServices.op_Modulus ("{0:#,0}", new int[] { Player.totalLightning }), Boo.Lang.Runtime.RuntimeServices.op_Modulus ("{0:#,0}", new int[] { request.cost }))).ConfirmHandler (delegate(ConfirmOverlay overlay2, bool positive2) {
					if (positive2) {
						this.call_when_closed (delegate {
							Player.UseLightning (request.cost);
							Player.InitUnit (master.name);
							MenuMonoBehaviour.PresentPuzzleOverlay<PuzzleNewUnitOverlay> (delegate(OverlayBase o_) { PuzzleNewUnitOverlay o = (PuzzleNewUnitOverlay)o_;
									return o.Master (master);
								});
							MenuMonoBehaviour.SendPlayLog (request.type.ToLower () + "/" + master.name);
							FiveRocksUnity.FiveRocks.TrackEvent ("Lightning", request.type, master.name, null, request.cost);
						});
						this.isPerformedAction = true;
						this.Close ();
					}
					overlay2.Close ();
				});
			}
			overlay.Close ();
		});
	}
	
	public PuzzleUnitDetailOverlay Index (int i)
	{
		index = i;
		return this;
	}
	
	public PuzzleUnitDetailOverlay Unit (Unit u)
	{
		unit = u;
		return this;
	}
	
	public PuzzleUnitDetailOverlay IsDeployed (bool d)
	{
		isDeployed = d;
		return this;
	}
}
