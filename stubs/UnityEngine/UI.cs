// Stand-in for Unity's UI: UnityEvent, Button, Toggle, Slider, EventTrigger. A value set to something new fires onValueChanged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> calls = new List<Action>();

        public void AddListener(Action call) => calls.Add(call);

        public void Invoke() => calls.ToList().ForEach(call => call());
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> calls = new List<Action<T>>();

        public void AddListener(Action<T> call) => calls.Add(call);

        public void Invoke(T arg) => calls.ToList().ForEach(call => call(arg));

        // Sets a control's value and, when that changes it, tells the listeners.
        internal void Change(ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            Invoke(value);
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Component
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn { get => on; set => onValueChanged.Change(ref on, value); }
    }

    public class Slider : Component
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value { get => current; set => onValueChanged.Change(ref current, value); }
    }
}

namespace UnityEngine.EventSystems
{
    // Holds the pointer enter and exit events.
    public class EventTrigger : Component
    {
        public UnityEvent pointerEnter = new UnityEvent(), pointerExit = new UnityEvent();
    }
}
