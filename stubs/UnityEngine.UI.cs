// Stand-in for the Unity engine's UI, which no package serves.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}

public class Button : Component
{
    public ButtonClickedEvent onClick = new();

    public class ButtonClickedEvent
    {
        public System.Action listeners;

        public void AddListener(System.Action call) => listeners += call;
    }
}
