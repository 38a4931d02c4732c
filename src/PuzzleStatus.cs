/*
 * Holds static state for the current puzzle. Init rebuilds the drop table and resets
 * PieceGenerator only when the stage or level differs from the previous call, so repeated calls
 * for the same puzzle keep the existing table. The table maps drop keys to counts read from
 * GameEnv constants; piece4 is forced to 0 on stage 0, and the saboteur count comes from
 * GameParam.
 */
using UnityEngine;
using System;
using Boo.Lang;


[Serializable]
public class PuzzleStatus
{
	public static string[] tacticses {
		get { return new string[] {"collect", "other"}; }
	}
	
	[NonSerialized]
	protected static Hash _data;
	
	public static Hash data {
		get { return _data; }
	}
	
	[NonSerialized]
	public static List boxs = new List ();
	
	[NonSerialized]
	public static int lv = -1;
	
	[NonSerialized]
	protected static int stage = -1;

	public static void Init (int stage, int lv)
	{
		// Both fields start at -1, so the first call with non-negative values always rebuilds.
		if (PuzzleStatus.stage != stage || PuzzleStatus.lv != lv) {
			PuzzleStatus.lv = lv;
			PuzzleStatus.stage = stage;
			init ();
			PieceGenerator.Reset ();
		}
	}
	
	public static void init ()
	{
		_data = new Hash ();
		_data.Add ("drop:piece1", Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (GameEnv.@const ["drop_piece1"]));
		_data.Add ("drop:piece2", Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (GameEnv.@const ["drop_piece2"]));
		_data.Add ("drop:piece3", Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (GameEnv.@const ["drop_piece3"]));
		_data.Add ("drop:piece4", drop_piece4 ());
		_data.Add ("drop:piece5", Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (GameEnv.@const ["drop_piece5"]));
		_data.Add ("drop:saboteur", drop_saboteur_num());
	}
	
	public static int drop_piece4 ()
	{
		return stage == 0 ? 0 : Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (GameEnv.@const ["drop_piece4"]);
	}
	
	public static int drop_saboteur_num ()
	{
		return GameParam.DropSaboteurNum (stage, lv);
	}
}
