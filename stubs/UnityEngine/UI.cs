// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events): plain, with only what the game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>Listeners are delegates, or a method by name on an object with a fixed argument (as the scene wires them);
    /// Instantiate points the ones aimed inside the copied object at the copies.</summary>
    public class UnityEvent
    {
        readonly List<(Object target, Delegate action, string method, object argument)> calls = new List<(Object, Delegate, string, object)>();

        public void AddListener(UnityAction call) => calls.Add((call.Target as Object, call, null, null));

        /// <summary>For the host's scene: target.method(argument) when invoked.</summary>
        public void AddPersistentListener(Object target, string method, object argument = null) => calls.Add((target, null, method, argument));

        public void Invoke()
        {
            foreach (var (target, action, method, argument) in calls.ToArray())
            {
                if (action != null)
                {
                    try { action.DynamicInvoke(); }
                    catch (System.Reflection.TargetInvocationException e) { Engine.Report(action.Method.Name, e.InnerException); }
                }
                else if (argument == null)
                    Engine.Call(target, method);
                else
                    Engine.Call(target, method, argument);
            }
        }

        internal UnityEvent Copy(Func<Object, Object> remap)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (var (target, action, method, argument) in calls)
            {
                var newTarget = target == null ? null : remap(target);
                var newAction = action != null && newTarget != (object)target ? Delegate.CreateDelegate(action.GetType(), newTarget, action.Method) : action;
                var newArgument = argument is Object o ? remap(o) : argument;
                copy.calls.Add((newTarget, newAction, method, newArgument));
            }
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        string value = string.Empty;

        /// <summary>The Text that shows what is typed.</summary>
        public Text textComponent;

        public string text
        {
            get => value;
            set
            {
                this.value = value;
                if (textComponent != null)
                    textComponent.text = value;
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public float verticalNormalizedPosition;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    /// <summary>The scene switches at the end of the frame, built by what the host registered (Engine.RegisterScene).</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestScene(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Engine.RequestScene(sceneName);
    }
}

namespace UnityEngine.Networking
{
    // Leter and ShopItemDataBase name this namespace; they use nothing in it.
    internal static class Unused { }
}
