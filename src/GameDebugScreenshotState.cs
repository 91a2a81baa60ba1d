/*
 * Marks the standing base and field kubbs blue for two seconds, takes a screenshot after one
 * second and then restarts the game.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameDebugScreenshotState : GameAbstractState {
    
    private Timer screenshotTimer = new Timer(1);

    protected GameDebugScreenshotState() {
        
    }
    
    public GameDebugScreenshotState(GameStateMachine gameStateMachine) : base(gameStateMachine) {
        
    }
    
    public override void onEnteringState() {
        List<Kubb> placedKubbs = new List<Kubb>();
        placedKubbs.AddRange(gameStateMachine.getPlayingField().getKubbsWithState(Kubb.KubbState.BaseUpright));
        placedKubbs.AddRange(gameStateMachine.getPlayingField().getKubbsWithState(Kubb.KubbState.FieldUpright));

        foreach (Kubb kubb in placedKubbs) {
            kubb.changeColorForAWhile(2f, Color.blue);
        }

        screenshotTimer.start();
    }

    /// <summary>
    /// It skips the base update, so the shared keys do nothing here.
    /// </summary>
    public override void update() {
        if (screenshotTimer.isTimeUp()) {
            // The file name is the current local time, so each capture gets its own file; a
            // supersize factor of 1 keeps the screen's resolution.
            ScreenCapture.CaptureScreenshot(@"C:\Users\devuser\Desktop\KubbVR Not Version Control\computerdebuggames\" + System.DateTime.Now.ToString("yyyy.MM.dd.HH.mm.ss")  + ".png", 1);
            gameStateMachine.changeState(new GameRestartState(gameStateMachine));
        }
    }
}
