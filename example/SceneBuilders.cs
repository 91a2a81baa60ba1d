// The host's part: what the editor's scene files would hold (objects, components, inspector values
// and button bindings), built in code for each scene the game loads.
using GoogleARCore;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SpatialTracking;
using UnityEngine.UI;

public static class SceneBuilders
{
    /// <summary>
    /// Registers one builder for each scene name. The loading scene holds only its controller.
    /// </summary>
    public static void register(bool thirdPerson, bool computerOnly)
    {
        Engine.registerScene(Scenes.KubbField, () => buildField(thirdPerson, computerOnly));
        Engine.registerScene(Scenes.KubbMenuAndroid, buildMainMenu);
        Engine.registerScene(Scenes.KubbArMenu, buildArMenu);
        Engine.registerScene(Scenes.KubbArNotWorking, buildArNotWorking);
        Engine.registerScene(Scenes.KubbAbout, buildAbout);
        Engine.registerScene(Scenes.KubbLoading, () => new GameObject("Loading").AddComponent<LoadingScreenController>());
    }

    // ---------------------------------------------------------------- menus

    private static void buildMainMenu()
    {
        MenuController menu = new GameObject("Menu").AddComponent<MenuController>();
        // Button object names are the names used by the host's "button" command, so "button
        // PlayAR" calls playArButtonPressed.
        button("Play", menu.playButtonPressed);
        button("PlayAR", menu.playArButtonPressed);
        button("About", menu.aboutButtonPressed);
        button("Quit", menu.quitButtonPressed);
    }

    private static void buildArMenu()
    {
        ArMenuController menu = new GameObject("ArMenu").AddComponent<ArMenuController>();
        button("OnTable", menu.playOnTablePressed);
        button("OnFloor", menu.playOnFloorPressed);
        button("Back", menu.backButtonPressed);
    }

    private static void buildArNotWorking()
    {
        ArNotWorkingMenuController menu = new GameObject("ArNotWorking").AddComponent<ArNotWorkingMenuController>();
        button("Back", menu.backButtonPressed);
        button("SupportedDevices", menu.showSupportedButtonPressed);
    }

    private static void buildAbout()
    {
        GameObject about = new GameObject("About");
        AboutMenuController menu = about.AddComponent<AboutMenuController>();
        // The build text is a child of the About object and starts enabled.
        menu.buildText = text("BuildText", about.transform, true);
        button("Homepage", menu.homepageButtonPressed);
        button("Back", menu.backButtonPressed);
    }

    private static Button button(string name, UnityAction action)
    {
        // The button is a root object named as given; only the listener's action is wired up.
        Button button = new GameObject(name).AddComponent<Button>();
        button.onClick.AddListener(action);
        return button;
    }

    private static Text text(string name, Transform parent, bool enabled)
    {
        // The disabled option lets a HUD text exist without being printed by Host.frame until the
        // game enables it.
        Text text = child(name, parent, Vector3.zero).AddComponent<Text>();
        text.enabled = enabled;
        return text;
    }

    // ---------------------------------------------------------------- field

