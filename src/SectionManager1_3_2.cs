/*
 * Section that sets leftImage's alpha, and the complementary apply-button alpha, from the gap
 * between contrastSlider and WorldManager brightness, remapped between
 * transparenceDifferenceOffset and opacityDifferenceOffset and then eased. When the image alpha
 * drops below 0.33 the section becomes ready, the apply button is enabled and loops its animation,
 * and leftImageButton is locked; rising back above 0.33 undoes this once. Activating while not
 * ready shakes the button instead of sending LevelFinished.
 */
using UnityEngine;
using Doozy.Engine;
using UnityEngine.UI;
using Doozy.Engine.UI;
using DG.Tweening;

public class SectionManager1_3_2 : Section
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
        if (activateNewSection)
        {
            GameEventMessage.SendEvent("LevelFinished");
        }
        else
        {
            this.applyButton.transform.DOShakeRotation(0.4f,20,50,30,true);
        }
    
    }

    protected override void StartCall()
    {
        contrastActivator.SetActive(true);
        // Unity's Slider clamps this to its configured minimum if that minimum is above -90.
        contrastSlider.value = -90;
    }

    void Update()
    {
        // Every frame while the section is not ready, a playing loop animation is stopped, since
        // the unlock branch below starts it on each change under 0.33.
        if (activateNewSection == false)
        {
            if (this.applyButton.GetComponent<UIButton>().NormalLoopAnimation.IsPlaying)
            {
                this.applyButton.GetComponent<UIButton>().StopNormalLoopAnimation();
            }
        }
    }

    protected override void onSettingsChange()
    {
        float valBright = WorldManager.Instance.Brightness;
        float valRemap = Utilities.Remap(contrastSlider.value - valBright,transparenceDifferenceOffset,opacityDifferenceOffset,0,1);
        valRemap = 1 - Utilities.easeBezier(1,0,1,0,valRemap);
        Color newColor = leftImage.color;
        newColor.a = valRemap;
        leftImage.color = newColor;
        this.applyButton.GetComponent<CanvasGroup>().alpha = 1 - valRemap;
        this.applyButton.GetComponent<UIButton>().UpdateStartAlpha();
        // Unlike the lock path, this branch runs on every settings change below 0.33 and calls
        // StartNormalLoopAnimation each time.
        if (valRemap < 0.33f)
        {
            activateNewSection = true;
            this.applyButton.GetComponentInChildren<UIButton>().Interactable = true; //activates apply button
            leftImageButton.Interactable = false;
            this.applyButton.GetComponent<UIButton>().CanvasGroup.blocksRaycasts = true;
            this.applyButton.GetComponent<UIButton>().StartNormalLoopAnimation();
        }
        else if(valRemap >= 0.33f)
        {
            this.applyButton.GetComponentInChildren<UIButton>().Interactable = false;//apply button
            // leftImageButton being non-interactable marks that the unlock branch was applied
            // last, so this undo runs once per crossing.
            if (leftImageButton.Interactable == false)
            {
                print("Cose");
                activateNewSection = false;
                this.applyButton.GetComponent<UIButton>().CanvasGroup.blocksRaycasts = false;
                leftImageButton.Interactable = true;
                this.applyButton.GetComponent<UIButton>().StopNormalLoopAnimation();
            }
            
        }
    }
}
