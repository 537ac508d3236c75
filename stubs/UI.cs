// Stand-in for Unity's UI text (not Unity itself): it holds the text and draws nothing.
namespace UnityEngine.UI {
    public class Text : MonoBehaviour {
        public string text = string.Empty;
    }
}
