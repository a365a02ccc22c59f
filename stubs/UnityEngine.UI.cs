// Stand-in for Unity's UI Text (UnityEngine.UI), which these machines lack: a label's text and colour,
// nothing drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}
