/*
 * Bursts a sprite particle out from a point, then pulls it to a destination while it shrinks, and
 * destroys it. Initialize sets the sprite, position, scale and a random rotation, and each tween
 * waits 0.05 s per step of n. The burst moves the particle 40–120 units in a random direction. Its
 * completion callback starts the return leg, which reads the target from d at that moment.
 */
using System;
using UnityEngine;
using CompilerGenerated;

[Serializable]
public class PieceParticle : MenuMonoBehaviour
{
	public void Initialize(float n, Vector3 p, Vector3Provider d, float s, string t)
	{
        // The angle in degrees only sets the starting rotation. The radian angle is drawn on its
        // own and sets the burst direction, so the two don't match.
        var initial_angle = UnityEngine.Random.Range(0f, 360f);
        var initial_angle_rad = UnityEngine.Random.Range(0f, 2f * Mathf.PI);

        var initial_radius = UnityEngine.Random.Range(40f, 120f);
        var second_position_x = p.x + initial_radius * Mathf.Cos(initial_angle_rad);
        var second_position_y = p.y + initial_radius * Mathf.Sin(initial_angle_rad);

        GetComponent<UISprite>().spriteName = t;
        transform.localPosition = p;
        transform.localScale = Vector3.one * s;
        transform.localRotation = Quaternion.Euler(0, 0, initial_angle);

        // When n is 1 or more, the particle starts hidden and grows one step before its burst. For
        // example, n = 3 grows at 0.1 s and bursts at 0.15 s.
        if (n >= 1)
        {
            transform.localScale = Vector3.zero;
            EaseOutBack(Delay(TweenS(gameObject, 0.05f, s), 0.05f * (n - 1)));
        }

        EaseOutExpo(Delay(TweenR(
            gameObject,
            0.1f + UnityEngine.Random.Range(0f, 0.05f),
            initial_angle + RandomAbs(180f, 360f)
        ), 0.05f * n));

        AnimateAndThen(EaseOutCubic(Delay(TweenP(
            gameObject,
            0.05f + UnityEngine.Random.Range(0f, 0.05f),
            second_position_x,
            second_position_y
        ), 0.05f * n)), true, () => {
            // The shrink is delayed by sleep_duration − 0.1, so it ends with the move. With a
            // sleep of 0.32 s, it runs from 0.22 s to 0.32 s.
            var sleep_duration = 0.3f + UnityEngine.Random.Range(0f, 0.05f);

            EaseInSine(Delay(TweenS(gameObject, 0.1f, 0f), sleep_duration - 0.1f));

            // d is called twice, for x and then for y, once this leg begins.
            AnimateAndThen(EaseInCubic(TweenP(
                gameObject,
                sleep_duration,
                d().x,
                d().y
            )), true, () => {
                Destroy(gameObject);
            });
        });
	}
}
