// Stand-in for the Unity engine's UI Text, Button and InputField (the engine cannot be had here):
// nothing is drawn; they hold their text and click listeners.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Behaviour
    {
        public string text = "";

        public void Select()
        {
        }

        public void ActivateInputField()
        {
        }

        public void DeactivateInputField()
        {
        }
    }
}
