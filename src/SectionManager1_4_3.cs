/*
 * Section that gives the main camera a fixed background colour at start and ends the level with
 * LevelFinished on activation.
 */
using UnityEngine;
using Doozy.Engine;
using Doozy.Engine.UI;

public class SectionManager1_4_3 : Section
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
    }
}
