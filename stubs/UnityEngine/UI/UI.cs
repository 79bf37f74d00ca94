// Stand-in for UnityEngine.UI: the components the scripts use, with their state only (nothing is drawn).
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour { }
    public class ToggleGroup : MonoBehaviour { }
    public class VerticalLayoutGroup : MonoBehaviour { }
    public class ContentSizeFitter : MonoBehaviour { }
}
