// Plain stand-in for TextMeshPro: a text is a string and a colour, nothing drawn.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text = "";
    }
}