    private static void buildField(bool thirdPerson, bool computerOnly)
    {
        // Created first, so these singletons have started before the field's Start needs them.
        HUDDisplay hud = buildHud();
        new GameObject("HelpController").AddComponent<HelpController>();
        new GameObject("Scoreboard").AddComponent<Scoreboard>();
        ARHelper arHelper = buildArHelper();
        buildLightsAndSound();

        // The floor collider is 0.2 thick and centred at y = -0.1, so its top face lies exactly at
        // y = 0.
        GameObject floor = new GameObject("Floor");
        floor.tag = Tags.Floor;
        floor.layer = LayerMask.NameToLayer("Floor");
        box(floor, new Vector3(60, 0.2f, 60), new Vector3(0, -0.1f, 0), false);
        // Trees gets only a tag and a layer, with no collider or mesh.
        GameObject trees = new GameObject("Trees");
        trees.tag = Tags.Environment;
        trees.layer = LayerMask.NameToLayer("Environment");

        PlayingField field = new GameObject("PlayingField").AddComponent<PlayingField>();
        field.computerOnlyGame = computerOnly;
        field.debugThirdPerson = thirdPerson;
        Transform fieldTransform = field.transform;
        // The halves mirror each other. A sits at z = -2 facing +z; B sits at z = 2 turned 180
        // degrees. Their local base lines at z = -2 land at z = -4 and z = 4, and both local
        // middle lines at z = 2 meet at z = 0.
        field.playingFieldHalfPlayerA = half("FieldHalfA", fieldTransform, new Vector3(0, 0, -2), 0);
        field.playingFieldHalfPlayerB = half("FieldHalfB", fieldTransform, new Vector3(0, 0, 2), 180);
        GameObject lines = child("FieldLines", fieldTransform, Vector3.zero);
        lines.tag = Tags.FieldLines;
        visual(lines, Color.white);
        // In AR the scene's floor is hidden: the field carries its own floor, moved with it.
        GameObject fieldFloor = child("FieldFloor", fieldTransform, Vector3.zero);
        // This floor has the Floor layer but, unlike the scene floor, no Floor tag.
        fieldFloor.layer = LayerMask.NameToLayer("Floor");
        box(fieldFloor, new Vector3(60, 0.2f, 60), new Vector3(0, -0.1f, 0), false);

        for (int i = 1; i <= 10; i++)
        {
            // Each kubb's centre height is half its 0.07 box, so it rests on y = 0. The row runs
            // from x = -2.1 (i = 1) to 1.5 (i = 10) at z = 7, beyond B's base line at z = 4.
            piece<Kubb>("Kubb" + i, fieldTransform, new Vector3(-2.5f + i * 0.4f, 0.035f, 7), Tags.Kubb, "Kubbs",
                new Vector3(0.07f, 0.07f, Kubb.KUBBHEIGHT), new Color(0.8f, 0.6f, 0.4f));
        }
        for (int i = 1; i <= 6; i++)
        {
            // The sticks rest the same way (0.023 is half of 0.046), from x = -1.1 to 0.9 at z =
            // -7, behind A's base line.
            piece<Stick>("Stick" + i, fieldTransform, new Vector3(-1.5f + i * 0.4f, 0.023f, -7), Tags.Stick, "Sticks",
                new Vector3(0.046f, 0.046f, 0.3f), new Color(0.9f, 0.8f, 0.6f));
        }
        // The king's 0.045 is half its 0.09 box; it stands at z = 7.5, behind the kubb row.
        piece<King>("King", fieldTransform, new Vector3(0, 0.045f, 7.5f), Tags.King, "King",
            new Vector3(0.09f, 0.09f, 0.298f), new Color(0.9f, 0.7f, 0.3f));

        HumanNonVrPlayer desktop = human<HumanNonVrPlayer>("HumanDesktopPlayer", Tags.HumanNonVRPlayer, fieldTransform, -1);
        field.humanDesktopPlayer = desktop;
        field.nonVrCamera = desktop.playerCamera;
        HumanThirdPersonPlayer thirdPersonPlayer = human<HumanThirdPersonPlayer>("HumanThirdPersonPlayer", Tags.HumanNonVRPlayer, fieldTransform, -1);
        // The third-person camera sits behind and above the body, not in the head.
        UnityEngine.Object.Destroy(thirdPersonPlayer.playerCamera);
        // The new camera is placed relative to the body: 2.5 up and 3 back.
        thirdPersonPlayer.playerCamera = child("ThirdPersonCamera", thirdPersonPlayer.bodyTransform, new Vector3(0, 2.5f, -3)).AddComponent<Camera>();
        visual(thirdPersonPlayer.gameObject, Color.blue);
        field.humanDesktopThirdPersonPlayer = thirdPersonPlayer;
        HumanVrPlayer vr = human<HumanVrPlayer>("HumanVrPlayer", Tags.HumanVRPlayer, fieldTransform, -1);
        // The headset moves the camera in the tracking space (the player object, which stays put):
        // the VR body is that tracked object.
        vr.bodyTransform = vr.headTransform;
        field.humanVrPlayer = vr;
        field.vrCamera = vr.playerCamera;
        // The three Android players share the same builder, position and side; only their names
        // and tags differ.
        field.humanAndroidPlayer = android("HumanAndroidPlayer", Tags.HumanAndroidPlayer, fieldTransform);
        field.humanARSmallAndroidPlayer = android("HumanARSmallAndroidPlayer", Tags.HumanARSmallAndroidPlayer, fieldTransform);
        field.humanARLargeAndroidPlayer = android("HumanARLargeAndroidPlayer", Tags.HumanARLargeAndroidPlayer, fieldTransform);
        // The debug computer plays from side -1, the same side as the humans; the real computer
        // plays from side 1.
        field.computerDebugPlayer = computer("ComputerDebugPlayer", field, -1);
        field.computerPlayer = computer("ComputerPlayer", field, 1);

        // The announcement objects are roots outside the field and start inactive.
        field.titleObject = announcement("Title");
        field.winObject = announcement("Trophy");
        field.looseObject = announcement("LosingText");
        // These links are set last because the field object doesn't exist when the HUD and AR
        // helper are built.
        hud.playingField = field;
        arHelper.playingField = field;
    }

