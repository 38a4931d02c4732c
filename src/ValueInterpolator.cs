using UnityEngine;

[System.Serializable]
public class ValueInterpolator : MonoBehaviour {
	protected long current = 0;
	protected long destination = 0;

	public long destinationValue {
		get { return destination; }
		set { destination = value; }
	}

	/// <summary>
	/// Each frame covers a quarter of the remaining distance, at least 1, so the count eases in
	/// within about a second at 30 frames a second.
	/// </summary>
	public void Update() {
		if (current == destination) return;
		long step = (destination - current) / 4;
		if (step == 0) step = destination > current ? 1 : -1;
		current += step;
		send();
	}

	public void SyncNow() {
		current = destination;
		send();
	}

	public void send() {
		gameObject.SendMessage("OnUpdateValue", current, SendMessageOptions.DontRequireReceiver);
	}
}
