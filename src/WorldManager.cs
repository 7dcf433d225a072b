using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the brightness and contrast that the settings screen's sliders set; setting either raises
/// SettingsChanged without moving its slider.
/// </summary>
public class WorldManager : MonoBehaviour
{
    public enum Settings { Brightness, Contrast }

    const float defaultValue = 0.5f;
    public static WorldManager Instance;
    public Slider brightnessSlider;
    public Slider contrastSlider;
    public event Action SettingsChanged;
    float brightness = defaultValue;
    float contrast = defaultValue;

    public float Brightness
    {
        get { return brightness; }
        set
        {
            brightness = value;
            SettingsChanged?.Invoke();
        }
    }

    public float Contrast
    {
        get { return contrast; }
        set
        {
            contrast = value;
            SettingsChanged?.Invoke();
        }
    }

    void Awake()
    {
        Instance = this;
        brightnessSlider.onValueChanged.AddListener(value => Brightness = value);
        contrastSlider.onValueChanged.AddListener(value => Contrast = value);
    }

    public void ResetSetting(Settings setting)
    {
        SliderOf(setting).SetValueWithoutNotify(defaultValue);
        if (setting == Settings.Brightness)
        {
            Brightness = defaultValue;
        }
        else
        {
            Contrast = defaultValue;
        }
    }

    public void EnableSetting(Settings setting)
    {
        SliderOf(setting).gameObject.SetActive(true);
    }

    Slider SliderOf(Settings setting)
    {
        return setting == Settings.Brightness ? brightnessSlider : contrastSlider;
    }
}
