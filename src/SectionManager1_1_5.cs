/*
 * Section that cross-fades two controls by brightness through Utilities.Remap: the applyActivator
 * gets an opacity falling from 1 to -1 over brightness 0 to 1, and the apply button one rising
 * from -1 to 2. The activator's toggle can be switched on only while the activator's opacity is at
 * least 0.3. The apply behaviour unlocks only when that toggle is on and the apply button's
 * opacity is at least 0.3, so the player toggles at low brightness and then raises it.
 */
using UnityEngine;
using Doozy.Engine;
using Doozy.Engine.UI;
using Doozy.Engine.Extensions;

public class SectionManager1_1_5 : Section
{
    public GameObject applyActivator;
    
    protected override void StartCall()
    {
    }

    public override void ActivateNewSection()
    {
        GameEventMessage.SendEvent("LevelFinished");
    }

    protected override void onSettingsChange()
    {
        float activatorOpacity = Utilities.Remap(WorldManager.Instance.Brightness,0f,1f,1f,-1f);
        float applyOpacity = Utilities.Remap(WorldManager.Instance.Brightness,0f,1f,-1f,2f);
        applyActivator.GetComponent<CanvasGroup>().alpha = activatorOpacity;
        applyButton.GetComponent<CanvasGroup>().alpha = applyOpacity;
        applyButton.GetComponent<UIButton>().UpdateStartAlpha();

        // For a linear remap, brightness 0.3 gives activator opacity 0.4, so its toggle is
        // enabled, while 0.4 gives 0.2 and locks it.
        if (activatorOpacity >= 0.3f)
        {
            // The toggle is made interactable again only while it is off, so a toggle already
            // switched on is not re-enabled here.
            if(!applyActivator.GetComponentInChildren<UIToggle>(true).IsOn)
            {
                applyActivator.GetComponentInChildren<UIToggle>(true).Interactable = true;
            }
        }
        else
        {
            applyActivator.GetComponentInChildren<UIToggle>(true).Interactable = false;
        }

        // With the -1 to 2 range, the apply button reaches 0.3 opacity at a brightness of about
        // 0.43 for a linear remap.
        if (applyActivator.GetComponentInChildren<UIToggle>(true).IsOn == true && applyOpacity >= 0.3f)
        {
            applyBehaviour.isInteractable = true;
        }
        else if (applyActivator.GetComponentInChildren<UIToggle>(true).IsOn == false || applyOpacity <= 0.3f)
        {
            applyBehaviour.isInteractable = false;
        }

    }

    public void ApplyActivatorToggle()
    {
        applyBehaviour.SwitchSprite();
    }
}
