/*
 * Holds one monster's battle state. hp, turn and total_turn belong to each instance, while max hp,
 * heal, the turn limit and the other fixed values are read from the master hash on every access.
 * Both constructors call init() to reset from master, and the params constructor then restores
 * saved values in the shape to_hash produces. AddTurn runs the per-turn heal and the turn
 * countdown.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
[System.Serializable]
public class Monster
{
	protected Boo.Lang.Hash master;

	protected int total_turn;

	public int hp;

	public int turn;

	public Monster(Boo.Lang.Hash @params, Boo.Lang.Hash master)
	{
		this.master = master;
		init();
		// A missing or falsy entry keeps the value init() just set, so a saved hp of zero is
		// restored as maxHp.
		if(RuntimeServices.ToBool(@params["hp"])) {
			hp = RuntimeServices.UnboxInt32(@params["hp"]);
		}
		if(RuntimeServices.ToBool(@params["total_turn"])) {
			total_turn = RuntimeServices.UnboxInt32(@params["total_turn"]);
		}
		turn = RuntimeServices.UnboxInt32(@params["turn"]);
	}

	public Monster(Boo.Lang.Hash master)
	{
		this.master = master;
		init();
	}

	public int totalTurn
	{
		get { return total_turn; }
	}

	public string name
	{
		get { return master["monster"] as string; }
	}

	public string localizedName
	{
		get { return I18N.Text(name); }
	}

	public int maxHp
	{
		get { return RuntimeServices.UnboxInt32(master["hp"]); }
	}

	public int heal
	{
		get { return RuntimeServices.UnboxInt32(master["heal"]); }
	}

	public int maxTurn
	{
		get { return RuntimeServices.UnboxInt32(master["turn"]); }
	}

	public int popBox
	{
		get { return RuntimeServices.UnboxInt32(master["pop_box"]); }
	}

	public string dropUnit
	{
		get { return master["drop_unit"] as string; }
	}

	public string leaderBoardId
	{
		get { return master["android_leader_board_id"] as string; }
	}

	public bool isAlive
	{
		// A monster whose master hp is zero counts as alive whatever its hp, so it never dies.
		get { return hp > 0 || isFinal; }
	}

	public bool isDead
	{
		get { return !isAlive; }
	}

	public bool isFinal
	{
		get { return maxHp == 0; }
	}

	public Boo.Lang.Hash to_hash
	{
		get { return new Boo.Lang.Hash(){{"hp", hp}, {"turn", turn}, {"total_turn", total_turn}}; }
	}

	public void init()
	{
		hp = maxHp;
		turn = maxTurn;
	}

	public void Damage(int value)
	{
		hp -= value;
		hp = Utils.clamp(hp, 0, maxHp);
		if(hp <= 0) {
			hp = 0;
		}
	}

	public bool AddTurn()
	{
		AddTotalTurn(1);
		// Heal only tops up a living, damaged monster: with maxHp 100, hp 95 and heal 10 the sum
		// is 105, which is clamped to 100, and a MonsterHeal event is pushed.
		if(isAlive && heal > 0 && hp < maxHp) {
			hp += heal;
			hp = Utils.clamp(hp, 0, maxHp);
			PuzzleEvent.Push(new Boo.Lang.Hash(){{"name", "MonsterHeal"}, {"value", heal}});
			Utils.puts("hp => " + hp);
		}
		// The countdown stops at zero; when it reaches zero here, Player.monster is reset through
		// ReStart and true is returned.
		if(turn > 0) {
			turn -= 1;
			if(turn <= 0) {
				Player.monster.ReStart();
				return true;
			}
		}
		return false;
	}

	public void AddTotalTurn(int v)
	{
		total_turn += v;
	}

	public void ReStart()
	{
		init();
	}
}
