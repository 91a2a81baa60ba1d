using UnityEngine;

/// <summary>
/// Base of the human players: the body, head and hand they move, the aim line and circle the
/// human states show, and the curve that maps the swing to a throwing distance.
/// </summary>
public abstract class HumanAbstractPlayer : AbstractPlayer
{
	public Transform headTransform;
	public Transform handTransform;
	public Transform bodyTransform;
	public Transform trackingSpaceTransform;
	public GameObject targetLine;
	public GameObject targetCircle;
	public AnimationCurve throwTargetDistanceCurve;

	public override void setHeadTransform(Transform headTransform)
	{
		this.headTransform = headTransform;
	}

	public override Transform getHeadTransform()
	{
		return headTransform;
	}

	public override void setHandTransform(Transform handTransform)
	{
		this.handTransform = handTransform;
	}

	public override Transform getHandTransform()
	{
		return handTransform;
	}

	public override void setBodyTransform(Transform bodyTransform)
	{
		this.bodyTransform = bodyTransform;
	}

	public override Transform getBodyTransform()
	{
		return bodyTransform;
	}

	public override Transform getTrackingSpaceTransform()
	{
		return trackingSpaceTransform;
	}

	public override bool isHumanPlayer()
	{
		return true;
	}

	/// <summary>
	/// percentage is the part of the swing done, 0..1; the curve gives the part of the maximum
	/// distance.
	/// </summary>
	public float getThrowTargetDistance(float percentage)
	{
		return throwTargetDistanceCurve.Evaluate(percentage);
	}
}
