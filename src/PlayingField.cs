/*
 * Runs one match of a throwing game that knocks down kubbs, sticks and a king. Start picks the
 * human player object for the platform, finds the tagged king, kubbs and sticks, links each field
 * half to a player and creates the state machine. Update and FixedUpdate hand control to that
 * state machine, which calls back into the setup, query and revert methods here; these filter the
 * shared kubb and stick lists by state and by field half. Physics runs in short bursts, and a
 * timestamp refreshed on every physics step while anything moves lets callers wait for half a
 * second of stillness. On Android AR, gravity follows the field's tilt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayingField : MonoBehaviour {

    [SerializeField] public GameObject winObject;
    [SerializeField] public GameObject looseObject;
    [SerializeField] public GameObject titleObject;
    [SerializeField] public PlayingFieldHalf playingFieldHalfPlayerA;
    [SerializeField] public PlayingFieldHalf playingFieldHalfPlayerB;
    [SerializeField] public AbstractPlayer humanVrPlayer;
    [SerializeField] public AbstractPlayer humanDesktopPlayer;
    [SerializeField] public AbstractPlayer humanDesktopThirdPersonPlayer;
    [SerializeField] public AbstractPlayer humanAndroidPlayer;
    [SerializeField] public AbstractPlayer humanARSmallAndroidPlayer;
    [SerializeField] public AbstractPlayer humanARLargeAndroidPlayer;
    [SerializeField] public AbstractPlayer computerPlayer;
    [SerializeField] public AbstractPlayer computerDebugPlayer;

    /// <summary>
    /// Built in Start from playerA and playerB, so it exists only after getPlayers has run.
    /// </summary>
    private GameStatistics gameStatistics;
    
    [SerializeField] public Camera vrCamera;
    [SerializeField] public Camera nonVrCamera;

    /// <summary>
    /// Chooses the computer debug player as player A, unless debugThirdPerson is also set, which is
    /// checked first.
    /// </summary>
    [SerializeField] public bool computerOnlyGame;

    [SerializeField] public bool debugThirdPerson;

    private AbstractPlayer playerA;
    private AbstractPlayer playerB;

    private List<Stick> sticks;
    private List<Kubb> kubbs;
    private King king;

    private GameStateMachine statemachine;

    /// <summary>
    /// Only the first PlayingField to run Start is stored here; later instances leave it unchanged.
    /// </summary>
    private static PlayingField instance;

    /// <summary>
    /// Field rotation seen on the last Android AR frame, so gravity is recomputed only when the
    /// field turns.
    /// </summary>
    private Quaternion lastRotation;

    /// <summary>
    /// Time.time of the last physics step that found a moving piece, or of the last time physics
    /// was switched on.
    /// </summary>
    private float lastTimeAnythingMoving;

    private void Start()
    {
        Debug.Log("PlayingField.Start");
        // Players come first because the field halves, the statistics and the setup methods all
        // read playerA and playerB.
        getPlayers();
        initGameObjects();
        initPlayingFieldHalfs();
        // The state machine is created after the pieces are gathered, because its callbacks here
        // use the kubb, stick and king lists.
        statemachine = new GameStateMachine(this);
        if (instance == null)
        {
            instance = this;
        }
        gameStatistics = new GameStatistics(playerA, playerB);

        lastRotation = transform.rotation;

        lastTimeAnythingMoving = Time.time;
    }

    private void initPlayingFieldHalfs()
    {
        playingFieldHalfPlayerA.setPlayer(playerA);
        playingFieldHalfPlayerB.setPlayer(playerB);
    }

    public void logKubbStates()
    {
        Debug.Log(" --- IS ANYTHING MOVING: " + isAnythingMovingInLastHalfSecond() + " ----");
        Debug.Log(" --- KUBB STATES ----");
        foreach (Kubb kubb in kubbs)
        {
            string player = kubb.getCurrentPlayingfieldHalf() != null? kubb.getCurrentPlayingfieldHalf().getPlayer().GetType().Name : string.Empty;
            Debug.Log(kubb.gameObject.name + " : " + kubb.getState().ToString() + "(" + player + ")");
        }
        Debug.Log(" ---------------------");
    }

    /// <summary>
    /// Makes activePlayer player A and switches on its game object while switching off every other
    /// object in the list. The computer player is not in the list, so its object is left as it is.
    /// </summary>
    private void setActivePlayer(List<AbstractPlayer> players, AbstractPlayer activePlayer)
    {
        playerA = activePlayer;
        foreach (AbstractPlayer player in players)
        {
            if (player == activePlayer)
            {
                player.gameObject.SetActive(true);
            }
            else
            {
                player.gameObject.SetActive(false);
            }
        }
    }

    private void getPlayers()
    {
        List<AbstractPlayer> players = new List<AbstractPlayer>();
        players.Add(humanVrPlayer);
        players.Add(humanDesktopPlayer);
        players.Add(humanDesktopThirdPersonPlayer);
        players.Add(humanAndroidPlayer);
        players.Add(humanARSmallAndroidPlayer);
        players.Add(humanARLargeAndroidPlayer);
        players.Add(computerDebugPlayer);
        // The first matching case wins: debug flags, then VR, desktop, web, Android and Android
        // AR. If no case matches, playerA stays null and no player object is switched on or off.
        if (debugThirdPerson)
        {
            setActivePlayer(players, humanDesktopThirdPersonPlayer);
        }
        else if (computerOnlyGame)
        {
            setActivePlayer(players, computerDebugPlayer);
        }
        else if (PlatformUtil.getInstance().isComputerVR())
        {
            setActivePlayer(players, humanVrPlayer);
        }
        else if (PlatformUtil.getInstance().isComputerNonVR())
        {
            setActivePlayer(players, humanDesktopPlayer);
        }
        else if (PlatformUtil.getInstance().isWebplayer())
        {
            setActivePlayer(players, humanDesktopPlayer);
        }
        else if (PlatformUtil.getInstance().isAndroidNonAR())
        {
            setActivePlayer(players, humanAndroidPlayer);
        }
        else if (PlatformUtil.getInstance().isAndroidAR())
        {
            if (MenuChoices.getInstance().getPlayInArLargeScaleChoosen())
            {
                setActivePlayer(players, humanARLargeAndroidPlayer);
            }
            else
            {
                setActivePlayer(players, humanARSmallAndroidPlayer);
            }
        }
        // The opponent is always the computer player, whatever was chosen for player A.
        playerB = computerPlayer;
    }

    public Vector3 getPosition()
    {
        return transform.position;
    }

    /// <summary>
    /// The state machine runs first; the gravity check runs only on Android AR, where the field can
    /// be tilted.
    /// </summary>
    void Update () {
        statemachine.update();

        if (PlatformUtil.getInstance().isAndroidAR())
        {
            updateGravity();
        }
    }

    private void FixedUpdate()
    {
        statemachine.fixedUpdate();

        // Runs on every physics step, so the movement timestamp only advances while physics is
        // stepping.
        updateLastTimeAnythingMoving();
    }

    public static PlayingField getInstance()
    {
        return instance;
    }

    public List<Stick> getSticks()
    {
        return sticks;
    }

    public List<Kubb> getKubbs()
    {
        return kubbs;
    }

    public King getKing()
    {
        return king;
    }

    public AbstractPlayer getPlayerA()
    {
        return playerA;
    }

    public AbstractPlayer getPlayerB()
    {
        return playerB;
    }

    /// <summary>
    /// The king is raised first, then the ten base kubbs, then the sticks are split between the two
    /// piles.
    /// </summary>
    public void setUpField()
    {
        setUpKing();
        setUpKubbs();
        setUpSticksFirst();
    }

    /// <summary>
    /// Places kubbs on the base lines of both halves, using the state machine's active player to
    /// choose which half is its own.
    /// </summary>
    public void setUpKubbs()
    {
        Ray3 ownBaseLine = getOwnFieldHalf(statemachine.getState().getActivePlayer()).getBaseLine();
        Ray3 otherBaseLine = getOtherFieldHalf(statemachine.getState().getActivePlayer()).getBaseLine();
        // Kept as a float so count / 4 is a fraction of the base line rather than an integer
        // division.
        float count = 0;
        foreach (Kubb kubb in kubbs)
        {
            if (count < 5)
            {
                // The base line direction is the full corner-to-corner vector, so counts 0 to 4
                // give fractions 0, 0.25, 0.5, 0.75 and 1, putting five kubbs evenly from the left
                // corner to the right corner.
                Vector3 pos = ownBaseLine.getOrigin() + ownBaseLine.getDirection() * (count / 4);
                kubb.raiseAt(pos, Kubb.KubbState.BaseUpright);
                kubb.setCurrentPlayingfieldHalf(playingFieldHalfPlayerA);
            }
            else
            {
                // Kubbs from the sixth on restart at fraction 0 on the other base line; for
                // example, the eighth kubb (count 7) lands at 2 / 4 = 0.5, the middle of that
                // line.
                Vector3 pos = otherBaseLine.getOrigin() + otherBaseLine.getDirection() * ((count - 5) / 4);
                kubb.raiseAt(pos, Kubb.KubbState.BaseUpright);
                kubb.setCurrentPlayingfieldHalf(playingFieldHalfPlayerB);
            }
            count++;
        }
    }

    /// <summary>
    /// Kubbs still in FieldNotPlaced are laid in a row at the active player's kubb pile.
    /// </summary>
    public void setUpNotPlacedKubbs()
    {
        PlayingFieldHalf ownPlayingFieldHalf = getOwnFieldHalf(statemachine.getState().getActivePlayer());

        List<Kubb> notPlacedKubbs = getKubbsWithState(Kubb.KubbState.FieldNotPlaced);

        Vector3 ownStartPosition = ownPlayingFieldHalf.getKubbPilePosition();
        Vector3 direction = getOtherFieldHalf(statemachine.getState().getActivePlayer()).getBaseLine().getDirection().normalized;
        int count = 0;
        foreach (Kubb kubb in notPlacedKubbs)
        {
            // Spaced 0.1 units apart along the opponent's base line direction; the third kubb
            // (count 2) lies 0.2 units from the pile position.
            kubb.layAt(ownStartPosition + count * direction * 0.1f);
            count++;
        }
    }

    /// <summary>
    /// Lays every stick in one row at the active player's stick pile and marks each one not thrown,
    /// ready for a new turn.
    /// </summary>
    public void setUpSticks()
    {
        Vector3 ownStartPosition = getOwnFieldHalf(statemachine.getState().getActivePlayer()).getStickPilePosition();
        Vector3 direction = getOtherFieldHalf(statemachine.getState().getActivePlayer()).getBaseLine().getDirection().normalized;
        int count = 0;
        foreach (Stick stick in sticks)
        {
            stick.layAt(ownStartPosition + count * direction * 0.1f);
            stick.setState(Stick.StickState.NotThrown);
            count++;
        }
    }

    /// <summary>
    /// Splits the sticks for the first turn: the first three go to the active player's pile as not
    /// thrown, and the rest go to the other pile as thrown.
    /// </summary>
    public void setUpSticksFirst()
    {
        Vector3 ownStartPosition = getOwnFieldHalf(statemachine.getState().getActivePlayer()).getStickPilePosition();
        Vector3 otherStartPosition = getOtherFieldHalf(statemachine.getState().getActivePlayer()).getStickPilePosition();
        Vector3 direction = getOtherFieldHalf(statemachine.getState().getActivePlayer()).getBaseLine().getDirection().normalized;
        int count = 0;
        foreach (Stick stick in sticks)
        {
            if (count < 3)
            {
                stick.layAt(ownStartPosition + count * direction * 0.1f);
                stick.setState(Stick.StickState.NotThrown);
            }
            else {
                // The offset keeps counting from the total count, so the fourth stick lies 0.3
                // units from the other pile position, not at it.
                stick.layAt(otherStartPosition + count * direction * 0.1f);
                stick.setState(Stick.StickState.Thrown);
            }
                
            count++;
        }
    }

    public void setUpKing()
    {
        // Stands the king at the field's own position, which serves as the centre of the field,
        // and clears its velocity.
        king.raise(this.transform.position);
        king.resetVelocity();
        king.setState(King.KingState.Upright);
    }

    public void setAllGameObjectsToContinous()
    {
        king.setToContinous();
        foreach (Stick stick in sticks)
        {
            stick.setToContinous();
        }
        foreach (Kubb kubb in kubbs)
        {
            kubb.setToContinous();
        }
    }

    public GameStateMachine getGameStateMachine()
    {
        return statemachine;
    }

    public List<Stick> getSticksWithState(Stick.StickState state)
    {
        List<Stick> found = new List<Stick>();
        foreach (Stick stick in sticks)
        {
            if (stick.getState() == state)
            {
                found.Add(stick);
            }
        }

        return found;
    }

    public void setStickStates(Stick.StickState state)
    {
        foreach (Stick stick in sticks)
        {
            stick.setState(state);
        }
    }

    public List<Kubb> getKubbsWithStates(Kubb.KubbState state1, Kubb.KubbState state2)
    {
        List<Kubb.KubbState> states = new List<Kubb.KubbState>();
        states.Add(state1);
        states.Add(state2);
        return getKubbsWithStates(states);
    }

    public List<Kubb> getKubbsWithStates(List<Kubb.KubbState> states)
    {
        // A kubb is kept if its state is any entry in states; the result follows the order of the
        // kubbs list and is empty when nothing matches.
        List<Kubb> found = new List<Kubb>();
        foreach (Kubb kubb in kubbs)
        {
            if (states.Contains(kubb.getState()))
            {
                found.Add(kubb);
            }
        }

        return found;
    }

    public List<Kubb> getKubbsWithState(Kubb.KubbState state)
    {
        List<Kubb> found = new List<Kubb>();
        foreach (Kubb kubb in kubbs)
        {
            if (kubb.getState() == state)
            {
                found.Add(kubb);
            }
        }

        return found;
    }

    public void setKubbStates(Kubb.KubbState state)
    {
        foreach (Kubb kubb in kubbs)
        {
            kubb.setState(state);
        }
    }

    public bool isKingInState(King.KingState state)
    {
        return king.getState() == state;
    }

    public void setKingState(King.KingState state)
    {
        king.setState(state);
    }

    private void initGameObjects()
    {
        // Expects exactly one object tagged King; every tagged kubb and stick is initialised and
        // stored in the order the scene search returns them.
        king = GameObject.FindGameObjectWithTag(Tags.King).GetComponent<King>();
        king.Init();
        kubbs = new List<Kubb>();
        GameObject[] kubbGameObjects = GameObject.FindGameObjectsWithTag(Tags.Kubb);
        foreach (GameObject kubbGameObject in kubbGameObjects)
        {
            Kubb kubb = kubbGameObject.GetComponent<Kubb>();
            kubbs.Add(kubb);
            kubb.Init();
        }
        sticks = new List<Stick>();
        GameObject[] stickGameObjects = GameObject.FindGameObjectsWithTag(Tags.Stick);
        foreach (GameObject stickGameObject in stickGameObjects)
        {
            Stick stick = stickGameObject.GetComponent<Stick>();
            stick.Init();
            sticks.Add(stick);
        }
    }

    /// <summary>
    /// Any player other than playerA, including null, gets half B.
    /// </summary>
    public PlayingFieldHalf getOwnFieldHalf(AbstractPlayer player)
    {
        if (player == playerA)
        {
            return playingFieldHalfPlayerA;
        }

        return playingFieldHalfPlayerB;
    }

    public PlayingFieldHalf getOtherFieldHalf(AbstractPlayer player)
    {
        if (player == playerA)
        {
            return playingFieldHalfPlayerB;
        }

        return playingFieldHalfPlayerA;
    }

    /// <summary>
    /// True only when the opponent's half has no standing or rising base kubbs, no standing or
    /// rising field kubbs, and no misplaced field kubbs.
    /// </summary>
    public bool isReadyForKingShot(AbstractPlayer player)
    {
        if (this.hasBaseKubbsStandingInOtherHalf(player))
        {
            return false;
        }
        if (this.hasFieldKubbsStandingInOtherHalf(player))
        {
            return false;
        }
        if (this.hasMisplacedFieldKubbs(player))
        {
            return false;
        }

        return true;
    }

    // ---------------------- SORTING OUT --------------------------------------

    public List<Kubb> onlyReturnInPlayingFieldHalfs(List<Kubb> kubbs, PlayingFieldHalf playingFieldHalf)
    {
        // Filters by reference to the kubb's current half; kubbs with no half are dropped unless
        // playingFieldHalf is itself null.
        List<Kubb> found = new List<Kubb>();
        foreach (Kubb kubb in kubbs)
        {
            if (kubb.getCurrentPlayingfieldHalf() == playingFieldHalf)
            {
                found.Add(kubb);
            }
        }
        return found;
    }
    
    public List<Kubb> getUprightBasekubbsInOwnHalf(AbstractPlayer player)
    {
        // Kubbs that are still being raised count as standing, so they are not missed while they
        // move back into place.
        List<Kubb> uprightKubbs = getKubbsWithStates(Kubb.KubbState.BaseUpright, Kubb.KubbState.BaseRaising);
        return onlyReturnInPlayingFieldHalfs(uprightKubbs, player.getOwnPlayingFieldHalf());
    }

    public List<Kubb> getUprightFieldKubbsInOwnHalf(AbstractPlayer player)
    {
        List<Kubb> uprightKubbs = getKubbsWithStates(Kubb.KubbState.FieldUpright, Kubb.KubbState.FieldRaising);
        return onlyReturnInPlayingFieldHalfs(uprightKubbs, player.getOwnPlayingFieldHalf());
    }

    public Kubb getForemostUprightFieldKubbInOwnHalf(AbstractPlayer player)
    {
        PlayingFieldHalf playingFieldHalf = player.getOwnPlayingFieldHalf();
        List<Kubb> fieldKubbs = getUprightFieldKubbsInOwnHalf(player);
        return getForemostFieldKubb(playingFieldHalf, fieldKubbs);
    }

    public List<Kubb> getUprightBasekubbsInOtherHalf(AbstractPlayer player)
    {
        List<Kubb> uprightKubbs = getKubbsWithStates(Kubb.KubbState.BaseUpright, Kubb.KubbState.BaseRaising);
        return onlyReturnInPlayingFieldHalfs(uprightKubbs, player.getOtherPlayingFieldHalf());
    }

    public List<Kubb> getUprightFieldKubbsInOtherHalf(AbstractPlayer player)
    {
        List<Kubb> uprightKubbs = getKubbsWithStates(Kubb.KubbState.FieldUpright, Kubb.KubbState.FieldRaising);
        return onlyReturnInPlayingFieldHalfs(uprightKubbs, player.getOtherPlayingFieldHalf());
    }

    /// <summary>
    /// Base kubbs come before field kubbs in the result.
    /// </summary>
    public List<Kubb> getUprightKubbsInOtherHalf(AbstractPlayer player)
    {
        List<Kubb> uprightKubbs = new List<Kubb>();
        uprightKubbs.AddRange(getUprightBasekubbsInOtherHalf(player));
        uprightKubbs.AddRange(getUprightFieldKubbsInOtherHalf(player));
        return uprightKubbs;
    }

    public Kubb getForemostUprightFieldKubbInOtherHalf(AbstractPlayer player)
    {
        PlayingFieldHalf playingFieldHalf = player.getOtherPlayingFieldHalf();
        List<Kubb> fieldKubbs = getUprightFieldKubbsInOtherHalf(player);
        return getForemostFieldKubb(playingFieldHalf, fieldKubbs);
    }

    public bool hasBaseKubbsStandingInOtherHalf(AbstractPlayer player)
    {
        return this.getUprightBasekubbsInOtherHalf(player).Count > 0;
    }

    public bool hasFieldKubbsStandingInOtherHalf(AbstractPlayer player)
    {
        return this.getUprightFieldKubbsInOtherHalf(player).Count > 0;
    }

    public bool hasBaseKubbsStandingInOwnHalf(AbstractPlayer player)
    {
        return this.getUprightBasekubbsInOwnHalf(player).Count > 0;
    }

    public bool hasFieldKubbsStandingInOwnHalf(AbstractPlayer player)
    {
        return this.getUprightFieldKubbsInOwnHalf(player).Count > 0;
    }

    /// <summary>
    /// Picks the kubb nearest to the middle line of the given half. It returns null for an empty
    /// list, and on a tie the earlier kubb wins because the comparison is strict: at distances 1.2,
    /// 0.8 and 0.8, the second kubb is picked.
    /// </summary>
    private Kubb getForemostFieldKubb(PlayingFieldHalf playingFieldHalf, List<Kubb> fieldKubbs)
    {
        Kubb foremost = null;
        float minDistance = float.PositiveInfinity;
        foreach (Kubb fieldKubb in fieldKubbs)
        {
            float distance = playingFieldHalf.getDistanceFromMiddleLine(fieldKubb.getPosition());
            if (distance < minDistance)
            {
                minDistance = distance;
                foremost = fieldKubb;
            }
        }

        return foremost;
    }

    public List<Kubb> getMisplacedFieldKubbsInOtherHalf(AbstractPlayer player)
    {
        List<Kubb> misplacedKubbs = getKubbsWithState(Kubb.KubbState.FieldMisplaced);
        return onlyReturnInPlayingFieldHalfs(misplacedKubbs, player.getOtherPlayingFieldHalf());
    }

    public bool hasMisplacedFieldKubbs(AbstractPlayer player)
    {
        return this.getMisplacedFieldKubbsInOtherHalf(player).Count > 0;
    }

    // ---------------------- REVERTING -----------------------------------------
    public bool revertInvalidOwnKubbHits(AbstractPlayer player)
    {
        // Raises every field or base kubb that fell in the player's own half back at its previous
        // pose and flashes it red. It returns true if at least one kubb was reverted.
        bool reverted = false;
        List<Kubb> fieldFallenKubbs = getKubbsWithState(Kubb.KubbState.FieldFallen);
        List<Kubb> invalidFieldKubbs = onlyReturnInPlayingFieldHalfs(fieldFallenKubbs, player.getOwnPlayingFieldHalf());
        foreach (Kubb kubb in invalidFieldKubbs)
        {
            kubb.changeColorToRedForAWhile(3);
            kubb.raiseAtPreviousRaisePositionAndRotation();
            reverted = true;
        }

        List<Kubb> baseFallenKubbs = getKubbsWithState(Kubb.KubbState.BaseFallen);
        List<Kubb> invalidBaseKubbs = onlyReturnInPlayingFieldHalfs(baseFallenKubbs, player.getOwnPlayingFieldHalf());
        foreach (Kubb kubb in invalidBaseKubbs)
        {
            kubb.changeColorToRedForAWhile(3);
            kubb.raiseAtPreviousRaisePositionAndRotation();
            reverted = true;
        }

        return reverted;
    }

    /// <summary>
    /// Undoes base kubb falls in the opponent's half, but only while field kubbs still stand there;
    /// otherwise no kubb is touched and the result is false.
    /// </summary>
    public bool revertInvalidBaseKubbHits(AbstractPlayer player)
    {
        bool reverted = false;
        List<Kubb> baseFallenKubbs = getKubbsWithState(Kubb.KubbState.BaseFallen);
        if (hasFieldKubbsStandingInOtherHalf(player))
        {
            List<Kubb> invalidBaseKubbs = onlyReturnInPlayingFieldHalfs(baseFallenKubbs, player.getOtherPlayingFieldHalf());
            foreach (Kubb kubb in invalidBaseKubbs)
            {
                kubb.changeColorToRedForAWhile(3);
                kubb.raiseAtPreviousRaisePositionAndRotation();
                reverted = true;
            }

        }
        return reverted;
    }

    /// <summary>
    /// Checks every placed or misplaced field kubb again, so a kubb moved into the opponent's half
    /// goes back to FieldPlaced with its colour restored. It returns true when no kubb lies
    /// outside, including when there are none to check.
    /// </summary>
    public bool checkIfKubbsArePlacedInFieldHalf(AbstractPlayer activePlayer)
    {
        bool result = true;
        List<Kubb> invalidKubbs = getKubbsWithStates(Kubb.KubbState.FieldPlaced, Kubb.KubbState.FieldMisplaced);
        foreach (Kubb kubb in invalidKubbs)
        {
            if (!activePlayer.getOtherPlayingFieldHalf().containsPosition(kubb.getPosition()))
            {
                kubb.setState(Kubb.KubbState.FieldMisplaced);
                kubb.changeColorToRed();
                result = false;
            }
            else
            {
                kubb.setState(Kubb.KubbState.FieldPlaced);
                kubb.revertColor();
            }
        }
        return result;
    }

    /// <summary>
    /// Waits until nothing has moved for half a second before counting sticks that are still not
    /// thrown.
    /// </summary>
    public bool areAllSticksThrown()
    {
        if (isAnythingMovingInLastHalfSecond())
        {
            return false;
        }
        return getSticksWithState(Stick.StickState.NotThrown).Count == 0;
    }

    // ---------------------- PHYSICS ON/OFF -----------------------------------
    public void enablePhysicsForShortTime()
    {
        StartCoroutine(enableAndDisablePhysicsCoroutine());
    }

    private IEnumerator enableAndDisablePhysicsCoroutine()
    {
        // Physics runs for three seconds and then pauses again, unless a throw made in those
        // seconds is still moving: its state switches physics off once all is still.
        setPhysicsSimulationEnabled(true);
        yield return new WaitForSeconds(3);
        if (!isAnythingMoving())
        {
            setPhysicsSimulationEnabled(false);
        }
    }

    /// <summary>
    /// Switching physics on resets the movement timestamp, so isAnythingMovingInLastHalfSecond
    /// reports movement for the first 0.5 seconds and gives thrown pieces time to start moving.
    /// </summary>
    public void setPhysicsSimulationEnabled(bool enabled)
    {
        if (enabled)
        {
            resetLastTimeAnythingMoving();
        }   
        // On computer VR, Unity's automatic physics stepping is never changed, so physics keeps
        // running there.
        if (PlatformUtil.getInstance().isComputerVR()) return;

        Physics.autoSimulation = enabled;
    }

    // ---------------------- DETECT ANYTHING MOVING -------------------------------------------
    private void updateLastTimeAnythingMoving()
    {
        if (isAnythingMoving())
        {
            resetLastTimeAnythingMoving();
        }
    }

    public void resetLastTimeAnythingMoving()
    {
        lastTimeAnythingMoving = Time.time;
    }

    /// <summary>
    /// Example: with the last movement at 10.0 s, this is true until Time.time reaches 10.5 s.
    /// </summary>
    public bool isAnythingMovingInLastHalfSecond()
    {
        return Time.time - lastTimeAnythingMoving < 0.5f;
    }

    /// <summary>
    /// Checks kubbs, then sticks, then the king, and stops at the first piece that reports
    /// movement.
    /// </summary>
    public bool isAnythingMoving()
    {
        foreach (Kubb kubb in kubbs)
        {
            if (kubb.isMoving())
            {
                return true;
            }
        }

        foreach (Stick stick in sticks)
        {
            if (stick.isMoving())
            {
                return true;
            }
        }

        if (king.isMoving())
        {
            return true;
        }

        return false;
    }

    public void kubbHasFallen(Kubb kubb)
    {
        this.getGameStateMachine().getState().kubbHasFallen(kubb);
        // The active player is read after the state has handled the fall, and that player gets the
        // fall in the statistics.
        this.getGameStatistics().addKubbFallen(this.getGameStateMachine().getState().getActivePlayer());
    }

    public void showLoosingText(AbstractPlayer player)
    {
        // Placed 2 units in front of the player's head; the 180-degree turn about Y makes the
        // object face back toward the player.
        looseObject.transform.position = player.getHeadTransform().position + player.getHeadTransform().rotation * Vector3.forward * 2;
        looseObject.transform.rotation = player.getHeadTransform().rotation * Quaternion.Euler(0, 180, 0);
        looseObject.SetActive(true);
        // Plays the first AudioSource on the object.
        looseObject.GetComponents<AudioSource>()[0].Play();
    }

    public void hideLoosingText()
    {
        looseObject.SetActive(false);
    }

    public void showTrophy(AbstractPlayer player)
    {
        winObject.transform.position = player.getHeadTransform().position + player.getHeadTransform().rotation * Vector3.forward * 2;
        winObject.transform.rotation = player.getHeadTransform().rotation * Quaternion.Euler(0, 180, 0);
        winObject.SetActive(true);
        winObject.GetComponents<AudioSource>()[0].Play();
    }

    public void hideTrophy()
    {
        winObject.SetActive(false);
    }

    public void showTitle(AbstractPlayer player)
    {
        Vector3 pos = player.getHeadTransform().position + player.getHeadTransform().rotation * Vector3.forward * 1;
        // The title sits 1 unit in front of the head, with its world height kept between 1 and 3.
        pos.y = Mathf.Clamp(pos.y, 1, 3);
        titleObject.transform.position = pos;
        titleObject.SetActive(true);
        HUDDisplay.getInstance().showTitleSubText(I18n.getMessage("title.press.button"));
    }

    public void hideTitle()
    {
        HUDDisplay.getInstance().hideTitleSubText();
        titleObject.SetActive(false);
    }

    /// <summary>
    /// Any player other than playerA, including null, gets playerA back.
    /// </summary>
    public AbstractPlayer getOtherPlayer(AbstractPlayer player)
    {
        if (playerA == player)
        {
            return playerB;
        }
        else
        {
            return playerA;
        }
    }

    /// <summary>
    /// Expects one human and one computer player; if both are human or both are computer, it throws
    /// InvalidOperationException.
    /// </summary>
    public AbstractPlayer getHumanPlayer()
    {
        if (playerA.isHumanPlayer() && playerB.isComputerPlayer())
        {
            return playerA;
        }
        else if (playerB.isHumanPlayer() && playerA.isComputerPlayer())
        {
            return playerB;
        }

        throw new InvalidOperationException();
    }

    public Vector3 getPositionOnFloor(Vector3 position)
    {
        RaycastHit hit;
        // Casts down from one field-up unit above the position, up to 10 units, against the floor
        // layer only. The hit flag is ignored, so a miss returns the default RaycastHit point, the
        // world origin.
        Physics.Raycast(position + transform.up, Vector3.down,  out hit, 10f, Layers.floorLayerMask());
        return hit.point;
    }

    public Vector3 getVectorOnFloor(Vector3 vector)
    {
        // Uses the field's up vector as the plane normal, so a tilted field in Android AR still
        // gets vectors along its surface.
        return MathUtils.ProjectVectorOnPlane(transform.up, vector);
    }

    public Vector3 getPointOnFloor(Vector3 point)
    {
        // Uses a plane through the field's position with the field's up vector as its normal.
        return MathUtils.ProjectPointOnPlane(transform.up, transform.position, point);
    }

    public GameStatistics getGameStatistics()
    {
        return gameStatistics;
    }

    /// <summary>
    /// Compares whole rotations, so gravity is set again only on frames where the field has turned.
    /// </summary>
    private void updateGravity()
    {
        if (transform.rotation != lastRotation)
        {
            adjustGravity();
        }

        lastRotation = transform.rotation;
    }

    public void adjustGravity()
    {
        // Uses the standard Earth gravity of 9.81 m/s² along the field's own down direction
        // instead of world down.
        Physics.gravity = transform.up * -9.81f;
    }
}
