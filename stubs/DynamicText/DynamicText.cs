// A small replacement for the DynamicText script package (not the package itself): a text
// component whose renderer shows the text set, and is as wide as the text, one glyph width a
// character.
using UnityEngine;

public class DynamicText : MonoBehaviour
{
    const float glyphWidth = 1f;

    public string serializedText = string.Empty;

    void Start()
    {
        if (GetComponent<Renderer>() == null)
            SetText(serializedText);
    }

    public void SetText(string text)
    {
        Renderer textRenderer = GetComponent<Renderer>() ?? gameObject.AddComponent<MeshRenderer>();
        textRenderer.text = text;
        textRenderer.meshSize = new Vector3(text.Length * glyphWidth, glyphWidth, 0f);
    }
}
