// Stands in for TextMesh Pro's text: a component that holds its text, drawn nowhere.
namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }
}
