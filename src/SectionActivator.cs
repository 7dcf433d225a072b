using UnityEngine;

/// <summary>
/// Unlocks its section when something collides with it.
/// </summary>
public class SectionActivator : MonoBehaviour
{
    public Section section;

    void OnCollisionEnter2D(Collision2D collision)
    {
        section.activateNewSection = true;
    }
}
