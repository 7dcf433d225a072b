/*
 * Section that sends LevelFinished when activated and, at start, sets a fixed camera background
 * colour and enables the camera's AnalogGlitch component; onDropdownChange accepts a value and
 * does nothing with it.
 */
using UnityEngine;
using Doozy.Engine;
using Kino;

public class SectionManager1_4_1 : Section
{
    public override void ActivateNewSection()
    {
        GameEventMessage.SendEvent("LevelFinished");
    }

    protected override void StartCall()
    {
        Camera.main.backgroundColor = new Color32(17,16,48,255);
        Camera.main.GetComponent<AnalogGlitch>().enabled = true;
    }

    protected override void onSettingsChange()
    {
    }

    public void onDropdownChange(int value)
    {
    }
}
