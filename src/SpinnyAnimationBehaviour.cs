/*
 * Animator state behaviour that adds nothing to the StateMachineBehaviour base.
 */
using UnityEngine;

public class SpinnyAnimationBehaviour : StateMachineBehaviour {
}
