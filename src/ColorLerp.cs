/*
 * Every frame, tints this object's UI Image between First and Second by colorLerp, where 0 gives
 * First and 1 gives Second; with the default white and black, 0.5 gives mid-grey.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorLerp : MonoBehaviour
{
    /// <summary>
    /// The 0..1 range applies only in the Inspector; the colorLerp setter stores any value, and
    /// Color.Lerp clamps it when the colour is computed.
    /// </summary>
    [Range(0, 1), SerializeField]
    private float _colorLerp;
    public float colorLerp
    {
        get
        {
            return _colorLerp;
        }
        set
        {
            _colorLerp = value;
        }
    }

    public Color First = Color.white;
    public Color Second = Color.black;
    
    void Start()
    {
        
    }

    
    void Update()
    {
        GetComponent<Image>().color = Color.Lerp(First, Second, colorLerp);
    }
}
