// A plain stand-in for the Unity engine's UI and TextMeshPro, which are not rebuilt: texts that hold
// their string, and buttons.
namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
