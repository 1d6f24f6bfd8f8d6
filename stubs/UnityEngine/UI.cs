// Stand-in for the Unity engine's UI controls (UnityEngine.UI: Graphic, Text, Image, Selectable,
// Button, Toggle, InputField): state holders the host prints and clicks; not Unity's code.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>Something drawn on the canvas.</summary>
    public class Graphic : MonoBehaviour
    {
        private float _fadeFrom = 1f, _fadeTo = 1f, _fadeStart, _fadeDuration;

        /// <summary>Fades the drawn alpha from where it is now to alpha over duration seconds of game
        /// time (0: at once).</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            _fadeFrom = canvasAlpha;
            _fadeTo = alpha;
            _fadeStart = Time.time;
            _fadeDuration = duration;
        }

        /// <summary>Stand-in extra: the alpha the cross-fade has reached (1 before any fade).</summary>
        public float canvasAlpha
        {
            get { return _fadeDuration <= 0f ? _fadeTo : Mathf.Lerp(_fadeFrom, _fadeTo, (Time.time - _fadeStart) / _fadeDuration); }
        }
    }

    public class Text : Graphic
    {
        private string _text = string.Empty;

        public string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }
    }

    public class Image : Graphic
    {
        private float _fillAmount = 1f;

        public Sprite sprite { get; set; }

        /// <summary>The filled part, 0 to 1.</summary>
        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }

    /// <summary>A control the player can use while it is interactable.</summary>
    public class Selectable : MonoBehaviour
    {
        private bool _interactable = true;

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }

        public bool IsInteractable() { return _interactable; }

        /// <summary>
        /// Stand-in extra for the host and tests: a tap on the control. It acts (a button invokes
        /// onClick, a toggle flips isOn) only when active in hierarchy, enabled and interactable;
        /// returns whether it acted. An exception thrown by a listener is logged, as the event
        /// system does.
        /// </summary>
        public bool Click()
        {
            if (!isActiveAndEnabled || !IsInteractable())
                return false;
            try
            {
                OnClick();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        internal virtual void OnClick() { }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();

        internal override void OnClick() { onClick.Invoke(); }
    }

    public class Toggle : Selectable
    {
        private bool _isOn;

        public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();

        /// <summary>Setting a different value invokes onValueChanged with it.</summary>
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value)
                    return;
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }

        internal override void OnClick() { isOn = !isOn; }
    }

    public class InputField : Selectable
    {
        private string _text = string.Empty;

        public string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }
    }
}
