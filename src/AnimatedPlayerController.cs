using UnityEngine;

/// <summary>
/// Drives the computer player's animator: the shoot animation with its release moment, and the
/// walking blend from the body velocity.
/// </summary>
public class AnimatedPlayerController : MonoBehaviour {

    public const string ShootStick = "ShootStick";
    private const string Speed = "Speed";
    private const string Forward = "Forward";

    public Animator animator;

    /// <summary>
    /// Seconds after the shoot animation starts when the hand lets go.
    /// </summary>
    public float releaseTime = 0.5f;

    private float shootStartTime;
    private bool isReleasePending;
    private bool isShootAnimationRunning;

    public void startShootingAnimation() {
        animator.SetBool(ShootStick, true);
        shootStartTime = Time.time;
        isReleasePending = true;
    }

    /// <summary>
    /// True once per shot, on the first call after the release time has passed, so the held object
    /// is released only once.
    /// </summary>
    public bool hasAnimationReachedReleaseFrame() {
        if (isReleasePending && Time.time - shootStartTime >= releaseTime) {
            isReleasePending = false;
            return true;
        }
        return false;
    }

    public void setShootAnimationIsRunning(bool isRunning) {
        isShootAnimationRunning = isRunning;
    }

    public bool getShootAnimationIsRunning() {
        return isShootAnimationRunning;
    }

    /// <summary>
    /// Speed is the walking speed, Forward the part of it along the body's facing.
    /// </summary>
    public void updateWalkingAnimationParameters(Vector3 velocity) {
        Transform bodyTransform = GetComponent<AbstractPlayer>().getBodyTransform();
        animator.SetFloat(Speed, velocity.magnitude);
        animator.SetFloat(Forward, Vector3.Dot(velocity, bodyTransform.forward));
    }
}
