/*
 * Shows Player.highScore in a label: every frame Update copies it into the interpolator's
 * destination, and OnUpdateValue writes a value with digit grouping.
 */
using UnityEngine;

[System.Serializable]
public class HighScore : MenuMonoBehaviour {
	
	protected UILabel label;
	protected ValueInterpolator value_interpolator;
	
	// Use this for initialization
	public void Awake () {
		label = GetComponent<UILabel>();
		value_interpolator = this.GetComponent<ValueInterpolator>();
	}

	public void Start () {
		OnUpdateValue(0);
		Update();
		// Pins the interpolator to the score set by the preceding Update call.
		value_interpolator.SyncNow();
	}
	
	// Update is called once per frame
	public void Update () {
		value_interpolator.destinationValue = (long)Player.highScore;
	}

	public void OnUpdateValue(long val) {
		label.text = string.Format("{0:#,0}", val);
	}
}
