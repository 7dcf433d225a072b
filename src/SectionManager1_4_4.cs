/*
 * Section that sets the camera background at start, sends LevelFinished when activated, fades the
 * apply button in with brightness, and unlocks the apply behaviour from brightness 0.6 upward.
 */
using UnityEngine;
using Doozy.Engine;
using Doozy.Engine.UI;

public class SectionManager1_4_4 : Section
{
    public SectionActivator sectionActivator;

    public override void ActivateNewSection()
    {
        GameEventMessage.SendEvent("LevelFinished");
    }

    protected override void StartCall()
    {
        Camera.main.backgroundColor = new Color32(17,16,48,255);
    }

    protected override void onSettingsChange()
    {
        float buttonOpacity = Utilities.Remap(WorldManager.Instance.Brightness,0f,1f,1f,-1f);
        // The remap runs from 1 at brightness 0 to -1 at 1, so one minus it gives alpha 0 at
        // brightness 0 and 2 at 1; for a linear remap, 0.6 gives 1.2.
        this.applyButton.GetComponent<CanvasGroup>().alpha = 1 - buttonOpacity;
        if (WorldManager.Instance.Brightness >= 0.6f)
        {
            applyBehaviour.isInteractable = true;
        }
        else
        {
            applyBehaviour.isInteractable = false;
        }
    }
}