    private static HUDDisplay buildHud()
    {
        GameObject canvas = new GameObject("HUD");
        canvas.AddComponent<RectTransform>();
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<OrientationController>();
        HUDDisplay hud = canvas.AddComponent<HUDDisplay>();
        Transform t = canvas.transform;
        hud.MainText = text("MainText", t, true);
        hud.TitleText = text("TitleText", t, true);
        hud.ScoreboardTitleText = text("ScoreboardTitle", t, true);
        hud.ScoreboardScoresText = text("ScoreboardScores", t, true);
        // The username text starts disabled, and the input and OK objects start inactive, so none
        // of them are printed until the game shows them.
        hud.ScoreboardUsernameText = text("UsernameText", t, false);
        hud.ScoreboardUsernameInput = child("UsernameInput", t, Vector3.zero);
        hud.ScoreboardUsernameInput.AddComponent<InputField>();
        hud.ScoreboardUsernameInput.SetActive(false);
        hud.ScoreboardUsernameInputOKBtn = child("OK", t, Vector3.zero);
        hud.ScoreboardUsernameInputOKBtn.AddComponent<Button>();
        hud.ScoreboardUsernameInputOKBtn.SetActive(false);
        // The icon counts match the six sticks and ten kubbs built for the field.
        hud.stickToShootDisplay = icons("SticksToShoot", t, 6);
        hud.kubbsToShootDisplay = icons("KubbsToShoot", t, 10);
        return hud;
    }

