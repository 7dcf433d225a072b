using UnityEngine;

public class UIElementDragger : MonoBehaviour
{
    public GameObject apply;

    public void ResetPosition()
    {
        transform.position = apply.transform.position;
    }
}
