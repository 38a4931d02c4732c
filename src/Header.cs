/*
 * Drives the header panel that shows the stage title, the monster picture, its animated HP, its
 * turn counter and a new-high-score mark. HP changes go through the ValueInterpolator: the hp
 * methods set its destinationValue, and OnUpdateValue writes a value into the label. Damage, heal,
 * death and arrival each start tween chains and flip is_stable, and is_stable decides whether the
 * idle hop that random_walk reschedules every 5 seconds actually runs. Update refreshes the turn
 * label every frame and keeps the high-score mark just right of the printed score text.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Header : MenuMonoBehaviour {

	/// <summary>
	/// Loaded once in Awake and instantiated for each particle in MonsterHeal.
	/// </summary>
	protected GameObject heal_particle_prefab;
	protected GameObject monster;
	protected UITexture monster_texture;
	protected GameObject stage_number;
	protected UILabel stage_number_label;
	protected GameObject monster_life;
	protected UILabel monster_life_label;
	protected ValueInterpolator value_interpolator;
	protected GameObject monster_turn;
	protected UILabel monster_turn_label;
	/// <summary>
	/// Starts true, so the first update_display for a monster with no turn limit slides the turn
	/// widgets away, while one with a turn limit leaves them as they are.
	/// </summary>
	protected bool monster_turn_visible = true;
	protected GameObject mark_monster_turn;
	protected GameObject mark_monster_turn_label;
	protected GameObject high_score;
	protected UILabel high_score_label;
	protected GameObject mark_new_high_score;

	/// <summary>
	/// False from a hit, heal or death until recover finishes; while false, random_walk skips its
	/// hop but still reschedules.
	/// </summary>
	protected bool is_stable = true;
	/// <summary>
	/// Tilt left by the last hit; recover uses a nonzero value to swing the monster back upright.
	/// </summary>
	protected float monster_rotation = 0;
	/// <summary>
	/// Never assigned in this class; MonsterDamage passes it as the HP target the label counts
	/// toward.
	/// </summary>
	public long damagedHp = 0;
	/// <summary>
	/// When true, the hit bounce ends without calling recover; MonsterHeal calls recover itself.
	/// </summary>
	public bool damageWillHeal = false;

	/// <summary>
	/// Caches the child widgets by name and hides the new-high-score mark until HighScore shows it.
	/// </summary>
	public void Awake() {
		heal_particle_prefab = Resources.Load("menu/prefab/UnitParticle") as GameObject;

		monster = this.GetChild("Monster");
		monster_texture = monster.GetComponent<UITexture>();
		
		stage_number = this.GetChild("StageNumber");
		stage_number_label = stage_number.GetComponent<UILabel>();
		
		monster_life = this.GetChild("MonsterLife");
		monster_life_label = monster_life.GetComponent<UILabel>();
		
		value_interpolator = this.GetComponent<ValueInterpolator>();
		
		monster_turn = this.GetChild("MonsterTurn");
		monster_turn_label = monster_turn.GetComponent<UILabel>();
		
		mark_monster_turn = this.GetChild("MarkTurn");
		mark_monster_turn_label = this.GetChild("MarkTurnLabel");
		
		high_score = this.GetChild("HighScore");
		high_score_label = high_score.GetComponent<UILabel>();
		
		mark_new_high_score = this.GetChild("MarkNewHighScore");
		SetWidgetActive(mark_new_high_score, false);
	}

	// Use this for initialization
	public void Start () {
		// Order matters: update_display sets the HP destination and Update places the mark before
		// SyncNow is called on the interpolator.
		OnUpdateValue(0);
		update_display(false);
		Update();
		value_interpolator.SyncNow();
		
		start_random_walk();
	}
	
	public void OnUpdateValue(long val) {
		// Uses digit grouping, so 12345 becomes "12,345" in a culture with comma separators.
		monster_life_label.text = string.Format("{0:#,0}", val);
	}

	// Update is called once per frame
	public void Update () {
		if( monster_turn_visible ) {
			monster_turn_label.text = new System.Text.StringBuilder().Append( Player.monster.turn ).ToString();
		}
		
		// Mark x is the label x, minus 160, plus the printed text width, plus 28; for example, a
		// label at 200 with 100 wide text gives 200-160+100+28 = 168.
		float x = high_score.transform.localPosition.x - 160f + high_score_label.printedSize.x + 4f + 24f;
		Vector3 v = mark_new_high_score.transform.localPosition;
		v.x = x;
		mark_new_high_score.transform.localPosition = v;
	}
	
	public Vector3 monsterPosition {
		// World-space position of the monster's pivot.
		get { return monster.transform.TransformPoint(Vector3.zero); }
	}

	public void MonsterDamage() {
		is_stable = false;
		update_monster_hp(damagedHp);
		// The life label starts from the damage colour and, after 0.2s, eases back to the base
		// colour over 0.8s.
		EaseOutSine( Delay( FromC( TweenC(monster_life, 0.8f, RGB(0x032f55)), RGB(0xea5252)), 0.2f ) );
		
		var oy = monster.transform.localPosition.y;
		// Stored so that recover can undo the same tilt later.
		monster_rotation = RandomAbs(6f, 30f);
		// The monster jumps 80 to 90 units above its current y, falls back over 0.3s, and then
		// runs RecoverUnlessHealing.
		AnimateAndThen( EaseOutBack( Delay( TweenY(monster, 0.15f, oy+Random.Range(80f, 90f)), 0.1f ) ), true,
			() => AnimateAndThen( EaseOutSine( Delay(TweenY(monster, 0.3f, oy), 0.1f) ), true, RecoverUnlessHealing ));
		EaseOutBack( Delay( FromR( TweenR(monster, 0.15f, monster_rotation), 0) , 0.1f));
		// Quick squash to 0.75 by 1.25, then eases back to scale 1.
		AnimateAndThen( EaseInExpo( TweenS( monster, 0.12f, 0.75f, 1.25f ) ), true, () => {
			EaseOutExpo(TweenS(monster, 0.15f, 1f));
		});
		SoundEffector.Play("e_bent");
	}

	public void MonsterHeal() {
		is_stable = false;
		update_monster_hp();
		EaseOutSine( Delay(
			FromC(	TweenC(monster_life, 0.8f, RGB(0x032f55)), RGB(0x3389d4)),
			0.2f) );
		// Straightens the monster at once rather than waiting for the hit bounce.
		recover();
		var p = monster.transform.localPosition;
		// The float range is truncated by the cast, so 11.7 becomes 11 particles.
		for( int i=0, max=(int)Random.Range(8f, 12f); i!=max; i++ ) {
			// The name notwithstanding, this is an angle in radians from 0 to π, so particles fill
			// the upper half-disc of radius 150 centred 40 below the monster; for example, angle
			// π/2 with radius 100 gives an offset of (0, 60).
			var deg = Random.Range(0, (float)Mathf.PI);
			var rad = Random.Range(0, 150f);
			var x = rad * Mathf.Cos(deg);
			var y = rad * Mathf.Sin(deg);
			var pp = p + new Vector3(x, -40+y, 0);
			GameObject go = ((GameObject)Instantiate(heal_particle_prefab));
			// Parented to the header so the local position is in header space, and scale is set
			// here before UnitParticle.Start reads it.
			go.transform.parent = this.transform;
			go.transform.localPosition = pp;
			go.GetComponent<UnitParticle>().scale = Random.Range(0.5f, 1f);
		}
	}
	
	/// <summary>
	/// With a tilt of 30, the monster swings to -10 over 0.2s and then to 0, dipping 5 units
	/// meanwhile; is_stable turns true only when the dip ends. monster_rotation is cleared first,
	/// so a repeated call takes the else branch.
	/// </summary>
	public void recover() {
		if (monster_rotation != 0) {
			float oy = monster.transform.localPosition.y;
			AnimateAndThen( EaseInSine( TweenY(monster, 0.2f, oy-5f) ), true, () => {
				EaseOutSine( TweenY(monster, 0.06f, oy) );
				is_stable = true;
			});
			
			float rot = monster_rotation;
			monster_rotation = 0;
			AnimateAndThen( EaseInSine( FromR( TweenR(monster, 0.2f, rot/-3f), rot ) ), true, () => {
				EaseOutSine( FromR(TweenR(monster, 0.06f, 0), rot/-3f));
			});
		}
		else {
			is_stable = true;
		}
	}

	public void MonsterDead(Hash @params) {
		is_stable = false;
		// Clearing the texture is what lets the next MonsterNew recognise a fresh monster.
		update_monster_sprite(null);
		SoundEffector.Play("e_dead");
	}

	public void MonsterNew(Hash @params) {
		is_stable = true;
		// Only an empty texture triggers the entrance: input pauses, the monster resets and slides
		// from x 459 to 139; otherwise input resumes at once.
		if (monster_texture.mainTexture == null) {
			// disable player operation
			Player.isPausing = true;
			
			update_display(true);
			monster.transform.localScale = Vector3.one;
			monster.transform.localRotation = Quaternion.identity;
			EaseOutCubic( FromX( TweenX(monster, 0.5f, +139), +459) );
			
			SoundEffector.Play("e_appear");
			
			// Unpauses after 0.4s, slightly before the 0.5s slide ends.
			Invoke("after_new_monster_encountered", 0.4f);
		}
		else {
			Player.isPausing = false;
		}
	}
	
	public void after_new_monster_encountered() {
		// enable player operation
		Player.isPausing = false;
	}

	public void HighScore() {
		SetWidgetActive(mark_new_high_score, true);
		// Fades in and pops from scale 0 to 1, holds for 2s, fades out over 0.4s, and then
		// deactivates.
		Animate( TweenA(mark_new_high_score, 0.1f, 1), false );
		AnimateAndThen( EaseOutBack( FromS( TweenS(mark_new_high_score, 0.2f, 1), 0) ), true, () => {
			AnimateAndThen( EaseOutSine( Delay( TweenA(mark_new_high_score, 0.4f, 0), 2) ), true, () => {
				SetWidgetActive(mark_new_high_score, false);
			});
		});
		SoundEffector.Play("hi_score");
	}

	public void start_random_walk() {
		Invoke("random_walk", 5);
	}

	public void random_walk() {
		float oy = 0;
		if( is_stable ) {
			var ox = RandomAbs(0, 80);
			oy = RandomAbs(10, 20);
			// Hops to halfway along x and oy higher, then lands at base 139 plus ox; for example,
			// ox 40 and oy 15 give (159, -34), then (179, -49).
			AnimateAndThen( EaseInSine(TweenP(monster, 0.25f, +139.0f + ox/2, -49.0f + oy)), true, () => 
				EaseOutSine( TweenP(monster, 0.25f, +139.0f + ox, -49.0f)));
		}
		// Rescheduled on every call, so the loop keeps running whether or not a hop happened.
		start_random_walk();
	}
	
	public void update_display(bool animated) {
		var m = Player.monster;
		// Stage 0 or below shows the opening title instead of a stage number.
		if(Player.stage > 0) {
			stage_number_label.text = I18NModule._("Stage %0 : %1", new System.Text.StringBuilder().Append(Player.stage).ToString(), new System.Text.StringBuilder().Append(m.localizedName).ToString());
		}
		else {
			stage_number_label.text = I18NModule._("The Beginning of Adventure");
		}
		update_monster_hp();
		update_monster_sprite(m);

		// update monster turn label
		if( m.maxTurn > 0 ) {
			if( !monster_turn_visible ) {
				monster_turn_visible = true;
				
				SetWidgetActive(monster_turn, true);
				SetWidgetActive(mark_monster_turn, true);
				SetWidgetActive(mark_monster_turn_label, true);
				Animate( EaseOutCubic( Delay(FromX(TweenX(monster_turn, 0.4f, -291f), -451f), 0.1f)), animated );
				Animate( EaseOutCubic( Delay(FromX(TweenX(mark_monster_turn, 0.4f, -291f), -451f), 0.1f)), animated );
				Animate( EaseOutCubic( FromX(TweenX(mark_monster_turn_label, 0.4f, -100), -260) ), animated );
			}
		}
		else {
			if( monster_turn_visible ) {
				monster_turn_visible = false;
				
				AnimateAndThen( EaseInCubic( FromX(TweenX(monster_turn, 0.3f, -451f), -291f) ), animated, HideMonsterTurn);
				AnimateAndThen( EaseInCubic( FromX(TweenX(mark_monster_turn, 0.3f, -451f), -291f) ), animated, HideMarkTurn);
				AnimateAndThen( EaseInCubic( Delay(FromX(TweenX(mark_monster_turn_label, 0.3f, -260), -100), 0.1f) ), animated, HideMarkTurnLabel);
			}
		}
	}
	
	public void update_monster_hp() {
		update_monster_hp((long)Player.monster.hp);
	}
	public void update_monster_hp(long hp) {
		value_interpolator.destinationValue = hp;
	}

	public void update_monster_sprite(Monster m) {
		// A null monster clears the picture; otherwise the texture is loaded by the monster's
		// name.
		monster_texture.mainTexture = m == null ? null: LoadCharacterTexture(m.name) as Texture;
	}
	
	/// <summary>
	/// Callback at the end of MonsterDamage's bounce.
	/// </summary>
	internal void RecoverUnlessHealing() {
		if( !damageWillHeal ) {
			recover();
		}
	}

	internal void HideMonsterTurn() {
		SetWidgetActive(monster_turn, false);
	}

	internal void HideMarkTurn() {
		SetWidgetActive(mark_monster_turn, false);
	}

	internal void HideMarkTurnLabel() {
		SetWidgetActive(mark_monster_turn_label, false);
	}
}
