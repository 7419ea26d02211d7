/*
 * Animator state behaviour that, on entering its state, finds the animated object's EnemyScript
 * once and copies BehaviourState into its currentState.
 */
using UnityEngine;

public class EnemyBehaviourScript : StateMachineBehaviour {

    protected EnemyScript enemyScript;
    public EnemyAnimationScript BehaviourState;
   
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (enemyScript == null)
        {
            enemyScript = animator.gameObject.GetComponent<EnemyScript>();
        }
        enemyScript.currentState = BehaviourState;
    }
}
