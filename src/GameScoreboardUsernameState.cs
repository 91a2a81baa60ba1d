/*
 * Asks for a name after a game and passes it, trimmed, to the scoreboard state when the OK button
 * is clicked or Return is pressed.
 */
using UnityEngine;

public class GameScoreboardUsernameState : GameAbstractState {

    protected GameScoreboardUsernameState() {
        
    }
    
    public GameScoreboardUsernameState(GameStateMachine gameStateMachine) : base(gameStateMachine) {
    }

    public override void onEnteringState() {
        activePlayer.changeToInitialState();
        inactivePlayer.changeToInitialState();
        HUDDisplay.getInstance().showScoreboardUsernameText();
        HUDDisplay.getInstance().showScoreboardUsernameInput();
	    // Clearing the button's listeners first keeps earlier visits from leaving extra handlers
	    // that would also fire.
	    HUDDisplay.getInstance().getScoreboardUsernameInputOkButton().onClick.RemoveAllListeners();
	    HUDDisplay.getInstance().getScoreboardUsernameInputOkButton().onClick.AddListener(showScoreboard);
    }

    public override void onExitingState() {
    }

    /// <summary>
    /// This state doesn't call the base update, so the shared keys, including L for logging, are
    /// inactive while the player types.
    /// </summary>
    public override void update() {
		if (Input.GetKeyUp(KeyCode.Return)) {
			showScoreboard();
        }
    }
    
    public void showScoreboard() {
	    string username = HUDDisplay.getInstance().getScoreboardUsernameInput().Trim();
	    HUDDisplay.getInstance().hideScoreboardUsernameText();
	    HUDDisplay.getInstance().hideScoreboardUsernameInput();
	    gameStateMachine.changeState(new GameScoreboardState(gameStateMachine, username));
    }

}
