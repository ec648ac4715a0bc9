// Stand-in for the Unity engine's UI components that the game's scripts in src/ use. Nothing is
// drawn: the example program prints the texts of the active ones.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Text : Behaviour
    {
        public string text = "";

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Slider : Behaviour
    {
        float current;

        public float minValue;
        public float maxValue = 1f;

        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, minValue, maxValue); }
        }
    }
}
