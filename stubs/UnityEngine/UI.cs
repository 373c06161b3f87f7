// Stand-in for Unity's UI components (UnityEngine.UI): Button, Text, Image, Dropdown, CanvasScaler hold their state.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        // UI objects carry a RectTransform, as Unity's RequireComponent on Graphic gives them.
        public RectTransform rectTransform => transform as RectTransform ?? (RectTransform)gameObject.AddComponent(typeof(RectTransform));
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int> { }
        int current;
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        // Setting a new value raises onValueChanged, as Unity's does.
        public int value
        {
            get => current;
            set { if (value == current) return; current = value; onValueChanged.Invoke(current); }
        }
    }

    public class CanvasScaler : Behaviour
    {
        public float matchWidthOrHeight { get; set; }
    }
}
