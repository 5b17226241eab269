// Stand-in for the engine's UI components (UnityEngine.UI): they hold their values; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour { public Sprite sprite; }
    public class RawImage : MonoBehaviour { public Texture texture; public Rect uvRect = new Rect(0, 0, 1, 1); }
    public class Text : MonoBehaviour { public string text = ""; }
    public class Slider : MonoBehaviour { public float value; }
    public class InputField : MonoBehaviour { public string text = ""; }
}
