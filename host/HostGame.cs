// Plays the game from typed commands: each command becomes frames, touches, gestures or keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
    public class HostGame
    {
        const int DragSteps = 10;

        public HostGame(string dataFolder)
        {
            EngineHost.Reset();
            EngineHost.DataFolder = dataFolder;
            Scenes.Register();
        }

        /// <summary>
        /// Builds the start object, which survives every load, then loads the first scene.
        /// </summary>
        public void Boot()
        {
            Scenes.BuildStart();
            EngineHost.LoadScene("CoverPage");
            EngineHost.Step();
        }

        public void Quit()
        {
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Runs one command line; false when it was quit.
        /// </summary>
        public bool Execute(string line)
        {
            try
            {
                return Run(line);
            }
            catch (Exception e)
            {
                // As in the engine, a fault in one handler is printed and the game goes on.
                EngineHost.Print("[exception] " + e.GetType().Name + ": " + e.Message);
                return true;
            }
        }

        bool Run(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return true;
            switch (words[0])
            {
                case "quit":
                    return false;
                case "wait":
                    EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "click":
                    Click(Need(words[1]));
                    break;
                case "drag":
                    Drag(Need(words[1]), ScreenPosition(Need(words[2])));
                    break;
                case "tap":
                    Tap(ScreenPosition(Need(words[1])));
                    break;
                case "back":
                    Input.SetKeyDown(KeyCode.Escape);
                    EngineHost.Step();
                    break;
                case "key":
                    Input.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    EngineHost.Step();
                    break;
                case "list":
                    EngineHost.Print("[list] " + Application.loadedLevelName);
                    foreach (GameObject root in EngineHost.SceneRoots())
                        List(root.transform, 1);
                    break;
                default:
                    EngineHost.Print("[host] unknown command: " + words[0]);
                    break;
            }
            return true;
        }

        void List(Transform t, int depth)
        {
            if (!t.gameObject.activeInHierarchy || t.name.StartsWith("~"))
                return;
            EngineHost.Print(new string(' ', depth * 2) + t.name);
            for (int i = 0; i < t.childCount; i++)
                List(t.GetChild(i), depth + 1);
        }

        /// <summary>
        /// The active object of that name, searched breadth first from the scene roots.
        /// </summary>
        public static GameObject Find(string name)
        {
            Queue<Transform> queue = new Queue<Transform>(EngineHost.SceneRoots().Select(r => r.transform));
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                if (!t.gameObject.activeInHierarchy)
                    continue;
                if (t.name == name)
                    return t.gameObject;
                for (int i = 0; i < t.childCount; i++)
                    queue.Enqueue(t.GetChild(i));
            }
            return null;
        }

        GameObject Need(string name)
        {
            GameObject go = Find(name);
            if (go == null)
                throw new ArgumentException("no active object named " + name);
            return go;
        }

        /// <summary>
        /// A UI object's position is already in screen pixels; a scene object goes through the
        /// main camera.
        /// </summary>
        public static Vector2 ScreenPosition(GameObject go)
        {
            if (go.GetComponentInParent<Canvas>() != null)
                return go.transform.position;
            return Camera.main.WorldToScreenPoint(go.transform.position);
        }

        /// <summary>
        /// Calls the handler of type T on the nearest object up the hierarchy that has one, as the
        /// event system does.
        /// </summary>
        static void Send<T>(GameObject go, Action<T> call) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                T[] handlers = t.GetComponents<Component>().OfType<T>().ToArray();
                if (handlers.Length == 0)
                    continue;
                foreach (T h in handlers)
                    call(h);
                return;
            }
        }

        PointerEventData Pointer(Vector2 position)
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.position = position;
            data.pressPosition = position;
            return data;
        }

        void Click(GameObject go)
        {
            Vector2 pos = ScreenPosition(go);
            PointerEventData data = Pointer(pos);
            Input.mousePosition = pos;
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            EngineHost.Step();
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            EngineHost.Step();
        }

        /// <summary>
        /// A UI drag when the object takes drag events, otherwise a drag gesture on the scene.
        /// </summary>
        void Drag(GameObject go, Vector2 target)
        {
            Vector2 start = ScreenPosition(go);
            if (go.GetComponentsInParent<Component>().OfType<IDragHandler>().Any())
            {
                PointerEventData data = Pointer(start);
                Input.mousePosition = start;
                Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
                Send<IBeginDragHandler>(go, h => h.OnBeginDrag(data));
                EngineHost.Step();
                for (int i = 1; i <= DragSteps; i++)
                {
                    Vector2 pos = Vector2.Lerp(start, target, i / (float)DragSteps);
                    data.delta = pos - data.position;
                    data.position = pos;
                    Input.mousePosition = pos;
                    Send<IDragHandler>(go, h => h.OnDrag(data));
                    EngineHost.Step();
                }
                Send<IEndDragHandler>(go, h => h.OnEndDrag(data));
                Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
                EngineHost.Step();
                return;
            }
            Vector2 last = start;
            for (int i = 0; i <= DragSteps + 1; i++)
            {
                Vector2 pos = Vector2.Lerp(start, target, Mathf.Min(i, DragSteps) / (float)DragSteps);
                ContinuousGesturePhase phase = i == 0 ? ContinuousGesturePhase.Started : i > DragSteps ? ContinuousGesturePhase.Finished : ContinuousGesturePhase.Updated;
                Input.mousePosition = pos;
                FingerGestures.FireEvent(new DragGesture { Position = pos, DeltaMove = pos - last, Phase = phase });
                last = pos;
                EngineHost.Step();
            }
        }

        void Tap(Vector2 pos)
        {
            Input.mousePosition = pos;
            FingerGestures.FireEvent(new TapGesture { Position = pos });
            EngineHost.Step();
        }
    }
}
