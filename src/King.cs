using UnityEngine;

public class King : PhysicsObject {

	//fall-state: if falling the king is out of the game, we need to know that
	public enum KingState {
		Upright,
		Fallen
	};

	private static float KINGHEIGHT = 0.298f; //0.305 was too much, because the king still moved slightly when fallen

	private KingState state;
	private KingState lastState;

    // Use this for initialization
    void Start () {
		Init ();
		state = KingState.Upright;
	}
	
	// Update is called once per frame
	void Update () {
		//king state fallen/upright
		if (hasFallen()) {
			// Update only ever sets Fallen. Going back to Upright needs setState.
			state = KingState.Fallen;
		}
	}

	void FixedUpdate() {
	}

	public KingState getState(){
		return state;
	}

	public KingState getLastState() {
		return lastState;
	}

	public void setState(KingState newState) {
		// Records the previous state and snapshots the pose only on an actual change.
		if (newState != state) {
			lastState = state;
			state = newState;
			storeLastStatePositionAndRotation();
		}
	}

	public bool hasFallen(){
		return MathUtils.isFallen (getRotation ());
	}

	public void raise(Vector3 position) {
		// Half the height above the floor, so the upright king rests on it.
		Vector3 raisePosition = position + transform.parent.transform.up * (KINGHEIGHT / 2f);

		//move king on platform for kubb placement
		RaycastHit hit;
		// Casts 1 unit down along the field's up. On a miss, the offset is taken from position
		// itself.
		if (Physics.Raycast(position, transform.parent.transform.up * -1, out hit, 1f, Layers.floorLayerMask()) ) {
			raisePosition = hit.point + transform.parent.transform.up * (KINGHEIGHT / 2f);
		} else {
			Debug.Log ("raycast to raise kubb on floor failed. make sure two fixed updates happen after moving playingfield!");
		}

		setPosition(raisePosition);
		// The rotation is relative to the parent field. Kubbs use the same -90 degree x turn.
		setRotation(transform.parent.transform.rotation * Quaternion.Euler (-90, 0, 0));
	}

	void OnDrawGizmos() {
		DebugGraphics.drawString (state.ToString(), transform.position, Color.white);
	}
}
