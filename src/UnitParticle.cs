/*
 * A heal particle rises 120 units, spins, fades and destroys itself, with timings divided by
 * scale. For example, scale 0.5 gives a 1s rise and a 0.6s fade after 0.4s.
 */
using UnityEngine;

[System.Serializable]
public class UnitParticle : MenuMonoBehaviour {

	public float scale = 1;

	// Use this for initialization
	public void Start () {
		transform.localScale = new Vector3(0.5f*scale, 0.5f*scale, 1f);
		EaseOutCubic( TweenY(gameObject, (float)(0.5f/scale), transform.localPosition.y + 120f) );
		TweenR( gameObject, 1.0f, RandomAbs(360-30, 360) );
		AnimateAndThen( Delay(TweenA(gameObject, (float)(0.3f/scale), 0), (float)(0.2f/scale)), true, () => {
			DestroyObject(gameObject);
		});
	}
}
