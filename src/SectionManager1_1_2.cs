/*
 * Section that ends the level with a LevelFinished event, leaves activateNewSection unchanged at
 * start, and lets ApplyToggleTrue make the apply behaviour interactable.
 */
using UnityEngine;
using Doozy.Engine;

public class SectionManager1_1_2 : Section
{
    bool animatingButton;
    protected override void StartCall()
    {
    }

    public override void ActivateNewSection()
    {
        GameEventMessage.SendEvent("LevelFinished");
    }

    public void ApplyToggleTrue()
    {
        applyBehaviour.isInteractable = true;
    }

    protected override void onSettingsChange()
    {
    }
}
