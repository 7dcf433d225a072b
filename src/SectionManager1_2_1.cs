/*
 * Section whose apply behaviour unlocks while contrast is between 0.7 and 1 and locks again below
 * 0.7; exactly 0.7 takes the unlock branch.
 */
using UnityEngine;
using Doozy.Engine;

public class SectionManager1_2_1 : Section
{
    protected override void StartCall()
    {
        activateNewSection = true;
    }

    public override void ActivateNewSection()
    {
        GameEventMessage.SendEvent("LevelFinished");
    }

    protected override void onSettingsChange()
    {
        if (WorldManager.Instance.Contrast >= 0.7f && WorldManager.Instance.Contrast <=1)
        {
            applyBehaviour.isInteractable = true;
        }
        else if (WorldManager.Instance.Contrast <= 0.7f)
        {
            applyBehaviour.isInteractable = false;
        }
    }
}
