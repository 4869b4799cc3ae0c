// Stand-in for TextMeshPro (TMPro): texts and an input field that keep what the scripts set; nothing is drawn.
// Written from what the game's scripts call; not TextMeshPro's code.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text = "";
        public Color color = Color.white;
        public Color faceColor = Color.white;
        public float fontSize = 36f;

        public void SetText(string sourceText) => text = sourceText;
        public void SetText(string sourceText, bool syncTextInputBox) => text = sourceText;
    }

    public class TMP_InputField : Component
    {
        public string text = "";
        public bool isFocused { get; private set; }

        public void ActivateInputField() => isFocused = true;
        public void DeactivateInputField() => isFocused = false;
    }
}
