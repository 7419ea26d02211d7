using UnityEngine;

/// <summary>
/// Attached to a Megatron animator state. On entering it, the state is copied into CharacterScript
/// so that script's currentState follows the animator.
/// </summary>
public class CharacterBehaviourScript : StateMachineBehaviour {

    protected CharacterScript characterScript;
    public Megatron2AnimationStates BehaviourState;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (characterScript == null)
        {
            characterScript = animator.gameObject.GetComponent<CharacterScript>();
        }
        characterScript.currentState = BehaviourState;
    }
}
