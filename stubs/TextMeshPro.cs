// Stand-in for TextMeshPro (TMPro): a text and its alpha, nothing drawn.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
        public float alpha = 1;
    }
}
