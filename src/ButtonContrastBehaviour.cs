using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boss's contrast button: each click raises the contrast slider by operationValue.
/// </summary>
public class ButtonContrastBehaviour : MonoBehaviour
{
    public float operationValue = 0.2f;
    public Slider contrastSlider;

    public void Click()
    {
        contrastSlider.value += operationValue;
    }
}
