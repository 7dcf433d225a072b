/*
 * Section that starts brightness at startBrightness and unlocks the apply behaviour once the
 * player switches BrightnessToggle on, which also resets brightness through WorldManager.
 */
using UnityEngine;
using Doozy.Engine;
using UnityEngine.UI;
using Doozy.Engine.UI;
public class SectionManager1_1_3 : Section
{
    [Range(0, 1)]
    public float startBrightness = 0.2f;
    public Toggle BrightnessToggle; 
    protected override void StartCall()
    {
        activateNewSection = true;
        WorldManager.Instance.Brightness = startBrightness;
        // The delegate reads BrightnessToggle.isOn rather than the event argument; switching the
        // toggle off does nothing, so once apply is enabled it stays enabled.
        BrightnessToggle.onValueChanged.AddListener(delegate { onToggleChange(BrightnessToggle.isOn); });
    }

    public override void ActivateNewSection()
    {
        GameEventMessage.SendEvent("LevelFinished");
    }

    public void onToggleChange(bool value)
    {
        if (value)
        {
            WorldManager.Instance.ResetSetting(WorldManager.Settings.Brightness);
            applyBehaviour.isInteractable = true;
        }
    }
    protected override void onSettingsChange()
    {
    }
}
