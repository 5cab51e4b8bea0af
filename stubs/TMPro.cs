// Stand-in for TextMesh Pro: a UI text is a component that holds a string. Nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }
}
