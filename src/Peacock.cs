/*
 * Scales the object in from zero, then lifts it 60 units, spins it and fades it out. Tweens after
 * the first wait 0.37 s for the scale-in to finish.
 */
using System;
using UnityEngine;

[Serializable]
public class Peacock : MenuMonoBehaviour
{
    public float scale = 1.0f;

	public void Start()
	{
        transform.localScale = Vector3.zero;

        // The callback sets the scale exactly to (scale, scale, 1) once the scale-in ends.
        AnimateAndThen(TweenS(gameObject, 0.37f, 0f), true, () => transform.localScale = new Vector3(scale, scale, 1.0f));
        Delay(EaseOutCubic(TweenY(gameObject, 0.6f / scale, transform.localPosition.y + 60.0f)), 0.37f);
        Delay(TweenR(gameObject, 1f, RandomAbs(330f, 360f)), 0.37f);
        // The object is destroyed once the fade ends. At scale 1, the fade starts at 0.67 s and
        // ends at 0.72 s.
        AnimateAndThen(Delay(TweenA(gameObject, 0.05f / scale, 0), 0.3f / scale + 0.37f), true, () => {
            Destroy(gameObject);
        });
	}
}
