using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the apply button: its click hands on to the section only while isInteractable.
/// </summary>
public class ApplyBehaviour : MonoBehaviour
{
    public bool isInteractable = true;
    public Sprite secondSprite;
    public Section section;

    public void Click()
    {
        if (isInteractable)
        {
            section.ActivateNewSection();
        }
    }

    public void SwitchSprite()
    {
        Image image = GetComponent<Image>();
        Sprite shown = image.sprite;
        image.sprite = secondSprite;
        secondSprite = shown;
    }
}
