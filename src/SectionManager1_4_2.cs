/*
 * Section that sets a fixed camera background colour at start and sends LevelFinished when asked
 * to activate its next section.
 */
using UnityEngine;
using Doozy.Engine;
using Doozy.Engine.UI;

public class SectionManager1_4_2 : Section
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
    void Update()
    {
        
    }

    protected override void onSettingsChange()
    {
    }
}
