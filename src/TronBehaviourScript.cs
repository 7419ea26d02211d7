using UnityEngine;

/// <summary>
/// Attached to a Tron animator state. On entering it, the state is copied into TronCharacterScript
/// so that script's currentState follows the animator.
/// </summary>
public class TronBehaviourScript : StateMachineBehaviour {

    protected TronCharacterScript tronScript;
    public TronAnimationStates BehaviourState;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (tronScript == null)
        {
            tronScript = animator.gameObject.GetComponent<TronCharacterScript>();
        }
        tronScript.currentState = BehaviourState;
    }
}
