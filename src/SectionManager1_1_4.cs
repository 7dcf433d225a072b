/*
 * Section whose apply behaviour is interactable only while brightness lies in the closed window
 * 0.71 to 0.81; for example 0.75 enables it, while 0.70 or 0.82 disables it.
 */
using UnityEngine;
using Doozy.Engine;

public class SectionManager1_1_4 : Section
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
        if (WorldManager.Instance.Brightness >=0.71f && WorldManager.Instance.Brightness <=0.81f)
        {
            applyBehaviour.isInteractable = true;
        }
        else if (WorldManager.Instance.Brightness < 0.71f || WorldManager.Instance.Brightness > 0.81f)
        {
            applyBehaviour.isInteractable = false;
        }
    }
}
