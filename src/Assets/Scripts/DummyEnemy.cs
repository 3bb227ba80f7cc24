/*
 * Tutorial training dummy that, on death, reports its Step to the TutorialManager to lower that
 * step's remaining dummy count.
 */
using UnityEngine;

public class DummyEnemy : Enemy
{
    private TutorialManager tutoManager;
    private int step;

    public int Step
    {
        get { return step; }
        set { step = value; }
    }

    protected override void EnemyInit()
    {
        tutoManager = GameObject.FindGameObjectWithTag("TutorialManager").GetComponent<TutorialManager>();
    }

    protected override void CustomDead()
    {
        tutoManager.DecreaseDummyObj(step);
    }
}
