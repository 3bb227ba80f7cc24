/*
 * Door variant that plays its open and close animation by setting the Animator's Open flag on
 * trigger enter and exit.
 */
using UnityEngine;

public class SpaceshipDoorCtrl : DoorCtrl {
    private Animator animator;

    public override void Init()
    {
        animator = GetComponent<Animator>();
    }

    public override void AdditionalTriggerEnter()
    {
        animator.SetBool("Open", true);
    }

    public override void AdditionalTriggerExit()
    {
        animator.SetBool("Open", false);
    }
}
