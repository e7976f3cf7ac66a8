// Stand-in for the Unity engine, not the engine: UI text and buttons, UnityEvent and the
// SceneManager, with only the members that the game's scripts and the host call.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A load takes effect at the end of the frame; the scenes are the ones a host registered.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadScene(s => s.index == sceneBuildIndex, sceneBuildIndex.ToString());
        }

        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(s => s.name == sceneName, sceneName);
        }
    }
}
