/*
 * Throw helpers shared by the computer player's before-throw and after-throw states. They hold an
 * object in the hand and turn it toward an aim direction. They release it into the physics
 * simulation with a velocity and spin, draw random misses and horizontal error offsets, and choose
 * the kubb aim point and the baton target.
 */
using UnityEngine;

public abstract class ComputerPlayerAbstractThrowState : ComputerPlayerAbstractState {

    protected ComputerPlayerAbstractThrowState() {
    }

    public ComputerPlayerAbstractThrowState(PlayerStateMachine playerStateMachine) : base(playerStateMachine) {
    }

    /// <summary>
    /// Called every frame before release, so the held object follows the hand exactly.
    /// </summary>
    protected void moveObjectByHand(GameObject gameObject) {
        AbstractPlayer player = playerStateMachine.getPlayer();
        Transform handTransform = player.getHandTransform();
        gameObject.transform.position = handTransform.position;
        gameObject.transform.rotation = handTransform.rotation;
    }

    protected void moveObjectToTargetRotation(GameObject gameObject, Vector3 targetDirection) {
        gameObject.transform.rotation = Quaternion.LookRotation(targetDirection, Vector3.up);
    }

    protected void throwObject(GameObject gameObject, Vector3 velocity, Vector3 angularVelocity) {
        // Turning kinematic off hands the object to the physics engine. maxAngularVelocity is
        // raised to the spin's magnitude so the engine's default cap does not clip the requested
        // spin.
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        gameObject.GetComponent<Rigidbody>().velocity = velocity;
        gameObject.GetComponent<Rigidbody>().maxAngularVelocity = angularVelocity.magnitude;
        gameObject.GetComponent<Rigidbody>().angularVelocity = angularVelocity;
    }
    
    protected bool isRandomMiss(float shotSuccessRatio) {
        // The failure share is passed on; for example a success ratio of 0.8 passes 0.2.
        return MathUtils.isRandomChance(1 - shotSuccessRatio);
    }

    protected Vector3 getRandomDelta(float minRandomError, float maxRandomError) {
        // x and z each get a magnitude from Random.Range(min, max) with its own random sign, and y
        // stays 0, so the offset lies in the horizontal plane.
        return new Vector3 {
            x = MathUtils.getRandomSign() * UnityEngine.Random.Range(minRandomError, maxRandomError),
            y = MathUtils.getRandomSign() * 0, 
            z = MathUtils.getRandomSign() * UnityEngine.Random.Range(minRandomError, maxRandomError)
        };
    }

    protected Vector3 getKubbTarget() {
        PlayingFieldHalf ownHalf = playerStateMachine.getGameStateMachine().getPlayingField().
            getOwnFieldHalf(getPlayer());
        PlayingFieldHalf otherHalf = playerStateMachine.getGameStateMachine().getPlayingField().
            getOtherFieldHalf(getPlayer());
        // Kubb aim point: 20% of the way from the own middle line's right corner toward the other
        // half's centre.
        Vector3 target = Vector3.Lerp(ownHalf.getMiddleLineCornerRight(), otherHalf.getCenter(), 0.2f);
        return target;
    }

    /// <summary>
    /// Target priority: the foremost upright field kubb in the other half, else the first upright
    /// base kubb there, else the king.
    /// </summary>
    protected PhysicsObject getStickTarget() {
        PlayingField playingField = getPlayingField();
        AbstractPlayer player = playerStateMachine.getPlayer();
        if (playingField.hasFieldKubbsStandingInOtherHalf(player)) {
            return playingField.getForemostUprightFieldKubbInOtherHalf(player);
        }
        
        if (playingField.hasBaseKubbsStandingInOtherHalf(player)) {
            return playingField.getUprightBasekubbsInOtherHalf(player)[0];
        }
        
        return playingField.getKing();
    }
}