    private static ShowIconsController icons(string name, Transform parent, int count)
    {
        GameObject display = child(name, parent, Vector3.zero);
        ShowIconsController controller = display.AddComponent<ShowIconsController>();
        controller.icons = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Icons are numbered from 1, for example SticksToShootIcon1 to SticksToShootIcon6, and
            // each one starts inactive.
            controller.icons[i] = child(name + "Icon" + (i + 1), display.transform, Vector3.zero);
            controller.icons[i].SetActive(false);
        }
        return controller;
    }

    private static ARHelper buildArHelper()
    {
        GameObject helper = new GameObject("ARHelper");
        GameObject root = child("ARCore Root", helper.transform, Vector3.zero);
        root.AddComponent<ARCoreSession>();
        root.AddComponent<EnvironmentalLight>();
        // The ARCore root and the camera under it start inactive.
        root.SetActive(false);
        GameObject camera = child("First Person Camera", root.transform, Vector3.zero);
        ARHelper arHelper = helper.AddComponent<ARHelper>();
        arHelper.FirstPersonCamera = camera.AddComponent<Camera>();
        camera.AddComponent<TrackedPoseDriver>();
        arHelper.vizPlaneMaterial = new Material(Shader.Find("ARCore/PlaneVisualizer"));
        GameObject plane = new GameObject("TrackedPlaneVisualizer");
        // The visualizer's renderer shares the material stored on the helper rather than getting a
        // copy.
        plane.AddComponent<MeshRenderer>().sharedMaterial = arHelper.vizPlaneMaterial;
        plane.AddComponent<ArTrackedPlaneVisualizer>();
        // The template is handed to Engine.makePrefab before it is stored as
        // ARHelper.TrackedPlanePrefab.
        Engine.makePrefab(plane);
        arHelper.TrackedPlanePrefab = plane;
        return arHelper;
    }

    private static void buildLightsAndSound()
    {
        GameObject lights = new GameObject("Lights");
        ARLightController controller = lights.AddComponent<ARLightController>();
        // A linear curve from (0, 0) to (1, 1), so an input of 0.3 gives 0.3.
        controller.lightCurve = AnimationCurve.Linear(0, 0, 1, 1);
        controller.nonArLight = child("Sun", lights.transform, Vector3.zero);
        controller.nonArLight.AddComponent<Light>();
        controller.arLight = child("ArLight", lights.transform, Vector3.zero);
        controller.arLight.AddComponent<Light>();
        controller.arAmbientLightColorMin = Color.black;
        controller.arAmbientLightColorMax = Color.white;
        controller.arLightColorMin = Color.black;
        controller.arLightColorMax = Color.white;

        GameObject ambient = new GameObject("AmbientSound");
        AudioSource source = ambient.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = "birds" };
        // The ambient source starts muted; "show" prints the muted flag.
        source.mute = true;
        ambient.AddComponent<AmbientSoundController>();
    }

    private static PlayingFieldHalf half(string name, Transform field, Vector3 position, float yaw)
    {
        GameObject go = child(name, field, position);
        go.transform.localRotation = Quaternion.Euler(0, yaw, 0);
        PlayingFieldHalf half = go.AddComponent<PlayingFieldHalf>();
        Transform t = go.transform;
        // In the half's local space, the base line is at z = -2, the middle line at z = 2 and the
        // side lines at x = ±2.5. Both piles lie a metre behind the base line.
        half.baseLineCornerLeft = child("BaseLineCornerLeft", t, new Vector3(-2.5f, 0, -2)).transform;
        half.baseLineCornerRight = child("BaseLineCornerRight", t, new Vector3(2.5f, 0, -2)).transform;
        half.middleLineCornerLeft = child("MiddleLineCornerLeft", t, new Vector3(-2.5f, 0, 2)).transform;
        half.middleLineCornerRight = child("MiddleLineCornerRight", t, new Vector3(2.5f, 0, 2)).transform;
        half.stickPilePos = child("StickPile", t, new Vector3(1.5f, 0, -3)).transform;
        half.kubbPilePos = child("KubbPile", t, new Vector3(-1.5f, 0, -3)).transform;
        // The waiting spot is beside the base line, inside the throw area.
        half.waitingPos = child("WaitingSpot", t, new Vector3(-3, 0, -2.5f)).transform;

        GameObject area = child("ThrowArea", t, new Vector3(0, 0, -3));
        area.AddComponent<MeshRenderer>();
        ThrowArea throwArea = area.AddComponent<ThrowArea>();
        throwArea.playingFieldHalf = half;
        // The front edge (P1, P2) is the base line. The area reaches back by a field half's length
        // and a metre, so when it moves up to a field kubb near the middle line it still holds the
        // player walking up from the waiting spot.
        throwArea.p0 = child("P0", area.transform, new Vector3(-3.5f, 0, -4));
        // Areas are relative to the area at half-local z = -3. P1 and P2 at z = 1 fall on the base
        // line at -2; P0 and P3 at z = -4 fall at -7, five metres back. x = ±3.5 reaches a metre
        // past each side line.
        throwArea.p1 = child("P1", area.transform, new Vector3(-3.5f, 0, 1));
        throwArea.p2 = child("P2", area.transform, new Vector3(3.5f, 0, 1));
        throwArea.p3 = child("P3", area.transform, new Vector3(3.5f, 0, -4));
        foreach (GameObject corner in new GameObject[] { throwArea.p0, throwArea.p1, throwArea.p2, throwArea.p3 })
        {
            // Each corner gets its own red marker mesh.
            visual(corner, Color.red);
        }
        half.throwArea = throwArea;
        return half;
    }

    /// <summary>A kubb, baton or the king: box and trigger colliders, body, script, mesh and collision sounds.</summary>
    private static T piece<T>(string name, Transform field, Vector3 position, string tag, string layer, Vector3 size, Color color) where T : PhysicsObject
    {
        GameObject go = child(name, field, position);
        go.tag = tag;
        go.layer = LayerMask.NameToLayer(layer);
        box(go, size, Vector3.zero, false);
        // The trigger box is 0.02 larger in every dimension (1 cm on each side) and shares the
        // solid box's centre.
        box(go, size + new Vector3(0.02f, 0.02f, 0.02f), Vector3.zero, true);
        Rigidbody body = go.AddComponent<Rigidbody>();
        body.drag = 0.1f;
        body.angularDrag = 0.5f;
        T script = go.AddComponent<T>();
        visual(go, color);
        go.AddComponent<AudioSource>();
        go.AddComponent<CollisionSoundPlayer>();
        // Every piece gets one clip for each piece tag, including its own. Each clip is named from
        // the lowercased tags of the two pieces.
        foreach (string other in new string[] { Tags.Kubb, Tags.Stick, Tags.King })
        {
            CollisionAudioClip clip = go.AddComponent<CollisionAudioClip>();
            clip.tagOfCollisionObject = other;
            clip.audioClip = new AudioClip { name = tag.ToLower() + "-hits-" + other.ToLower() };
            // Only clips for hitting a stick get 8; the others get 0.
            clip.scaleMaxSpeed = other == Tags.Stick ? 8 : 0;
        }
        return script;
    }

    /// <summary>A human player beside the base line of half A (side -1), looking down the field.</summary>
    private static T human<T>(string name, string tag, Transform field, int side) where T : HumanAbstractPlayer
    {
        // Side -1 gives (3, 0, -4.5) facing +z, half a metre behind A's base line. Side 1 gives
        // (-3, 0, 4.5) turned 180 degrees.
        GameObject body = child(name, field, new Vector3(-3 * side, 0, 4.5f * side));
        body.transform.localRotation = Quaternion.Euler(0, side < 0 ? 0 : 180, 0);
        body.tag = tag;
        body.layer = LayerMask.NameToLayer("Player");
        GameObject head = child("Head", body.transform, new Vector3(0, 1.7f, 0));
        // The hand is placed relative to the head, so it ends up 1.3 above the body, the same
        // height as the computer player's hand.
        GameObject hand = child("Hand", head.transform, new Vector3(0.25f, -0.4f, 0.5f));
        T player = body.AddComponent<T>();
        player.bodyTransform = body.transform;
        player.headTransform = head.transform;
        player.handTransform = hand.transform;
        // The tracking space is the body itself.
        player.trackingSpaceTransform = body.transform;
        player.playerCamera = head.AddComponent<Camera>();
        player.targetLine = child("TargetLine", body.transform, Vector3.zero);
        visual(player.targetLine, Color.white);
        player.targetCircle = child("TargetCircle", body.transform, Vector3.zero);
        visual(player.targetCircle, Color.white);
        player.throwTargetDistanceCurve = AnimationCurve.Linear(0, 0, 1, 1);
        return player;
    }

    private static HumanAndroidPlayer android(string name, string tag, Transform field)
    {
        HumanAndroidPlayer player = human<HumanAndroidPlayer>(name, tag, field, -1);
        // Degrees per pixel dragged.
        player.lookSensitivity = 0.2f;
        return player;
    }

    /// <summary>An animated computer player beside the base line of its half, with its skill curves.</summary>
    private static ComputerPlayer computer(string name, PlayingField field, int side)
    {
        // Side 1 puts the computer at (3, 0, 4.5), turned 180 degrees to face A.
        GameObject body = child(name, field.transform, new Vector3(3 * side, 0, 4.5f * side));
        body.transform.localRotation = Quaternion.Euler(0, side < 0 ? 0 : 180, 0);
        body.tag = Tags.ComputerPlayer;
        body.layer = LayerMask.NameToLayer("Player");
        visual(body, Color.gray);
        GameObject head = child("Head", body.transform, new Vector3(0, 1.7f, 0));
        GameObject hand = child("Hand", body.transform, new Vector3(0.3f, 1.3f, 0.4f));
        Animator animator = body.AddComponent<Animator>();
        // The state is named by the same constant that
        // AnimatedPlayerController.startShootingAnimation sets as a bool.
        animator.addState(AnimatedPlayerController.ShootStick, 1.2f, new ShootStickAnimBehaviour());
        AnimatedPlayerController controller = body.AddComponent<AnimatedPlayerController>();
        controller.animator = animator;
        ComputerPlayer player = body.AddComponent<ComputerPlayer>();
        player.bodyTransform = body.transform;
        player.headTransform = head.transform;
        player.handTransform = hand.transform;
        ComputerPlayerSkillController skill = body.AddComponent<ComputerPlayerSkillController>();
        skill.playingField = field;
        // This curve falls from 1 at skill 0 to 0 at skill 1; the other three curves rise from 0
        // to 1.
        skill.timePerShotSkillLevelCurve = AnimationCurve.Linear(0, 1, 1, 0);
        skill.hitsPerShotToSkillLevelCurve = AnimationCurve.Linear(0, 0, 1, 1);
        skill.baseKubbDownToSkillLevelCurve = AnimationCurve.Linear(0, 0, 1, 1);
        // Even against a beginner the computer hits now and then.
        skill.skillLevelBoostCurve = AnimationCurve.Linear(0, 0.6f, 1, 1);
        return player;
    }

    private static GameObject announcement(string name)
    {
        GameObject go = new GameObject(name);
        visual(go, Color.yellow);
        // The sound clip is named from the lowercased object name with "-sound" added, for example
        // "trophy-sound".
        go.AddComponent<AudioSource>().clip = new AudioClip { name = name.ToLower() + "-sound" };
        go.SetActive(false);
        return go;
    }

    // ---------------------------------------------------------------- building blocks

    private static GameObject child(string name, Transform parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the local transform as it is rather than the world transform, so the
        // localPosition set next is measured from the parent.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    private static void box(GameObject go, Vector3 size, Vector3 center, bool trigger)
    {
        // The collider goes on the object itself, offset by the given centre; calling this twice
        // adds a second collider.
        BoxCollider collider = go.AddComponent<BoxCollider>();
        collider.size = size;
        collider.center = center;
        collider.isTrigger = trigger;
    }

    /// <summary>The object's look: a child mesh with its own material, as the model's child in the editor.</summary>
    private static void visual(GameObject go, Color color)
    {
        GameObject mesh = child("Mesh", go.transform, Vector3.zero);
        // Each call creates its own material, so recolouring one object leaves the others
        // unchanged.
        Material material = new Material(Shader.Find("Standard"));
        material.color = color;
        Renderer renderer = mesh.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = material;
    }
}
