// The host's part of the example: what the engine and the editor would do. It registers a builder
// for each scene the game loads, starts the build target's first scene, runs the engine loop and
// turns typed lines (one per line on standard input) into input. No game logic lives here.
using System;
using System.Collections.Generic;
using System.Globalization;
using GoogleARCore;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR;

public static class Program
{
    /// <summary>
    /// Printed after the error message when the arguments can't be parsed; the target word and the
    /// two flags may come in any order.
    /// </summary>
    public const string Usage = "usage: KubbExample [desktop|web|vr|android] [--third-person] [--computer-only]";

    /// <summary>
    /// Returns 2 when the arguments are rejected and 0 once standard input ends. Each typed line
    /// goes to Host.command, and a malformed line is answered with "? " and its message rather than
    /// ending the run.
    /// </summary>
    public static int Main(string[] args)
    {
        Host host;
        try
        {
            host = Host.start(args);
        }
        catch (ArgumentException e)
        {
            Console.Error.WriteLine(e.Message);
            Console.Error.WriteLine(Usage);
            return 2;
        }
        string line;
        // ReadLine returns null at the end of input, which ends the loop and the run.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                host.command(line);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                // Only these three types are caught. Examples: "key" with no name fails on w[1]
                // with IndexOutOfRangeException, "look a b" fails in float.Parse with
                // FormatException, and an unknown command or key name gives ArgumentException. Any
                // other exception ends the program.
                Console.WriteLine("? " + e.Message);
            }
        }
        return 0;
    }
}

/// <summary>
/// One run of the game: the build target, the loop and the typed commands. Tests drive it the same
/// way as standard input does.
/// </summary>
public class Host
{
    /// <summary>
    /// The string last printed for each HUD text, so frame prints a text only when it first appears
    /// or changes. A text that is hidden loses its entry, so showing it again prints it again even
    /// if the string is the same.
    /// </summary>
    private readonly Dictionary<Text, string> shownTexts = new Dictionary<Text, string>();

    /// <summary>
    /// The last target word wins and "desktop" is the default, so "web --third-person" gives
    /// WebGLPlayer with XR off and the third-person flag set. An unknown argument throws before any
    /// global state is reset. Engine, Session and menu choices are reset so that a second host
    /// started in the same process, as tests do, begins fresh. The final frame prints the first
    /// scene's start-up HUD before any command runs.
    /// </summary>
    public static Host start(params string[] args)
    {
        string target = "desktop";
        bool thirdPerson = false;
        bool computerOnly = false;
        foreach (string arg in args)
        {
            if (arg == "--third-person")
            {
                thirdPerson = true;
            }
            else if (arg == "--computer-only")
            {
                computerOnly = true;
            }
            else if (arg == "desktop" || arg == "web" || arg == "vr" || arg == "android")
            {
                target = arg;
            }
            else
            {
                throw new ArgumentException("unknown argument: " + arg);
            }
        }
        Engine.reset();
        Session.reset();
        MenuChoices.getInstance().clearChoices();
        // "vr" and "desktop" both map to WindowsPlayer; only XRSettings.enabled tells them apart.
        Application.platform = target == "web" ? RuntimePlatform.WebGLPlayer
            : target == "android" ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer;
        XRSettings.enabled = target == "vr";
        // The field builder captures both flags, so every later load of the field scene uses them.
        SceneBuilders.register(thirdPerson, computerOnly);
        // Only Android starts at the menu; every other target goes straight to the field.
        Engine.loadScene(target == "android" ? Scenes.KubbMenuAndroid : Scenes.KubbField);
        Host host = new Host();
        host.frame();
        return host;
    }

