/*
 * Runs the AR setup flow without ARCore, for the editor: it switches off the session, light
 * estimation, camera and pose tracking, then places the field at a fixed pose instead of on a
 * tapped plane.
 */
using GoogleARCore;
using UnityEngine;

public class GameArDebugInitializeState : GameArInitializeState {

    public GameArDebugInitializeState(GameStateMachine gameStateMachine, AbstractPlayer activePlayer, AbstractPlayer inactivePlayer) : base(gameStateMachine, activePlayer, inactivePlayer) {
        disableScriptsNotWorkingInEditor();
    }

    protected override void ARUpdate() {
        
        // The first placement sets the wait flag; after that, updates return until two fixed
        // updates have run, and then the AR objects come back, the plane visuals go and the
        // initial state starts.
        if (waitForTwoFixedUpdates) {
            if (fixedUpdateCounter > 1) {
                enabledARRenderedObjects();
                disableAllVisualizedPlanes();
                gameStateMachine.changeState(new GameInitialState(gameStateMachine, activePlayer, inactivePlayer));
            }
            else {
                return;
            }
        }

        Vector3 hitPosition = new Vector3(1,1,1);
        Quaternion hitRotation = Quaternion.Euler(15, 0, 0);

        PlayingField playingField = gameStateMachine.getPlayingField().GetComponent<PlayingField>();
        adjustPlayingFieldToPlane(playingField, hitPosition, hitRotation);
        
    }

    private void disableScriptsNotWorkingInEditor() {
        ARHelper.getInstance().transform.GetChild(0).GetComponent<ARCoreSession>().enabled = false;
        ARHelper.getInstance().transform.GetChild(0).GetComponent<EnvironmentalLight>().enabled = false; 
        ARHelper.getInstance().FirstPersonCamera.enabled = false;
        ARHelper.getInstance().FirstPersonCamera.GetComponent<UnityEngine.SpatialTracking.TrackedPoseDriver>().enabled = false;
    }
}
