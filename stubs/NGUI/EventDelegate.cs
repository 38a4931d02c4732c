// Stand-in for NGUI's EventDelegate (NGUI 3), reduced to a plain callback.
public class EventDelegate {
	public delegate void Callback();

	public bool oneShot;
	Callback callback;

	public EventDelegate(Callback call) {
		callback = call;
	}

	public void Execute() {
		if (callback != null) callback();
	}
}
