/*
 * Section where the apply button fades in with brightnessSlider, its alpha being the slider value
 * times 1.7, and becomes ready while the slider sits between 0.67 and 0.82. Entering that window
 * switches the click sound to a blip and starts the loop animation; leaving it switches to a buzz
 * and stops the animation. Activating while ready shows newSection and hides this one; otherwise
 * the button shakes.
 */
using UnityEngine;
using UnityEngine.UI;
using Doozy.Engine;
using DG.Tweening;

public class SectionManager1_3_1 : Section
{
    public GameObject BrightnessActivator;
    public Slider brightnessSlider;
    public GameObject applyText;
    /// <summary>
    /// Records which side of the window was applied last, so the sound and animation switch only
    /// when the slider crosses a bound, not on every settings change.
    /// </summary>
    bool animatingButton;
    
    protected override void StartCall()
    {
        BrightnessActivator.SetActive(true);
        // Slider and button alpha both start at 0, so the button stays invisible until brightness
        // is raised.
        brightnessSlider.value = 0;
        this.applyButton.GetComponent<Doozy.Engine.UI.UIButton>().CanvasGroup.alpha = 0;
    }

    public override void ActivateNewSection()
    {
        if (activateNewSection)
        {
            newSection.SetActive(true);
            gameObject.SetActive(false);
        }
        else
        {
            this.applyButton.transform.DOShakeRotation(0.4f,20,50,30,true);
        }
    
    }

    protected override void onSettingsChange()
    {
        // For example, a value of 0.4 gives alpha 0.68, and from about 0.59 upward the product is
        // at least 1.
        this.applyButton.GetComponent<Doozy.Engine.UI.UIButton>().CanvasGroup.alpha = brightnessSlider.value*1.7f;
        this.applyButton.GetComponent<Doozy.Engine.UI.UIButton>().UpdateStartAlpha();
        if (brightnessSlider.value >= 0.67f && brightnessSlider.value <= 0.82f)
        {
            if (animatingButton == false)
            {
                animatingButton = true;
                activateNewSection = true;
                this.applyButton.GetComponent<Doozy.Engine.UI.UIButton>().OnClick.OnTrigger.SoundData.SetDatabaseName("Example Clicks").SetSoundName("Cartoon Blip");
                this.applyButton.GetComponent<Doozy.Engine.UI.UIButton>().StartNormalLoopAnimation();
            }
            
        }
        else if (brightnessSlider.value < 0.67f || brightnessSlider.value > 0.82)
        {
            if (animatingButton == true)
            {
                animatingButton = false;
                activateNewSection = false;
                this.applyButton.GetComponent<Doozy.Engine.UI.UIButton>().OnClick.OnTrigger.SoundData.SetDatabaseName("Example Clicks").SetSoundName("Metallic Buzz Click");
                this.applyButton.GetComponent<Doozy.Engine.UI.UIButton>().StopNormalLoopAnimation();
            }
        }
    }
}
