// Stand-in for Unity's UI types (UnityEngine.UI) and the one EventSystems type HatDisplay's using
// needs. They keep the values scripts set and read; a slider calls its onValueChanged handler and a
// button's press (Host.Click) its onClick handler, the events the scene wires to a script.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public bool IsInteractable() => interactable;
    }

    public class Button : Selectable
    {
        public System.Action onClick;
    }

    public class Slider : Selectable
    {
        float current;
        public System.Action<float> onValueChanged;
        public float value
        {
            get => current;
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged?.Invoke(value);
            }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
        public void MoveTextEnd(bool shift) { }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}
