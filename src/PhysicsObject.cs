/*
 * Base class that wraps a Rigidbody and two colliders for the game's physical pieces. Init must
 * run before any other member, because it caches the components and the original drag values.
 * Getters and setters act on the Rigidbody. Helpers add drag at low speed, toggle kinematic mode,
 * turn the physics collider into a trigger, remember a position and rotation to revert to, and
 * push the object away from one it overlaps.
 */
using System;
using UnityEngine;

public abstract class PhysicsObject : MonoBehaviour {

	private static float SLEEP_VELOCITY = 0.2f;
    private static float DRAG_INCREASE_MAX_VELOCITY = 1.0f;
    private static float LOW_VELOCITY_DRAG = 0.5f; //at startup kubbs need a little higher drag value to be stable
    private static float LOW_VELOCITY_ANGULAR_DRAG = 0.8f; //at startup kubbs need a little higher drag value to be stable

	private static float REMOVE_FROM_COLLIDING_OBJ_SPEED = 0.05f;
	private static float REMOVE_FROM_COLLIDING_OBJ_RANDOM_SPEED = 0.01f;

    private Collider physicsCollider;
    private Collider triggerCollider;
    private Rigidbody _rigidbody;

    // the last known state to which the kubb can be reverted e.g. to quickly fix displaced kubbs
    protected Vector3 positionAtLastState;
    protected Quaternion rotationAtLastState;
    private Boolean hasLastState = false;

    // remember the original drag values of the rigidbody
    private float originalDrag;
    private float originalAngularDrag;	

	public void Init() {
        // Relies on component order: the first Collider is the solid one and the second is the
        // trigger.
        physicsCollider = gameObject.GetComponents<Collider>()[0];
        triggerCollider = gameObject.GetComponents<Collider>()[1];
        _rigidbody = gameObject.GetComponent<Rigidbody>();
		originalDrag = _rigidbody.drag;
		originalAngularDrag = _rigidbody.angularDrag;
    }

    //PhysicsObject member functions
    public Vector3 getVelocity() {
            return _rigidbody.velocity;
    }
    public void setVelocity(Vector3 velocity) {
		_rigidbody.velocity = velocity;
	}
    public Vector3 getRotationalVelocity() {
        return _rigidbody.angularVelocity;
    }
	public void setRotationalVelocity(Vector3 angularVelocity) {
		_rigidbody.angularVelocity = angularVelocity;
	}
    public Vector3 getPosition() {
		return _rigidbody.position;
    }
	public void setPosition(Vector3 position) {
		_rigidbody.position = position;
	}
    public Quaternion getRotation() {
		return _rigidbody.rotation;
	}
	public void setRotation(Quaternion rotation) {
		_rigidbody.rotation = rotation;
	}
	public Boolean isNotMoving() {
        // At a speed of exactly 0.2, neither isNotMoving nor isMoving is true.
        return getVelocity().magnitude < SLEEP_VELOCITY;
	}

    public Boolean isMoving() {
        return getVelocity().magnitude > SLEEP_VELOCITY;
    }

    public void increaseDragIfSlow() {
        // Below speed 1 the drag is raised to 0.5 and the angular drag to 0.8; at 1 or more, the
        // values read in Init are restored.
        if(getVelocity().magnitude < DRAG_INCREASE_MAX_VELOCITY) {
            _rigidbody.drag = LOW_VELOCITY_DRAG;
			_rigidbody.angularDrag = LOW_VELOCITY_ANGULAR_DRAG;
        } else {
            _rigidbody.drag = originalDrag;
			_rigidbody.angularDrag = originalAngularDrag;
        }
    }

    public void resetVelocity() {
		setVelocity (Vector3.zero);
		setRotationalVelocity (Vector3.zero);
	}

    public void setKinematic(Boolean kinematic) {
        _rigidbody.isKinematic = kinematic;
    }

	public Boolean isKinematic() {
		return _rigidbody.isKinematic;
	}

    public void setToContinousDynamic() {
        _rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
    }

    public void setToContinous() {
        _rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
    }

    public void disablePhysicsCollider(Boolean disable) {
        // As a trigger, the collider lets other objects pass through while trigger callbacks still
        // fire.
        physicsCollider.isTrigger = disable;
    }

	public Vector3 getPositionAtLastState() {
		return positionAtLastState;
	}

    public Quaternion getRotationAtLastState() {
        return rotationAtLastState;
    }

    public void storeLastStatePositionAndRotation() {
		positionAtLastState = getPosition ();
		rotationAtLastState = getRotation ();
		hasLastState = true;
	}

	public void resetToLastStatePositionAndRotation() {
		// Does nothing before storeLastStatePositionAndRotation has run once.
		if (hasLastState) {
			setPosition (positionAtLastState);
			setRotation (rotationAtLastState);
		}
    }

    protected Boolean isKubb(Collider col) {
        return col.gameObject.tag == Tags.Kubb;
    }

    protected Boolean isStick(Collider col) {
        return col.gameObject.tag == Tags.Stick;
    }

    protected Boolean isKing(Collider col) {
        return col.gameObject.tag == Tags.King;
    }

    protected void movetoAvoidVollision(Collider col) {
        // The other object must carry a PhysicsObject component.
        PhysicsObject collidingObject = col.gameObject.GetComponent<PhysicsObject>();
        Vector3 awayFromCollidingObj = (getPosition() - collidingObject.getPosition()).normalized;
        // With a fixed step of 0.02 s, this moves 0.001 units away per step plus 0.0002 in a
        // random horizontal direction. If both positions coincide, the away vector normalizes to
        // zero and only the random part acts.
        Vector3 awayFromCollidingObjScaled = awayFromCollidingObj * REMOVE_FROM_COLLIDING_OBJ_SPEED * Time.fixedDeltaTime;
        //note that a lay out kubb may still have residual movement and may not slide on an exact defined path
        Vector3 randomAwayDirection = new Vector3 (UnityEngine.Random.Range(-1f,1f), 0, UnityEngine.Random.Range(-1f,1f));
        Vector3 randomAwayDirectionScaled = randomAwayDirection.normalized * REMOVE_FROM_COLLIDING_OBJ_RANDOM_SPEED * Time.fixedDeltaTime;
        Vector3 newPosition = getPosition() + awayFromCollidingObjScaled + randomAwayDirectionScaled;
        setPosition (newPosition);
    }

}