    /// <summary>One engine frame, then every HUD text that appeared or changed is printed.</summary>
    public void frame()
    {
        Engine.frame();
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            // A text counts as shown only if its component is enabled, its object is active in the
            // hierarchy and its string is not empty.
            bool visible = text.enabled && text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text);
            // For an untracked text, before stays null, which never equals a non-empty string, so
            // a newly visible text is always printed.
            shownTexts.TryGetValue(text, out string before);
            if (visible && before != text.text)
            {
                Engine.print("HUD " + text.name + ": " + text.text);
            }
            if (visible)
            {
                shownTexts[text] = text.text;
            }
            else
            {
                shownTexts.Remove(text);
            }
        }
    }

    public void wait(float seconds)
    {
        // The time is rounded to whole frames. With a frame time of 0.02 s, 0.5 s gives 25 frames
        // and 0.005 s gives none; a negative time also gives no frames.
        int frames = (int)Math.Round(seconds / Engine.frameDeltaTime);
        for (int i = 0; i < frames; i++)
        {
            frame();
        }
    }

    /// <summary>Carries out one typed line; every input line is followed by one frame.</summary>
    public void command(string line)
    {
        // Empty entries are dropped so repeated spaces don't shift word positions. Blank lines and
        // lines starting with "#" run no frame.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
        {
            return;
        }
        switch (w[0])
        {
            // The key is down for one frame and released before the closing frame, so "key" takes
            // two frames, while "hold" keeps the key down until a later "release".
            case "key":
                Input.pressKey(key(w[1]));
                frame();
                Input.releaseKey(key(w[1]));
                break;
            case "hold":
                Input.pressKey(key(w[1]));
                break;
            case "release":
                Input.releaseKey(key(w[1]));
                break;
            case "mouse":
                // The button defaults to 0, and any word other than "down" releases it, so "mouse
                // up 1" releases button 1.
                int button = w.Length > 2 ? int.Parse(w[2]) : 0;
                if (w[1] == "down")
                {
                    Input.pressMouseButton(button);
                }
                else
                {
                    Input.releaseMouseButton(button);
                }
                break;
            case "click":
                // The pointer moves first, so the press happens at the new position; the button is
                // down for exactly one frame.
                Input.mousePosition = new Vector3(number(w[1]), number(w[2]), 0);
                Input.pressMouseButton(0);
                frame();
                Input.releaseMouseButton(0);
                break;
            case "look":
                Input.setAxis("Mouse X", number(w[1]));
                Input.setAxis("Mouse Y", number(w[2]));
                break;
            case "touch":
                Input.setTouch(new Touch { position = new Vector2(number(w[1]), number(w[2])), phase = TouchPhase.Began });
                break;
            case "drag":
                // The delta is taken from the current touch, so "touch 100 100" followed by "drag
                // 130 90" gives a delta of (30, -10).
                Touch held = Input.GetTouch(0);
                Vector2 to = new Vector2(number(w[1]), number(w[2]));
                Input.setTouch(new Touch { position = to, deltaPosition = to - held.position, phase = TouchPhase.Moved });
                break;
            case "untouch":
                // The touch keeps its last position; only its phase changes to Ended.
                Touch lifted = Input.GetTouch(0);
                lifted.phase = TouchPhase.Ended;
                Input.setTouch(lifted);
                break;
            case "button":
                // This calls the button's listeners directly, without pointer input; a missing
                // name is reported by findComponent as an ArgumentException.
                findComponent<Button>(w[1]).onClick.Invoke();
                break;
            case "type":
                // Everything after "type " is kept, including inner spaces, and goes to the first
                // InputField found; "type" on its own clears the field.
                findComponent<InputField>(null).text = line.Trim().Length > 4 ? line.Trim().Substring(5) : "";
                break;
            case "grip":
                // Only "on" presses the button; any other word releases it.
                InputDevices.setFeatureValue(XRNode.RightHand, CommonUsages.gripButton, w[1] == "on");
                break;
            case "trigger":
                InputDevices.setFeatureValue(XRNode.RightHand, CommonUsages.triggerButton, w[1] == "on");
                break;
            case "hand":
                InputDevices.setFeatureValue(XRNode.RightHand, CommonUsages.devicePosition, vector(w, 1));
                // The velocity is set only when there are seven words (position and velocity);
                // otherwise it is zero.
                InputDevices.setFeatureValue(XRNode.RightHand, CommonUsages.deviceVelocity, w.Length > 6 ? vector(w, 4) : Vector3.zero);
                break;
            case "head":
                InputDevices.setFeatureValue(XRNode.Head, CommonUsages.devicePosition, vector(w, 1));
                break;
            case "arpose":
                // Optional words 4 and 5 are yaw and pitch, both defaulting to 0, so "arpose 0 1 0
                // 90" faces 90 degrees around Y with no pitch.
                Frame.Pose = new Pose(vector(w, 1), Quaternion.Euler(w.Length > 5 ? number(w[5]) : 0, w.Length > 4 ? number(w[4]) : 0, 0));
                break;
            case "arstatus":
                // Enum.Parse is case-sensitive here, unlike key names, and an unknown name throws
                // ArgumentException.
                Session.Status = (SessionStatus)Enum.Parse(typeof(SessionStatus), w[1]);
                break;
            case "apk":
                Session.apkAvailabilityStatus = (ApkAvailabilityStatus)Enum.Parse(typeof(ApkAvailabilityStatus), w[1]);
                if (w.Length > 2)
                {
                    Session.apkInstallationStatus = (ApkInstallationStatus)Enum.Parse(typeof(ApkInstallationStatus), w[2]);
                }
                // The command returns without the closing frame, as "wait" and "show" also do.
                return;
            case "plane":
                // The pose has no rotation; the two numbers after the position are passed on as
                // given.
                Session.declarePlane(new Pose(vector(w, 1), Quaternion.identity), number(w[4]), number(w[5]));
                break;
            case "arlight":
                // Color's three-value constructor sets alpha to 1.
                Frame.colorCorrection = new Color(number(w[1]), number(w[2]), number(w[3]));
                break;
            case "orientation":
                Input.deviceOrientation = (DeviceOrientation)Enum.Parse(typeof(DeviceOrientation), w[1]);
                break;
            case "wait":
                wait(number(w[1]));
                return;
            case "show":
                show();
                // Only prints, so no frame runs and no game time passes.
                return;
            default:
                throw new ArgumentException("unknown command: " + w[0]);
        }
        // Every other command ends with one frame, so its input takes effect before the next line
        // is read.
        frame();
    }

    private static KeyCode key(string name)
    {
        // Matching ignores case, so "space" and "Space" both give KeyCode.Space.
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    private static float number(string text)
    {
        // Invariant culture means "0.5" parses the same whatever the machine's locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    private static Vector3 vector(string[] w, int first)
    {
        return new Vector3(number(w[first]), number(w[first + 1]), number(w[first + 2]));
    }

    /// <summary>
    /// Returns the first match in FindObjectsOfType order; a null name accepts any object of type
    /// T. The ArgumentException lets a failed lookup inside a command or show be reported by the
    /// input loop.
    /// </summary>
    private static T findComponent<T>(string objectName) where T : Component
    {
        foreach (T c in UnityEngine.Object.FindObjectsOfType<T>())
        {
            if (objectName == null || c.name == objectName)
            {
                return c;
            }
        }
        throw new ArgumentException("no " + typeof(T).Name + " " + objectName + " in scene " + Engine.sceneName);
    }

    /// <summary>
    /// Prints the scene and, on the field, the game state, players, HUD, pieces, lights, the HUD
    /// canvas's turn and the ambient sound.
    /// </summary>
    public void show()
    {
        Engine.print("Scene: " + Engine.sceneName + "  time " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
        PlayingField field = PlayingField.getInstance();
        // Outside the field scene, only the scene line is printed.
        if (field == null || Engine.sceneName != Scenes.KubbField)
        {
            return;
        }
        GameStateMachine machine = field.getGameStateMachine();
        Engine.print("Game: " + machine.getState().GetType().Name + "  round " + field.getGameStatistics().getRoundsPlayed()
            + "  active " + name(machine.getState().getActivePlayer()));
        foreach (AbstractPlayer player in new AbstractPlayer[] { field.getPlayerA(), field.getPlayerB() })
        {
            Engine.print("Player " + name(player) + ": " + player.getPlayerStateMachine().getState().GetType().Name
                + " / " + player.getPlayerMovementStateMachine().getState().GetType().Name + " at " + player.getBodyTransform().position);
        }
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (text.enabled && text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text))
            {
                Engine.print("HUD " + text.name + ": " + text.text);
            }
        }
        foreach (Kubb kubb in field.getKubbs())
        {
            Engine.print("Kubb " + kubb.name + ": " + kubb.getState() + " at " + kubb.getPosition());
        }
        foreach (Stick stick in field.getSticks())
        {
            Engine.print("Stick " + stick.name + ": " + stick.getState() + " at " + stick.getPosition());
        }
        Engine.print("King: " + field.getKing().getState() + " at " + field.getKing().getPosition());
        // This and the next lookups expect the light, orientation and sound controllers that the
        // field builder creates.
        Engine.print("Light: ambient " + RenderSettings.ambientLight + "  AR light " + findComponent<ARLightController>(null).arLight.GetComponent<Light>().color);
        Engine.print("HUD canvas rotation: " + findComponent<OrientationController>(null).transform.rotation.eulerAngles);
        AudioSource ambient = findComponent<AmbientSoundController>(null).GetComponent<AudioSource>();
        Engine.print("Ambient sound: " + ambient.clip.name + "  volume " + ambient.volume.ToString(CultureInfo.InvariantCulture) + (ambient.mute ? "  muted" : ""));
    }

    private static string name(AbstractPlayer player)
    {
        // No active player is printed as "none".
        return player == null ? "none" : player.name;
    }
}
