/*
 * Section that sets leftImage's alpha from the gap between WorldManager contrast and brightness:
 * the gap is remapped between transparenceDifferenceOffset and opacityDifferenceOffset, eased, and
 * inverted, and the apply button gets the complementary alpha. Below 0.33 image alpha the section
 * becomes ready, the apply button turns clickable and leftImage stops blocking clicks; crossing
 * back above 0.33 locks the button and restores the image.
 */
using UnityEngine;
using Doozy.Engine;
using UnityEngine.UI;
using Doozy.Engine.UI;

public class SectionManager1_2_3 : Section
{
    public GameObject contrastActivator;
    public Slider contrastSlider;
    public Image leftImage;
    [Range(0,1)]
    public float transparenceDifferenceOffset = 0.4f;
    [Range(0,1)]
    public float opacityDifferenceOffset = 0.2f;
    public UIButton leftImageButton;
    public override void ActivateNewSection()
    {
        GameEventMessage.SendEvent("LevelFinished");
    }

    protected override void StartCall()
    {
        // Contrast starts at 0 through WorldManager, which onSettingsChange reads instead of
        // contrastSlider.
        WorldManager.Instance.Contrast = 0;
    }

    void Update()
    {
        
    }

    protected override void onSettingsChange()
    {
        float valBright = WorldManager.Instance.Brightness;
        // With the default offsets the source range runs downward from 0.4 to 0.2, so for a linear
        // remap a gap of 0.4 maps to 0 and a gap of 0.2 maps to 1 before easing.
        float valRemap = Utilities.Remap(WorldManager.Instance.Contrast - valBright,transparenceDifferenceOffset,opacityDifferenceOffset,0,1);
        valRemap = 1 - Utilities.easeBezier(1,0,1,0,valRemap);
        Color newColor = leftImage.color;
        newColor.a = valRemap;
        leftImage.color = newColor;
        this.applyButton.GetComponent<CanvasGroup>().alpha = 1 - valRemap;
        this.applyButton.GetComponent<UIButton>().UpdateStartAlpha();
        if (valRemap < 0.33f)
        {
            activateNewSection = true;
            applyBehaviour.isInteractable = true;
            this.applyButton.GetComponentInChildren<UIButton>().Interactable = true; //activates apply button
            leftImageButton.Interactable = false;
            this.applyButton.GetComponent<UIButton>().CanvasGroup.blocksRaycasts = true;
            leftImage.raycastTarget = false;
        }
        else if(valRemap >= 0.33f)
        {
            applyBehaviour.isInteractable = false;
            this.applyButton.GetComponentInChildren<UIButton>().Interactable = false;//apply button
            // leftImageButton being non-interactable marks that the unlock branch was applied
            // last, so restoring the image and its button happens once per crossing rather than on
            // every change.
            if (leftImageButton.Interactable == false)
            {
                activateNewSection = false;
                this.applyButton.GetComponent<UIButton>().CanvasGroup.blocksRaycasts = false;
                leftImage.raycastTarget = true;
                leftImageButton.Interactable = true;
            }
        }
    }
}
