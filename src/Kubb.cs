/*
 * Tracks one kubb's game state on top of PhysicsObject and moves it between base and field states.
 * Update reports a fall to the parent PlayingField only while the kubb is in an upright state.
 * raiseAt stands the kubb on the floor as a kinematic object whose physics collider acts as a
 * trigger, and FixedUpdate ends the raise once the timer is up and nothing touched it during the
 * last physics step. Until then, OnTriggerStay nudges it away from kubbs and kings. Raise and lay
 * positions are stored so the kubb can be put back.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

public class Kubb : PhysicsObject {

	public enum KubbState {
		BaseUpright,
		BaseFallen,
		BaseRaising,
		FieldUpright,
		FieldFallen,
		FieldRaising,
		FieldNotPlaced,
		FieldPlaced,
		FieldMisplaced
	};

	public static float KUBBHEIGHT = 0.15f;
	public static float KUBBWIDTH = 0.07f;

	// kubb specific properties
	private PlayingField playingField;
	private KubbState state;
	private KubbState lastState;
	private Timer raiseTimer = new Timer(1f);
	private bool hasGameObjectCollisions;
	private Vector3 positionAtRaise;
	private Quaternion rotationAtRaise;
	private Boolean hasRaisePosition = false;
	private Vector3 positionAtLay;
	private Quaternion rotationAtLay;
	private Boolean hasLayPosition = false;
	private Color originalColor;
	private PlayingFieldHalf currentPlayingFieldHalf;

	// Use this for initialization
	void Start () {
		Init ();
		playingField = GetComponentInParent<PlayingField> ();
		state = KubbState.BaseUpright;
		hasRaisePosition = false;	
		originalColor = transform.GetChild(0).GetComponent<Renderer>().sharedMaterial.color;
    }

    // Update is called once per frame
    void Update () {
        //fallen kubb was placed or hit
        if (hasFallen()) {
			// The fall is reported again every frame for as long as the state stays upright.
			if (state == KubbState.BaseUpright || state == KubbState.FieldUpright) {
				playingField.kubbHasFallen(this);
            }
		}
	}
		
	void FixedUpdate() {
		// avoids marking freshly raised kubbs as raised before they are clear of obstacles
		if(state == KubbState.FieldRaising || state == KubbState.BaseRaising) {
			// The flag is set by trigger callbacks of the previous physics step and cleared below,
			// so a single step without contact is enough to finish.
			if (raiseTimer.isTimeUp() & !hasGameObjectCollisions) {
				raiseFinished();
			}
		}
		//reset for next fixed update
		hasGameObjectCollisions = false;
	}

	private void raiseFinished () {
		setKinematic(false);
		disablePhysicsCollider (false);
		if (state == KubbState.FieldRaising) {
			setState(KubbState.FieldUpright);
		}
		if (state == KubbState.BaseRaising) {
			setState(KubbState.BaseUpright);
		}
	}

	private void OnTriggerStay(Collider col) {
		if (isKubb(col) || isKing(col) || isStick(col)) {
			hasGameObjectCollisions = true;
		}
        if (isKubb(col) || isKing(col)) {
            if (state == KubbState.FieldRaising || state == KubbState.BaseRaising) {
                movetoAvoidVollision(col);
            }
        }
	}

	public void raiseAt(Vector3 position, KubbState newState){
		// The state is set directly, not through setState, so lastState and the stored last-state
		// position keep their old values. raiseAt then turns an upright, fallen or placed state
		// into the matching raising state.
		this.state = newState;
		raiseAt (position);
	}

	public void raiseAt(Vector3 position) {
		setKinematic(true); 
		disablePhysicsCollider (true);
		raiseTimer.start ();

		// The centre sits half a kubb height, 0.075, above the target point along the field's up
		// axis.
		Vector3 raisePosition = position + transform.parent.transform.up * (KUBBHEIGHT / 2f);

		//move kubb on platform for kubb placement
		RaycastHit hit;
		// The ray searches up to 1 unit straight down for the floor; on a miss, the unadjusted
		// point is used.
		if (Physics.Raycast(position, transform.parent.transform.up * -1, out hit, 1f, Layers.floorLayerMask()) ) {
			raisePosition = hit.point + transform.parent.transform.up * (KUBBHEIGHT / 2f);
		} else {
			Debug.Log ("raycast to raise kubb on floor failed. make sure two fixed updates happen after moving playingfield!");
		}

		setPosition(raisePosition);
		// Every raise gets the same orientation relative to the field, whatever the kubb's
		// rotation was before.
		setRotation(transform.parent.transform.rotation * Quaternion.Euler (-90, 0, 0));

		storeRaisePositionAndRotation ();
		//from PhysicsObject
		resetVelocity ();

		// Only these states lead into a raise. Any other state is kept as is; since raiseFinished
		// runs only for raising states, the kubb then stays kinematic with its collider a trigger.
		if (state == KubbState.FieldUpright || state == KubbState.FieldFallen || state == KubbState.FieldPlaced) {
			setState(KubbState.FieldRaising);
		}
		if (state == KubbState.BaseUpright || state == KubbState.BaseFallen) {
			setState(KubbState.BaseRaising);
		}
	}

	public void raiseAtCurrentPlace() {
		raiseAt (getPosition());
	}

	/// <summary>
	/// The stored rotation is applied first, but raiseAt replaces it with the raised orientation;
	/// only the position carries over, and the floor raycast adjusts it.
	/// </summary>
	public void raiseAtPreviousRaisePositionAndRotation () {
		if (hasRaisePosition) {
			setPosition (positionAtRaise);
			setRotation (rotationAtRaise);
		}
		raiseAtCurrentPlace();
	}

	private void storeRaisePositionAndRotation() {
		positionAtRaise = getPosition ();
		rotationAtRaise = getRotation ();
		hasRaisePosition = true;
	}

	public void layAt(Vector3 position) {
		layAt (position, transform.parent.transform.rotation);
	}

	public void layAt(Vector3 position, Quaternion rotation) {
		setPosition (position);
		setRotation (rotation);
		resetVelocity ();
		storeLayPositionAndRotation ();
	}

	public bool hasFallen() {
		return MathUtils.isFallen (getRotation ());
	}

	public bool wouldFall() {
		// For a kubb 0.07 wide and 0.15 high, the limit is atan(0.467), about 25 degrees from
		// vertical.
		float maxRotationInDegree = Mathf.Atan (KUBBWIDTH / KUBBHEIGHT) * Mathf.Rad2Deg;
		return MathUtils.isMoreThanXDegreeFromVertical (getRotation (), maxRotationInDegree);
	}

	public void layAtPreviousRaisePositionAndRotation () {
		// Does nothing until layAt has run at least once.
		if(hasLayPosition) {
			layAt (positionAtLay, rotationAtLay);
		}
	}

    private void storeLayPositionAndRotation() {
		positionAtLay = getPosition ();
		rotationAtLay = getRotation ();
		hasLayPosition = true;
	}

	public KubbState getState() {
		return state;
	}

	public void setState(KubbState newState) {
		if (newState != state) {
			lastState = state;
			state = newState;
			storeLastStatePositionAndRotation();
		}
	}

	public KubbState getLastState() {
		return lastState;
	}

	public PlayingFieldHalf getCurrentPlayingfieldHalf() {
		return currentPlayingFieldHalf;
	}

	public void setCurrentPlayingfieldHalf(PlayingFieldHalf playingFieldHalf) {
		currentPlayingFieldHalf = playingFieldHalf;
	}

	public bool isInsidePlayingFieldHalf(Vector3 position) {
		// setCurrentPlayingfieldHalf must have been called first.
		return currentPlayingFieldHalf.containsPosition (position);
	}

	public void changeColorTo(Color color) {
		Renderer renderer = transform.GetChild(0).GetComponent<Renderer>();
		// The material is copied on the first change only, so only this kubb changes.
		renderer.material.color = color;
	}

	public void changeColorToRed() {
		changeColorTo (Color.red);
	}

	public void revertColor() {
		changeColorTo (originalColor);
    }

	public void changeColorToRedForAWhile(float seconds) {
		changeColorForAWhile (seconds, Color.red);
	}

	public void changeColorForAWhile(float seconds, Color color) {
		// Overlapping calls each revert when their own delay ends, so an earlier call can restore
		// the original color while a later one is still waiting.
		StartCoroutine(changeColorAndRevert(seconds, color));
	}

	IEnumerator changeColorAndRevert(float seconds, Color color) {
		changeColorTo (color);
		yield return new WaitForSeconds(seconds);
		revertColor ();
	}

	void OnDrawGizmos() {
		// Editor label showing the state and the type name of the player who owns the kubb's
		// current half.
		string currentOwner = (currentPlayingFieldHalf != null ) ? currentPlayingFieldHalf.getPlayer ().GetType ().Name : string.Empty;
		DebugGraphics.drawString (state.ToString() + "(" + currentOwner + ")", transform.position, Color.white);
	}
}
