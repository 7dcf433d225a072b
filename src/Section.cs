using UnityEngine;

/// <summary>
/// Base of every level: its rule judges the settings on each change while it is active, and the
/// apply button calls ActivateNewSection.
/// </summary>
public abstract class Section : MonoBehaviour
{
    public GameObject applyButton;
    public GameObject newSection;
    public bool activateNewSection;
    protected ApplyBehaviour applyBehaviour;

    void Start()
    {
        applyBehaviour = applyButton.GetComponent<ApplyBehaviour>();
        applyBehaviour.section = this;
        WorldManager.Instance.SettingsChanged += () =>
        {
            if (isActiveAndEnabled)
            {
                onSettingsChange();
            }
        };
        StartCall();
        // The level judges the settings it opens with.
        onSettingsChange();
    }

    protected abstract void StartCall();

    public abstract void ActivateNewSection();

    protected abstract void onSettingsChange();
}
