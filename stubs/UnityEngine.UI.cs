// Stand-in for the Unity engine's UI (namespace UnityEngine.UI): Text, Image and Button, with no drawing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();
            public void AddListener(Action call) => calls.Add(call);
            public void Invoke() => calls.ToList().ForEach(call => call());

            // A copied button calls the copy's own scripts, as a prefab's saved listeners do.
            internal ButtonClickedEvent Copy(Dictionary<Object, Object> map)
            {
                var copy = new ButtonClickedEvent();
                foreach (var call in calls)
                    copy.calls.Add(call.Target is Object o && map.TryGetValue(o, out var to) ? (Action)Delegate.CreateDelegate(typeof(Action), to, call.Method) : call);
                return copy;
            }
        }
    }
}
