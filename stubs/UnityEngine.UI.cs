// Stand-in for Unity's UI widgets (UnityEngine.UI), events (UnityEngine.Events) and scene loading
// (UnityEngine.SceneManagement). Headless: widgets hold their values and raise their events; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI {
    /// <summary>
    /// Unlike Unity's Slider, which clamps its value to minValue and maxValue (0 to 1 by default),
    /// this one keeps any value as given and raises onValueChanged with it.
    /// </summary>
    public class Image : Behaviour {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Behaviour {
        public string text = "";
    }

    public class Button : Behaviour {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Behaviour {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn {
            get => on;
            set { if (on != value) { on = value; onValueChanged.Invoke(value); } }
        }
    }

    public class Slider : Behaviour {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value {
            get => current;
            set { if (current != value) { current = value; onValueChanged.Invoke(value); } }
        }
    }

    public class Scrollbar : Behaviour {
        float current;
        public float value { get => current; set => current = Math.Clamp(value, 0, 1); }
    }
}

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEventBase {
        internal List<Delegate> listeners = new List<Delegate>();
        public void RemoveAllListeners() => listeners.Clear();

        internal UnityEventBase Copy(Func<Delegate, Delegate> relink) {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.listeners = listeners.Select(relink).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.SceneManagement {
    public enum LoadSceneMode { Single, Additive }

    /// <summary>
    /// The mode argument is ignored. Every load destroys all objects not marked by
    /// DontDestroyOnLoad, whereas Unity's Additive mode keeps the scenes already loaded.
    /// </summary>
    public static class SceneManager {
        /// <summary>Takes effect between frames, as in Unity: the frame that asks for it finishes first.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.pendingScene = sceneName;
    }
}

namespace UnityEngine.EventSystems {
    // Only so that `using UnityEngine.EventSystems;` in the game's files resolves.
    public class EventSystem : Behaviour { }
}
