/*
 * Shared base for the states that place field kubbs; it adds a test for whether every kubb to be
 * placed has been thrown and come to rest.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class GameAbstractStatePlaceFieldKubb : GameAbstractKingCheckState {

    protected int nrKubbsToPlace;

    protected GameAbstractStatePlaceFieldKubb() {
        
    }
    
    public GameAbstractStatePlaceFieldKubb(GameStateMachine gameStateMachine) : base(gameStateMachine) {
        
    }

    public override void update() {
        base.update();
    }
    
    protected bool areAllKubbsThrown() {
        if (gameStateMachine.getPlayingField().isAnythingMovingInLastHalfSecond()) {
            return false;
        }
        List<Kubb.KubbState> fieldKubbStates = new List<Kubb.KubbState>();
        fieldKubbStates.Add(Kubb.KubbState.FieldPlaced);
        fieldKubbStates.Add(Kubb.KubbState.FieldMisplaced);
        // Counts the kubbs now placed or misplaced in the field; e.g. with nrKubbsToPlace 3, two
        // placed and one misplaced kubb give 3 and the test passes.
        return gameStateMachine.getPlayingField().getKubbsWithStates(fieldKubbStates).Count == nrKubbsToPlace;
    }

}
