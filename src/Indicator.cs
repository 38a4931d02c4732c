/*
 * Spins the object through a delayed half turn, and its finish callback calls rotate again, so the
 * spin repeats without end.
 */
using UnityEngine;

[System.Serializable]
public class Indicator : MenuMonoBehaviour {
	public void Start() {
		rotate();
	}
	
	public void rotate() {
		AnimateAndThen(EaseInOutBack(Delay(FromR(TweenR(gameObject,0.5f,180),0),2)),true,rotate);
	}
}
