// Stand-in for Unity's UnityEngine.UI, which cannot run here: the components keep their state,
// and nothing is drawn; the host presses a button through onClick.Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
    public class Button : Behaviour {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent {
            private List<Action> listeners = new List<Action>();
            public void AddListener(Action call) { listeners.Add(call); }
            public void RemoveAllListeners() { listeners.Clear(); }
            public void Invoke() {
                foreach (Action call in listeners.ToArray()) call();
            }
        }

        // listeners added at run time are not copied with a prefab
        internal override Component Clone() {
            Button copy = (Button)base.Clone();
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }
    }

    public class Text : Behaviour {
        public string text;
    }

    public class Image : Behaviour {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
