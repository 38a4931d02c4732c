/*
 * Moves a piece on a spiral around a point, driven every frame by Update from elapsed_time. The
 * radius and the scale each follow a damped spring. The radius is pulled to zero, and the scale
 * rises toward half of final_scale until 0.45 s. At 0.45 s the spiral moves its center to the
 * current destination, and scale tweens take over. The object is destroyed at 1.3 s. Initialize
 * must run before the first Update.
 */
using System;
using UnityEngine;
using CompilerGenerated;

[Serializable]
public class PieceSlime : MenuMonoBehaviour
{
    protected Vector3 center;
    protected Vector3Provider destination;
    protected float final_scale;

    protected float elapsed_time;

    /// <summary>
    /// radius and radius_velocity form a spring state that Update integrates once per frame.
    /// </summary>
    protected float radius;
    protected float radius_velocity;

    /// <summary>
    /// scale starts at the field default of 0, which matches the zero localScale set in Initialize.
    /// </summary>
    protected float scale;
    protected float scale_velocity;

    protected float world_angle;
    protected float world_angle_velocity;

    protected float local_angle_velocity;

    protected bool second_phase;
    protected bool fast_mode;

	public void Initialize(Vector3 p, Vector3 c, float s, Vector3Provider d, bool fast)
	{
        center = c;
        final_scale = s;
        destination = d;
        fast_mode = fast;

        radius = (p - center).magnitude;

        transform.localPosition = p;
        transform.localScale = Vector3.zero;

        local_angle_velocity = RandomAbs(1f, 2f);

        world_angle = Mathf.Atan2(p.y - center.y, p.x - center.x);
        world_angle_velocity = RandomAbs(4f, 6f);
	}

    public void Update()
    {
        var deltaTime = Time.deltaTime;

        elapsed_time += deltaTime;

        // For the first 0.05 s the piece stays at its start position and only scales and rotates.
        if(elapsed_time >= 0.05f)
        {
            // The stiffness is 0.2 before 0.45 s, then 0.5 in fast mode or 0.3 otherwise.
            var cyclesPerSecond = elapsed_time < 0.45f ? 0.2f : (fast_mode ? 0.5f : 0.3f);

            // The velocity is added to the radius once per frame without deltaTime. For example,
            // with radius 100, velocity 0, stiffness 0.2 and a 1/30 s frame, the velocity becomes
            // −3 and the radius becomes 97.
            radius_velocity += ((0 - radius) * 0.15f - radius_velocity) * cyclesPerSecond * 30f * deltaTime;
            radius += radius_velocity;
            world_angle += world_angle_velocity * deltaTime;
            transform.localPosition = center + new Vector3(radius * Mathf.Cos(world_angle), radius * Mathf.Sin(world_angle), 0f);
        }

        if(elapsed_time < 0.45f)
        {
            scale_velocity += ((0.5f * final_scale - scale) * 0.15f - scale_velocity) * 0.3f * 30f * deltaTime;
            scale += scale_velocity;

            transform.localScale = new Vector3(scale, scale, 1f);
        }

        // second_phase makes this block run only once. The radius and angle are recomputed from
        // the current position, so changing the center doesn't make the piece jump.
        if(elapsed_time >= 0.45f && !second_phase)
        {
            second_phase = true;

            var currentLocalPosition = transform.localPosition;

            center = destination();
            radius = (currentLocalPosition - center).magnitude;
            world_angle = Mathf.Atan2(currentLocalPosition.y - center.y, currentLocalPosition.x - center.x);

            // Fast mode shrinks to zero after 0.1 s. Otherwise the piece first tweens to scale
            // 0.1, and then shrinks to zero after another 0.15 s.
            if(fast_mode)
            {
                EaseInBack(Delay(TweenS(gameObject, 0.4f, 0f), 0.1f));
            }
            else
            {
                AnimateAndThen(EaseInBack(TweenS(gameObject, 0.3f, 0.1f)), true, () => EaseInBack(Delay(TweenS(gameObject, 0.4f, 0f), 0.15f)));
            }
        }

        // local_angle_velocity is added to eulerAngles.z, so it counts in degrees per second.
        var zAngle = transform.localRotation.eulerAngles.z + local_angle_velocity * deltaTime;

        var localRot = transform.localRotation;
        var eulerAngles = localRot.eulerAngles;
        eulerAngles.z = zAngle;
        localRot.eulerAngles = eulerAngles;
        transform.localRotation = localRot;

        if (elapsed_time >= 1.3f)
        {
            Destroy(gameObject);
        }
    }
}
