/*
 * Section that sets brightness to 0.5 at start, fades leftImage as contrast rises past 0.6, and
 * unlocks the apply behaviour from contrast 0.8, where the image also stops catching pointer
 * clicks. A coroutine shows hintText 30 seconds after start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Doozy.Engine;
using Doozy.Engine.UI;

public class SectionManager1_2_2 : Section
{
    public Image leftImage;
    public GameObject hintText;
    protected override void StartCall()
    {
        WorldManager.Instance.Brightness = 0.5f;
        StartCoroutine(giveHint());
    }

    public override void ActivateNewSection()
    {
        GameEventMessage.SendEvent("LevelFinished");
    }

    protected override void onSettingsChange()
    {
        float newOpacity = 1;
        float newContrast = WorldManager.Instance.Contrast;
        // Below 0.6 the image stays fully opaque; from 0.6 the remap runs from 1 toward -0.5 at
        // contrast 1, so 0.8 gives about 0.25 for a linear remap.
        if (newContrast >= 0.6)
        {
            newOpacity = Utilities.Remap(newContrast, 0.6f, 1, 1f, -0.5f);
        }

        Color newColor = leftImage.color;
        newColor.a = newOpacity;
        leftImage.color = newColor;

        if (WorldManager.Instance.Contrast >= 0.8f)
        {
            applyBehaviour.isInteractable = true;
            // With raycastTarget off, clicks pass through the faded image to the UI beneath it.
            leftImage.raycastTarget = false;
        }
        else if (WorldManager.Instance.Contrast < 0.8f)
        {
            applyBehaviour.isInteractable = false;
            leftImage.raycastTarget = true;
        }
    }

    IEnumerator giveHint()
    {
        // The hint appears after 30 seconds whatever the player's progress, unless this GameObject
        // is deactivated first, which stops the coroutine.
        yield return new WaitForSeconds(30);
        hintText.SetActive(true);
    }
}
