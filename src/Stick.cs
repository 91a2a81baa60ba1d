/*
 * Keeps a not-thrown/thrown state for a physics stick, lets callers lay it at a pose, and
 * remembers the last laid pose so it can be restored. Each physics step it calls
 * increaseDragIfSlow. While it overlaps a kubb that is raising, it moves aside and has its
 * velocity reset.
 */
using UnityEngine;

public class Stick : PhysicsObject {

    private StickState state, lastState;

    private Vector3 positionAtLay;
    private Quaternion rotationAtLay;
    private bool hasLayPosition = false;

    private static float STICK_DIAMETER = 0.046f;

    public enum StickState
    {
        NotThrown, Thrown
    }

    private void Start()
    {
        Init();
    }

    private void Update()
    {
        
    }

    private void FixedUpdate()
    {
        increaseDragIfSlow();
    }

    private void OnTriggerStay(Collider col)
    {
        if(isKubb(col)) {
            Kubb kubb = col.gameObject.GetComponent<Kubb>();
            // Only kubbs in one of the two raising states push the stick away; other kubb states
            // are ignored.
            if(kubb.getState() == Kubb.KubbState.FieldRaising || kubb.getState() == Kubb.KubbState.BaseRaising) {
                movetoAvoidVollision(col);
                resetVelocity();
            }
        }
    }

    public StickState getState()
    {
        return state;
    }

    public StickState getLastState()
    {
        return lastState;
    }

    public void setState(StickState newState)
    {
        // Setting the current state again does nothing, so lastState keeps the last different
        // state.
        if(newState != state) {
            lastState = state;
            state = newState;
            storeLastStatePositionAndRotation();
        }
    }

    public void layAt(Vector3 position)
    {
        // Takes the parent's rotation, so the stick must have a parent transform.
        layAt(position, transform.parent.transform.rotation);        
    }

    public void layAt(Vector3 position, Quaternion rotation)
    {
        setPosition(position);
        setRotation(rotation);
        resetVelocity();
        // The pose is read back only after it has been set, so
        // layAtPreviousRaisePositionAndRotation restores exactly this pose.
        storeLayPositionAndRotation();
    }

    public void layAtPreviousRaisePositionAndRotation()
    {
        // Until layAt has been called once, no pose is stored and this does nothing.
        if (hasLayPosition) {
            layAt(positionAtLay, rotationAtLay);
        }
    }

    private void storeLayPositionAndRotation()
    {
        positionAtLay = getPosition();
        rotationAtLay = getRotation();
        hasLayPosition = true;
    }

    private void OnDrawGizmos()
    {
    }
}
