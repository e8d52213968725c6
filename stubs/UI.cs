// Stand-in for Unity's UI and event modules (UnityEngine.UI, UnityEngine.Events): widgets hold
// their values; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(l => l());
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) => listeners.ForEach(l => l(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        /// <summary>
        /// A plain field in this stub: any value is kept as set and nothing fires, whereas Unity's
        /// Slider clamps value between minValue and maxValue and raises onValueChanged.
        /// </summary>
        public float value;
    }

    public class Image : Behaviour
    {
        float fill = 1f;
        public Color color = Color.white;

        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0f, 1f);
        }
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Toggle : Behaviour
    {
        bool on;
        public Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();

        /// <summary>Setting it fires onValueChanged when the value changes.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value)
                    return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
