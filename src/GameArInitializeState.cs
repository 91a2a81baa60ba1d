/*
 * Lets the player put the playing field on a real surface through ARCore. Construction collects
 * the scene objects and hides all of them. Each update then shows newly found planes, and a tap or
 * click that hits inside a plane turns and moves the field onto that plane and anchors it there.
 * Placing sets the wait flag, and two fixed updates later exit brings back only the AR objects,
 * removes the plane visuals and moves to the initial state. Subclasses replace the per-frame step
 * or the exit.
 */
using GoogleARCore;
using System.Collections.Generic;
using UnityEngine;

public class GameArInitializeState : GameAbstractState {

    /// <summary>
    /// Reused buffer that GetTrackables fills with the planes first seen in the last frame.
    /// </summary>
    private List<TrackedPlane> m_NewPlanes = new List<TrackedPlane>();
    private List<GameObject> visualizedPlanes = new List<GameObject>();
    /// <summary>
    /// Objects shown again once the field is placed; the objects in nonArEnvironment stay hidden
    /// for the rest of AR play.
    /// </summary>
    private List<GameObject> ArEnvironment = new List<GameObject>();
    private List<GameObject> nonArEnvironment = new List<GameObject>();
    
    protected GameArInitializeState() {
        
    }
    
    public GameArInitializeState(GameStateMachine gameStateMachine) : base(gameStateMachine) {
        // The screen stays awake while surfaces are scanned. While tracking is lost the timeout is
        // 15 seconds.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Must come before hiding, because FindGameObjectsWithTag returns only active objects, so
        // objects collected after disabling would be missed.
        getAllEnvironment();
        disableAllRenderedObjects();
        HUDDisplay.getInstance().flashMainText(I18n.getMessage("ar.looking.for.surfaces"));

    }
    
    /// <summary>
    /// Goes through the one-argument constructor, whose base call finds no current state while the
    /// machine is still being built, so the players are set here afterwards.
    /// </summary>
    public GameArInitializeState(GameStateMachine gameStateMachine, AbstractPlayer activePlayer, AbstractPlayer inactivePlayer) : this(gameStateMachine) {
        this.activePlayer = activePlayer;
        this.inactivePlayer = inactivePlayer;
    }

