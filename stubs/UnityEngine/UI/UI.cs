// Stand-in for the Unity engine's UI Text, Button and InputField (the engine cannot be had here):
// nothing is drawn; they hold their text, click listeners and focus.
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

        public bool isFocused { get; private set; }

        public void Select()
        {
        }

        public void ActivateInputField()
        {
            isFocused = true;
        }

        public void DeactivateInputField()
        {
            isFocused = false;
        }
    }
}
