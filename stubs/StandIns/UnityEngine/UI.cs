// Stand-in for Unity's UI, event and scene modules and for TextMesh Pro (UnityEngine.UI,
// UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.SceneManagement, TMPro): only the members
// the game's scripts call. A tap reaches them through ConsoleHost.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Internal;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        /// <summary>Handlers wired in a scene or prefab: a script and its public method's name.</summary>
        internal List<(Component target, string method)> persistent = new List<(Component, string)>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (var (target, method) in persistent.ToList())
            {
                Player.Call(target, method);
            }
            foreach (var call in listeners.ToList())
            {
                Player.Guard(() => call());
            }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg)
        {
            foreach (var call in listeners.ToList())
            {
                Player.Guard(() => call(arg));
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);

        /// <summary>
        /// Empty here; Unity resizes the image's rectangle to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }

        internal override void CopyFrom(Component source, Func<object, object> remap)
        {
            var s = (Image)source;
            sprite = s.sprite;
            color = s.color;
        }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();
        public bool interactable { get; set; } = true;

        internal override void CopyFrom(Component source, Func<object, object> remap)
        {
            onClick.persistent = ((Button)source).onClick.persistent.Select(p => ((Component)remap(p.target), p.method)).ToList();
        }
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    public enum EventTriggerType { PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4 }

    public class BaseEventData { }

    public class EventTrigger : Behaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        internal void Fire(EventTriggerType type)
        {
            foreach (var entry in triggers.Where(e => e.eventID == type).ToList())
            {
                entry.callback.Invoke(new BaseEventData());
            }
        }

        /// <summary>
        /// Copies nothing, so a clone's triggers list starts empty, whereas Unity's Instantiate
        /// copies the serialized trigger entries.
        /// </summary>
        internal override void CopyFrom(Component source, Func<object, object> remap) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Like Unity, the load happens at the end of the current frame.</summary>
        public static void LoadScene(string sceneName) { Player.PendingScene = sceneName; }
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        string value = "";

        public string text
        {
            get { return value; }
            set
            {
                this.value = value;
                Player.Print("text", name + ": " + value.Replace("\n", " / "));
            }
        }

        internal override void CopyFrom(Component source, Func<object, object> remap) { value = ((TextMeshProUGUI)source).value; }
    }
}
