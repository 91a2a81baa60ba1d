using UnityEngine;

/// <summary>
/// Base for VR throw states. It tracks grip and trigger across frames so that a release can be
/// detected.
/// </summary>
public abstract class HumanVrPlayerAbstractThrowState : HumanVrPlayerAbstractState
{
    private bool isGripButtonPressed;
    private bool isTriggerButtonPressed;
    private bool wasGripButtonPressed;
    private bool wasTriggerButtonPressed;

    protected HumanVrPlayerAbstractThrowState()
    {
        // required for serialization
    }

    public HumanVrPlayerAbstractThrowState(PlayerStateMachine playerStateMachine) : base(playerStateMachine)
    {
    }

    public override void update()
    {
        base.update();

        // The previous values are saved before the new ones are read, so a release shows up as
        // pressed last frame and not pressed now.
        wasGripButtonPressed = isGripButtonPressed;
        wasTriggerButtonPressed = isTriggerButtonPressed;

        // Both getters always return false, so no release is ever detected.
        isGripButtonPressed = getGripButtonPressed();
        isTriggerButtonPressed = getTriggerButtonPressed();
    }

    protected void moveObjectByTouch(GameObject gameObject, Vector3 offsetPosition, Quaternion offsetRotation)
    {
    }

    protected void addHingeJoint(GameObject source, GameObject target, float targetAngle, Vector3 targetOffset, Vector3 anchorOffset, float sprintStrength)
    {
        HingeJoint hinge = source.AddComponent<HingeJoint>();
        hinge.connectedBody = target.GetComponent<Rigidbody>();
        hinge.anchor = targetOffset;
        // The hinge swings around the local x axis. A fixed damper of 0.1 softens the spring
        // toward targetAngle.
        hinge.axis = new Vector3(1.0f, 0.0f, 0.0f);
        // Automatic anchor setup is turned off so that anchorOffset is used as given.
        hinge.autoConfigureConnectedAnchor = false;
        hinge.connectedAnchor = anchorOffset;
        hinge.useSpring = true;
        hinge.spring = new JointSpring
        {
            spring = sprintStrength,
            damper = 0.1f,
            targetPosition = targetAngle
        };
    }

    protected void removeHingeJoint(GameObject gameObject)
    {
        // This destroys the hinge on the player's hand object, whatever object is passed in.
        GameObject.Destroy(playerStateMachine.getPlayer().getHandTransform().gameObject.GetComponent<HingeJoint>());
    }

    protected void throwObjectByTouch(GameObject gameObject)
    {
    }

    protected bool wasTriggerOrGripButtonReleased()
    {
        return isGripButtonReleased() || isTriggerButtonReleased();
    }

    protected bool getGripButtonPressed()
    {
        return false;
    }

    protected bool getTriggerButtonPressed()
    {
        return false;
    }

    protected bool isGripButtonReleased()
    {
        return wasGripButtonPressed && !isGripButtonPressed;
    }

    protected bool isTriggerButtonReleased()
    {
        return wasTriggerButtonPressed && !isTriggerButtonPressed;
    }
}
