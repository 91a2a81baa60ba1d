/*
 * Base for human and computer players. start must run before update or fixedUpdate, because it
 * creates the player state machine and the movement state machine that every per-frame call and
 * state change goes through. Each frame runs look first, then the player state machine, then the
 * movement state machine. The changeTo methods only forward to the player state machine, and
 * field-half lookups go through the game state machine's playing field.
 */
using UnityEngine;

public abstract class AbstractPlayer: MonoBehaviour
{
	public Camera playerCamera;
	protected GameStateMachine gameStateMachine;
	protected PlayerStateMachine playerStateMachine;
	protected PlayerMovementStateMachine playerMovementStateMachine;

	public abstract PlayerAbstractState getInitialState(PlayerStateMachine playerStateMachine);

	public abstract PlayerMovementAbstractState getInitialMovementState(PlayerMovementStateMachine playerMovementStateMachine);

	public abstract void setHeadTransform(Transform headTransform);
	public abstract Transform getHeadTransform();
	public abstract void setHandTransform(Transform handTransform);
	public abstract Transform getHandTransform();
	public abstract void setBodyTransform(Transform bodyTransform);
	public abstract Transform getBodyTransform();
	public abstract Transform getTrackingSpaceTransform();
	public abstract bool isHumanPlayer();
	public abstract void look();
	public abstract void walk();
	public abstract bool getStartThrowing();
	public abstract bool getEndThrowing();

	/// <summary>
	/// Stores the game state machine and builds both player state machines with this player and
	/// that game state machine; the other members depend on them existing.
	/// </summary>
	public virtual void start(GameStateMachine gameStateMachine)
	{
		this.gameStateMachine = gameStateMachine;
		this.playerStateMachine = new PlayerStateMachine(this, gameStateMachine);
		this.playerMovementStateMachine = new PlayerMovementStateMachine(this, gameStateMachine);
	}

	/// <summary>
	/// look runs before the state machines step, so states in this frame see the view it sets.
	/// </summary>
	public virtual void update()
	{
		look();
		this.playerStateMachine.update();
		this.playerMovementStateMachine.update();
	}

	public void fixedUpdate()
	{
		this.playerStateMachine.fixedUpdate();
		this.playerMovementStateMachine.fixedUpdate();
	}

	public void changeToThrowingStickState()
	{
		playerStateMachine.changeToThrowingStickState();
	}

	public void changeToPlacingKubbState()
	{
		playerStateMachine.changeToPlacingKubbState();
	}

	public void changeToWaitingState()
	{
		playerStateMachine.changeToWaitingState();
	}

	public void changeToWaitingAtSideState()
	{
		playerStateMachine.changeToWaitingAtSideState();
	}

	public void changeToInitialState()
	{
		playerStateMachine.changeToInitialState();
	}

	/// <summary>
	/// Empty hooks; subclasses can override them to react when shooting becomes possible or
	/// impossible.
	/// </summary>
	public virtual void OnReadyToShoot()
	{
		
	}

	public virtual void OnCannotShoot()
	{
		
	}

	public Camera getCamera() {
		return playerCamera;
	}

	/// <summary>
	/// Derived purely as the negation of isHumanPlayer, so a subclass only decides one of the two.
	/// </summary>
	public bool isComputerPlayer()
	{
		return !isHumanPlayer();
	}

	/// <summary>
	/// Reaches the field through the player state machine, so it needs start to have run.
	/// </summary>
	protected PlayingField getPlayingField()
	{
		return playerStateMachine.getGameStateMachine().getPlayingField();
	}
	public PlayerStateMachine getPlayerStateMachine()
	{
		return playerStateMachine;
	}

	public PlayerMovementStateMachine getPlayerMovementStateMachine()
	{
		return playerMovementStateMachine;
	}

	public PlayingFieldHalf getOwnPlayingFieldHalf() {
		return getPlayingField().getOwnFieldHalf(this);
	}

	public PlayingFieldHalf getOtherPlayingFieldHalf()
	{
		return getPlayingField().getOtherFieldHalf(this);
	}

	/// <summary>
	/// Forwards the target position and facing to the movement state machine.
	/// </summary>
	public void setPlayerTargetPosition(Vector3 targetPos, Vector3 targetDirection) {
		playerMovementStateMachine.setPlayerTarget(targetPos, targetDirection);
	}
}
