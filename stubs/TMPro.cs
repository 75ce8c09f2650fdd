// A plain stand-in for TextMesh Pro, which cannot run here: only the members this project calls.
using UnityEngine;

namespace TMPro
{
    /// <summary>A text on the screen.</summary>
    public class TextMeshProUGUI : Component
    {
        public string text = "";
    }
}

namespace TMPro.Examples
{
    /// <summary>Types a line into the text on its own object, one more character each frame.</summary>
    public class TeleType : MonoBehaviour
    {
        string line = "";
        int typed;

        public void BeginTypeWriter(string line)
        {
            this.line = line;
            typed = 0;
            GetComponent<TextMeshProUGUI>().text = "";
        }

        void Update()
        {
            if (typed < line.Length)
                GetComponent<TextMeshProUGUI>().text = line.Substring(0, ++typed);
        }
    }
}