    public override void update() {
        base.update();

        ARUpdate();
        
        // Unlike the base key-up check, this fires while Escape is held and on any platform.
        if (Input.GetKey(KeyCode.Escape)) {
            UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.KubbMenuAndroid);
        }
        
    }

    protected virtual void ARUpdate() {
        
        // Once the field has been placed, planes and taps are ignored; a counter above 1 means two
        // fixed updates have run since then.
        if (waitForTwoFixedUpdates) {
            if (fixedUpdateCounter > 1) {
                exit();
            }
            return;
        }
        
        if (Session.Status != SessionStatus.Tracking) {
            Screen.sleepTimeout = 15;
            return;
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        // Get planes found in the last frame.
        Session.GetTrackables<TrackedPlane>(m_NewPlanes, TrackableQueryFilter.New);

        // Instantiate the tracked plane prefab for each new plane.
        for (int i = 0; i < m_NewPlanes.Count; i++) {

            // The prompt switches from looking for surfaces to choosing one as soon as a new plane
            // shows up.
            HUDDisplay.getInstance().flashMainText(I18n.getMessage("ar.choose.surfaces"));
            
            GameObject planeObject = UnityEngine.Object.Instantiate(ARHelper.getInstance().TrackedPlanePrefab,  
                Vector3.zero, Quaternion.identity, ARHelper.getInstance().transform);
            
            visualizedPlanes.Add(planeObject);

            ArTrackedPlaneVisualizer planeComponent = planeObject.GetComponent<ArTrackedPlaneVisualizer>();
            planeComponent.Initialize(m_NewPlanes[i]);
        
        }
        
        bool playerPressedDown = false;
        Vector2 touchPosition = new Vector2();

        if (UnityEngine.Input.touchCount > 0) {
            var touch = UnityEngine.Input.GetTouch(0);
            if (touch.phase == UnityEngine.TouchPhase.Began) {
                touchPosition.x = touch.position.x;
                touchPosition.y = touch.position.y;
                playerPressedDown = true;
            }
        }

        // A mouse click in the same frame overrides the touch position.
        if (UnityEngine.Input.GetMouseButtonDown(0)) {
            touchPosition.x = UnityEngine.Input.mousePosition.x;
            touchPosition.y = UnityEngine.Input.mousePosition.y;
            playerPressedDown = true;
        }

        if (playerPressedDown) {
            
            // Raycast against the location the player touched to search for planes.
            TrackableHit hit;
            TrackableHitFlags raycastFilter = TrackableHitFlags.PlaneWithinPolygon| TrackableHitFlags.FeaturePointWithSurfaceNormal;

            if (Frame.Raycast(touchPosition.x, touchPosition.y, raycastFilter, out hit)) {
                // The raycast also accepts feature points, but only a hit inside a plane's polygon
                // moves the field.
                if ((hit.Flags & TrackableHitFlags.PlaneWithinPolygon) != 0) {

                    Vector3 hitPosition = hit.Pose.position;
                    // Each axis is multiplied by the matching axis of the AR helper's local scale;
                    // e.g. (2, 0, 4) with a scale of 0.5 on every axis becomes (1, 0, 2).
                    hitPosition.Scale(ARHelper.getInstance().transform.localScale);
                    Quaternion hitRotation = hit.Pose.rotation;

                    PlayingField playingField = gameStateMachine.getPlayingField().GetComponent<PlayingField>();
                    adjustPlayingFieldToPlane(playingField, hitPosition, hitRotation);
                    
                    var anchor = hit.Trackable.CreateAnchor(hit.Pose);

                    // Parenting the field to the anchor keeps it fixed to the real surface as
                    // ARCore refines its tracking.
                    playingField.transform.parent = anchor.transform;
                    
                }
            }
        }
        
    }

    protected virtual void exit() {
        enabledARRenderedObjects();
        disableAllVisualizedPlanes();
        gameStateMachine.changeState(new GameInitialState(gameStateMachine, activePlayer, inactivePlayer));
    }

    protected void adjustPlayingFieldToPlane(PlayingField playingField, Vector3 hitPosition, Quaternion hitRotation) {

        // The hit's up axis is the surface normal, and it becomes the field's up direction.
        Vector3 upVector = hitRotation * Vector3.up;

        Vector3 fromCameraToHitDirection = (hitPosition - ARHelper.getInstance().FirstPersonCamera.transform.position).normalized;

        // The direction from the camera to the hit is flattened onto the surface and used as
        // forward, so the field faces away from the viewer along the surface.
        Vector3 projectedVector = MathUtils.ProjectVectorOnPlane(upVector, fromCameraToHitDirection);
        
        playingField.transform.rotation = Quaternion.LookRotation(projectedVector, upVector);
        playingField.adjustGravity();
        
        // At large scale the field goes to the point on the surface below the camera, moved 1.1
        // units along the active player's right side line; otherwise it goes to the hit point.
        if (MenuChoices.getInstance().getPlayInArLargeScaleChoosen()) {
            
            Vector3 playerPlanePosition = MathUtils.ProjectPointOnPlane(upVector, hitPosition, 
                ARHelper.getInstance().FirstPersonCamera.transform.position);

            Vector3 offset = playingField.getOwnFieldHalf(activePlayer).getRightSideLine().getDirection() * 1.1f;
            
            playingField.transform.position = playerPlanePosition + offset;
            
        }
        else {
            playingField.transform.position = hitPosition;
        }

        // Starts the two-fixed-update wait that ARUpdate checks before leaving.
        waitForTwoFixedUpdates = true;

    }

    protected void getAllEnvironment() {
        nonArEnvironment.AddRange(GameObject.FindGameObjectsWithTag(Tags.Environment));
        nonArEnvironment.AddRange(GameObject.FindGameObjectsWithTag(Tags.Floor));
        nonArEnvironment.AddRange(GameObject.FindGameObjectsWithTag(Tags.HumanAndroidPlayer));
        nonArEnvironment.AddRange(GameObject.FindGameObjectsWithTag(Tags.HumanVRPlayer));
        nonArEnvironment.AddRange(GameObject.FindGameObjectsWithTag(Tags.HumanNonVRPlayer));
        
        ArEnvironment.AddRange(GameObject.FindGameObjectsWithTag(Tags.ComputerPlayer));
        ArEnvironment.AddRange(GameObject.FindGameObjectsWithTag(Tags.HumanARLargeAndroidPlayer));
        ArEnvironment.AddRange(GameObject.FindGameObjectsWithTag(Tags.HumanARSmallAndroidPlayer));
        ArEnvironment.AddRange(GameObject.FindGameObjectsWithTag(Tags.Stick));
        ArEnvironment.AddRange(GameObject.FindGameObjectsWithTag(Tags.Kubb));
        ArEnvironment.AddRange(GameObject.FindGameObjectsWithTag(Tags.King));
        ArEnvironment.AddRange(GameObject.FindGameObjectsWithTag(Tags.FieldLines));
    }

    protected void disableAllRenderedObjects() {
        foreach (GameObject environment in nonArEnvironment) {
            environment.SetActive(false);
        }
        foreach (GameObject environment in ArEnvironment) {
            environment.SetActive(false);
        }
    }

    protected void enabledARRenderedObjects() {
        foreach (GameObject environment in ArEnvironment) {
            environment.SetActive(true);
        }
    }

    protected void disableAllVisualizedPlanes() {
        foreach (GameObject visPlaneObject in visualizedPlanes) {
            UnityEngine.Object.Destroy(visPlaneObject);
        }
    }

}
