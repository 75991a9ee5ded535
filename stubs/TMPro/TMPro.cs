// Stand-in for TextMesh Pro (TMP_Text, TMP_InputField): plain text holders.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text = "";

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
    }
}
