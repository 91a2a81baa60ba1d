/*
 * Shared controller handling for VR throw states. Each update stores the previous and the current
 * pressed state of the right controller's grip and trigger, so a release shows as pressed in one
 * frame and not pressed in the next. Held objects are placed at the hand with moveObjectByTouch,
 * or hung from it by a spring hinge joint. throwObjectByTouch removes the joint and hands the
 * object to physics with the controller's own velocity and spin.
 */
using UnityEngine;
using UnityEngine.XR;

public abstract class HumanVrPlayerAbstractThrowState : HumanVrPlayerAbstractState
{
    /// <summary>
    /// These fields hold the current and previous frame values; update copies the is-fields into
    /// the was-fields before reading them again, which lets the release checks compare two frames.
    /// </summary>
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

        wasGripButtonPressed = isGripButtonPressed;
        wasTriggerButtonPressed = isTriggerButtonPressed;

        // Both getters read the right controller, so a release shows up on the first frame after
        // the button is let go.
        isGripButtonPressed = getGripButtonPressed();
        isTriggerButtonPressed = getTriggerButtonPressed();
    }

    /// <summary>
    /// Holds the object at the hand, kinematic, with the offset turned by the hand rotation.
    /// </summary>
    protected void moveObjectByTouch(GameObject gameObject, Vector3 offsetPosition, Quaternion offsetRotation)
    {
        Transform handTransform = playerStateMachine.getPlayer().getHandTransform();
        // Kinematic keeps physics from moving the object while its transform is set directly.
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        // The offset is in hand space: an offset of (0, 0, 0.1) ends 0.1 in front of the hand
        // along the hand's own forward axis, whichever way the hand points.
        gameObject.transform.position = handTransform.position + handTransform.rotation * offsetPosition;
        gameObject.transform.rotation = handTransform.rotation * offsetRotation;
    }

    protected void addHingeJoint(GameObject source, GameObject target, float targetAngle, Vector3 targetOffset, Vector3 anchorOffset, float sprintStrength)
    {
        // The joint goes on source and connects to target's Rigidbody, so target needs one. It
        // hinges about source's local x axis, and a spring with a fixed damper of 0.1 pulls toward
        // targetAngle. Because autoConfigureConnectedAnchor is off, anchorOffset is used as given.
        HingeJoint hinge = source.AddComponent<HingeJoint>();
        hinge.connectedBody = target.GetComponent<Rigidbody>();
        hinge.anchor = targetOffset;
        hinge.axis = new Vector3(1.0f, 0.0f, 0.0f);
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
        // The joint is looked up on the hand's game object, which is where the VR before-kubb
        // state adds it.
        GameObject.Destroy(playerStateMachine.getPlayer().getHandTransform().gameObject.GetComponent<HingeJoint>());
    }

    /// <summary>
    /// Lets go with the right controller's velocity and spin, turned from the tracking space into
    /// the world when there is one.
    /// </summary>
    protected void throwObjectByTouch(GameObject gameObject)
    {
        removeHingeJoint(gameObject);
        InputDevice rightController = InputDevices.GetDeviceAtXRNode(XRNode.RightHand);
        Vector3 velocity;
        Vector3 angularVelocity;
        rightController.TryGetFeatureValue(CommonUsages.deviceVelocity, out velocity);
        rightController.TryGetFeatureValue(CommonUsages.deviceAngularVelocity, out angularVelocity);
        Transform trackingSpaceTransform = playerStateMachine.getPlayer().getTrackingSpaceTransform();
        if (trackingSpaceTransform != null)
        {
            velocity = trackingSpaceTransform.rotation * velocity;
            angularVelocity = trackingSpaceTransform.rotation * angularVelocity;
        }

        Rigidbody rigidbody = gameObject.GetComponent<Rigidbody>();
        // Kinematic is cleared before the velocities are set, so the body moves under physics from
        // the values set below.
        rigidbody.isKinematic = false;
        rigidbody.velocity = velocity;
        // The cap is raised to the spin, otherwise the Rigidbody would clamp it.
        rigidbody.maxAngularVelocity = Mathf.Max(rigidbody.maxAngularVelocity, angularVelocity.magnitude);
        rigidbody.angularVelocity = angularVelocity;
    }

    protected bool wasTriggerOrGripButtonReleased()
    {
        // This is true only in the frame right after either button is let go, based on the values
        // stored by update.
        return isGripButtonReleased() || isTriggerButtonReleased();
    }

    protected bool getGripButtonPressed()
    {
        bool isPressed;
        InputDevices.GetDeviceAtXRNode(XRNode.RightHand).TryGetFeatureValue(CommonUsages.gripButton, out isPressed);
        return isPressed;
    }

    protected bool getTriggerButtonPressed()
    {
        bool isPressed;
        InputDevices.GetDeviceAtXRNode(XRNode.RightHand).TryGetFeatureValue(CommonUsages.triggerButton, out isPressed);
        return isPressed;
    }

    protected bool isGripButtonReleased()
    {
        // For example, pressed last frame and not pressed now gives true; in the next frame both
        // values are false and it gives false again.
        return wasGripButtonPressed && !isGripButtonPressed;
    }

    protected bool isTriggerButtonReleased()
    {
        return wasTriggerButtonPressed && !isTriggerButtonPressed;
    }
}
