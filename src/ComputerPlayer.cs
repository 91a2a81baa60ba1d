/*
 * Player component for the computer opponent. It holds its own body, head and hand transforms and
 * starts in the computer initial state and the animated standing movement state. Every input query
 * answers with nothing, so no keyboard, touch or controller input looks, walks or throws for it.
 */
using UnityEngine;

/// <summary>
/// Computer opponent: walks and throws through its animation controller; the delta ranges set how
/// far a missed or a hitting throw lands from its target.
/// </summary>
public class ComputerPlayer : AbstractPlayer
{
	/// <summary>
	/// These are public so they can be set in the Unity inspector; the setters below replace them
	/// at run time.
	/// </summary>
	public Transform headTransform;
	public Transform handTransform;
	public Transform bodyTransform;

	/// <summary>
	/// Each miss or hit pair is a min..max range. Each hit range is narrower and lower than its
	/// miss range: for example, 0 to 0.05 for a hitting baton against 0.3 to 1 for a missing one.
	/// </summary>
	public float stickShotRandomMissDeltaMin = 0.3f;
	public float stickShotRandomMissDeltaMax = 1f;
	public float stickShotRandomHitDeltaMin = 0f;
	public float stickShotRandomHitDeltaMax = 0.05f;
	public float kubbPlacementRandomMissDeltaMin = 1f;
	public float kubbPlacementRandomMissDeltaMax = 3f;
	public float kubbPlacementRandomHitDeltaMin = 0f;
	public float kubbPlacementRandomHitDeltaMax = 0.5f;

	public override PlayerAbstractState getInitialState(PlayerStateMachine playerStateMachine)
	{
		return new ComputerPlayerInitialState(playerStateMachine);
	}

	/// <summary>
	/// A walk request from this state goes to AnimatedPlayerMovementStartWalkingState, as it does
	/// from every animated movement state.
	/// </summary>
	public override PlayerMovementAbstractState getInitialMovementState(PlayerMovementStateMachine playerMovementStateMachine)
	{
		return new AnimatedPlayerMovementStandingState(playerMovementStateMachine);
	}

	public AnimatedPlayerController getAnimationController()
	{
		return GetComponent<AnimatedPlayerController>();
	}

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

	/// <summary>
	/// The computer is not tracked, so it has no tracking space.
	/// </summary>
	public override Transform getTrackingSpaceTransform()
	{
		return null;
	}

	public override bool isHumanPlayer()
	{
		return false;
	}

	/// <summary>
	/// Empty, because the computer neither looks nor walks from input; its walking is done by the
	/// animated movement states.
	/// </summary>
	public override void look()
	{
	}

	public override void walk()
	{
	}

	/// <summary>
	/// Both throw queries stay false, so input never starts or ends a throw for the computer.
	/// </summary>
	public override bool getStartThrowing()
	{
		return false;
	}

	public override bool getEndThrowing()
	{
		return false;
	}
}
