/*
 * Static FIFO queue of event hashes shared across the game: Push appends, Shift removes and
 * returns the oldest or null when the queue is empty, and Clear empties it.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Boo.Lang;
[System.Serializable]
public class PuzzleEvent
{
	static public string shot_lightning;

	
	public PuzzleEvent()
	{

	}


	static protected Boo.Lang.List _queue  = new Boo.Lang.List();

	public static Boo.Lang.List queue{
		get { return _queue; }
	}

	public static void Clear()
	{
		_queue.Clear();
	}

	public static void Push(Boo.Lang.Hash param)
	{
		// BrokePiece events are queued without logging.
		if((param["name"] as string) != "BrokePiece") {
			Utils.puts("PuzzleEvent.Push(" + Utils.Serialize(param) + ")");
		}
		_queue.Add(param);
	}

	public static Boo.Lang.Hash Shift()
	{
		if(_queue.Count > 0){
			Boo.Lang.Hash first = _queue[0] as Boo.Lang.Hash;
			_queue.RemoveAt(0);
			return first;
		}
		return null;
	}

	public static void ShotLightning(string mode)
	{
		shot_lightning = mode;
		// Storing the mode also ends the player's pause.
		Player.isPausing = false;
	}
}
