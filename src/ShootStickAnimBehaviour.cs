/*
 * Animator state hooks for the shoot animation: entering clears the ShootStick flag and marks the
 * computer player's shoot animation as running, and exiting clears that mark. After-throw states
 * poll this mark before finishing.
 */
using UnityEngine;

public class ShootStickAnimBehaviour : StateMachineBehaviour {
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.SetBool(AnimatedPlayerController.ShootStick, false);
        // Expects a ComputerPlayer component on the animator's object.
        ComputerPlayer player = animator.GetComponent<ComputerPlayer>();
        player.getAnimationController().setShootAnimationIsRunning(true);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        ComputerPlayer player = animator.GetComponent<ComputerPlayer>();
        player.getAnimationController().setShootAnimationIsRunning(false);
    }
}
