/*
 * Section that fades image as contrast rises past 0.6, unlocks the apply behaviour from contrast
 * 0.7 while image stops catching clicks, and lowers contrastSlider every frame once StartDecaying
 * has been called.
 */
using UnityEngine;
using Doozy.Engine;
using UnityEngine.UI;
using Doozy.Engine.UI;

public class SectionManager1_4_5 : Section
{
    public SectionActivator sectionActivator;
    public Image image;
    
    public Slider contrastSlider;
    public float contrastDecayAmount = 5;
    bool contrastDecay;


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
        if (contrastDecay == true)
        {
            // With contrastDecayAmount at 5 the slider loses 0.2 per second, so a full sweep from
            // 1 to 0 takes 5 seconds.
            contrastSlider.value -= Time.deltaTime/contrastDecayAmount;
        }
    }

    protected override void onSettingsChange()
    {
        float newOpacity = 1;
        float newContrast = WorldManager.Instance.Contrast;
        if (newContrast >= 0.6)
        {
            // From 0.6 the alpha is remapped toward -0.5 at contrast 1; for a linear remap, 0.7
            // gives about 0.625.
            newOpacity = Utilities.Remap(newContrast, 0.6f, 1, 1f, -0.5f);
        }

        Color newColor = image.color;
        newColor.a = newOpacity;
        image.color = newColor;

        if (WorldManager.Instance.Contrast >= 0.7f)
        {
            applyBehaviour.isInteractable = true;
            image.raycastTarget = false;
        }
        else if(WorldManager.Instance.Contrast < 0.8f)
        {
            applyBehaviour.isInteractable = false;
            image.raycastTarget = true;
        }
    }

    public void StartDecaying()
    {
        contrastDecay = true;
    }
}
