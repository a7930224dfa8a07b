// Stand-in for Unity (UnityEngine and UnityEngine.UI): Canvas, RenderMode, CanvasScaler, RawImage
// and Text. Nothing is drawn: setting a Text's text prints "[text] <value>" (the stand-in's screen).

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : Behaviour { }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Text : Behaviour
    {
        [SerializeField] string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value;
                Host.Print("[text] " + (value ?? "").Replace("\r\n", " | ").Replace("\n", " | "));
            }
        }
    }
}
