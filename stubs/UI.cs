// Stand-in for the Unity engine (not Unity's code): UnityEngine.UI, UnityEngine.Events and
// UnityEngine.EventSystems as far as the scripts use them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public struct SpriteState
    {
        public Sprite pressedSprite;
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public SpriteState spriteState;
        public Image image => GetComponent<Image>();
    }

    public class Slider : Behaviour
    {
        float current;
        /// <summary>
        /// Clamped to 0..1, unlike Unity, which clamps to minValue..maxValue and only defaults to
        /// that range.
        /// </summary>
        public float value { get => current; set => current = Mathf.Clamp01(value); }
    }
}
