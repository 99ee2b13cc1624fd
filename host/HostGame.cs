// Plays the game from typed commands: each command becomes frames, touches, gestures or keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public class HostGame
    {
        const int DragSteps = 10;

        public HostGame(string dataFolder)
        {
            EngineHost.Reset();
            ResetGameStatics();
            EngineHost.DataFolder = dataFolder;
            Scenes.Register();
        }

        static Dictionary<FieldInfo, object> s_FirstStatics;

        /// <summary>
        /// A new game in the same process starts as a new process would: the game's static fields
        /// (GameData.Instance, HomeData's pending gifts...) get back their first values, and a
        /// collection that was empty at first is made anew.
        /// </summary>
        static void ResetGameStatics()
        {
            if (s_FirstStatics == null)
            {
                s_FirstStatics = new Dictionary<FieldInfo, object>();
                foreach (Type type in typeof(GameMainController).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
                {
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsLiteral && !f.IsInitOnly)
                            s_FirstStatics[f] = f.GetValue(null);
                    }
                }
            }
            foreach (KeyValuePair<FieldInfo, object> first in s_FirstStatics)
            {
                ICollection empty = first.Value as ICollection;
                bool renew = empty != null && empty.Count == 0 && !(empty is Array);
                first.Key.SetValue(null, renew ? Activator.CreateInstance(empty.GetType()) : first.Value);
            }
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

        /// <summary>
        /// As the app closes: every object is destroyed (the scenes save what they keep on
        /// leaving), then the prefs are written.
        /// </summary>
        public void Quit()
        {
            foreach (GameObject root in EngineHost.SceneRoots().ToList())
                UnityEngine.Object.Destroy(root);
            EngineHost.Step();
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
                    Click(Need(words[1], words.Length > 2 ? int.Parse(words[2]) : 1));
                    break;
                case "drag":
                    if (IsPoint(words[1]))
                    {
                        if (OnScreen(null, Point(words[1]), Point(words[2])))
                            Gesture(null, Point(words[1]), Point(words[2]));
                    }
                    else
                        Drag(Need(words[1]), Point(words[2]), words.Length > 3 ? float.Parse(words[3], CultureInfo.InvariantCulture) : 0f);
                    break;
                case "pinch":
                    Pinch(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "tap":
                    Tap(IsPoint(words[1]) ? null : Need(words[1]), Point(words[1]));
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
            // A label shows its text, as the screen would.
            Text label = t.GetComponent<Text>();
            EngineHost.Print(new string(' ', depth * 2) + t.name + (label != null ? " \"" + label.text + "\"" : ""));
            for (int i = 0; i < t.childCount; i++)
                List(t.GetChild(i), depth + 1);
        }

        /// <summary>
        /// The nth (from 1) active object of that name, searched breadth first from the scene roots.
        /// </summary>
        public static GameObject Find(string name, int nth = 1)
        {
            Queue<Transform> queue = new Queue<Transform>(EngineHost.SceneRoots().Select(r => r.transform));
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                if (!t.gameObject.activeInHierarchy)
                    continue;
                if (t.name == name && --nth == 0)
                    return t.gameObject;
                for (int i = 0; i < t.childCount; i++)
                    queue.Enqueue(t.GetChild(i));
            }
            return null;
        }

        GameObject Need(string name, int nth = 1)
        {
            GameObject go = Find(name, nth);
            if (go == null)
                throw new ArgumentException("no active object named " + name);
            return go;
        }

        static bool IsPoint(string word)
        {
            return word.Contains(",");
        }

        /// <summary>
        /// A screen point written "x,y" (empty space has no name), or the named object's screen
        /// position.
        /// </summary>
        Vector2 Point(string word)
        {
            if (!IsPoint(word))
                return ScreenPosition(Need(word));
            string[] xy = word.Split(',');
            return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A UI object goes through the UI camera (its units are screen pixels unless a scene
        /// scales its canvas), a scene object through the main camera.
        /// </summary>
        public static Vector2 ScreenPosition(GameObject go)
        {
            if (go.GetComponentInParent<Canvas>() != null)
                return UIToScreen(go.transform.position);
            return Camera.main.WorldToScreenPoint(go.transform.position);
        }

        /// <summary>
        /// Through the UI camera, for a canvas whose units are not pixels.
        /// </summary>
        static Vector2 UIToScreen(Vector3 position)
        {
            Camera ui = GameMainController.UICamera;
            return ui != null ? (Vector2)ui.WorldToScreenPoint(position) : (Vector2)position;
        }

        /// <summary>
        /// Calls the handler of type T on the nearest object up the hierarchy that has one, as the
        /// event system does: a disabled behaviour is not asked.
        /// </summary>
        static void Send<T>(GameObject go, Action<T> call) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                T[] handlers = t.GetComponents<Component>().OfType<T>().Where(h => !(h is Behaviour) || ((Behaviour)(object)h).enabled).ToArray();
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

        /// <summary>
        /// What a touch on go lands on, as the UI raycaster finds it: the full-screen ScreenMask
        /// while ScreenMaskControl shows it, else the last drawn UI graphic with a RectTransform
        /// whose rectangle holds the point (such as a lock over a tile), else go (null: empty space).
        /// The event system is told whether the pointer is over UI.
        /// </summary>
        static GameObject Hit(GameObject go, Vector2 pos)
        {
            GameObject hit = go;
            bool after = go == null || go.GetComponentInParent<Canvas>() == null;
            foreach (Transform t in Drawn())
            {
                after |= go != null && t == go.transform;
                RectTransform rt = t as RectTransform;
                if (after && rt != null && t.GetComponent<Graphic>() != null && t.GetComponentInParent<Canvas>() != null
                    && (go == null || !t.GetComponentsInParent<Transform>().Contains(go.transform)))
                {
                    Rect r = rt.rect;
                    Vector2 min = UIToScreen(rt.TransformPoint(new Vector3(r.x, r.y, 0))), max = UIToScreen(rt.TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0)));
                    if (pos.x >= min.x && pos.x <= max.x && pos.y >= min.y && pos.y <= max.y)
                        hit = t.gameObject;
                }
            }
            // The touch mask and the transition screen cover everything while they are up.
            hit = Find("ScreenMask") ?? Find("UI Scene Transition(Clone)") ?? hit;
            EventSystem.SetPointerOverUI(hit != null && hit.GetComponentInParent<Canvas>() != null);
            if (hit != go)
                EngineHost.Print("[host] " + (go != null ? go.name : pos.ToString()) + " is covered by " + hit.name);
            return hit;
        }

        /// <summary>
        /// The active objects in drawing order: depth first from the scene roots.
        /// </summary>
        static IEnumerable<Transform> Drawn()
        {
            Stack<Transform> stack = new Stack<Transform>(EngineHost.SceneRoots().Select(r => r.transform).Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (!t.gameObject.activeInHierarchy)
                    continue;
                yield return t;
                for (int i = t.childCount - 1; i >= 0; i--)
                    stack.Push(t.GetChild(i));
            }
        }

        /// <summary>
        /// A finger touches only the screen: a point off it is refused.
        /// </summary>
        static bool OnScreen(GameObject go, params Vector2[] points)
        {
            foreach (Vector2 p in points)
            {
                if (p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height)
                {
                    EngineHost.Print("[host] " + (go != null ? go.name : p.ToString()) + " is off the screen at " + p);
                    return false;
                }
            }
            return true;
        }

        void Click(GameObject go)
        {
            Vector2 pos = ScreenPosition(go);
            if (!OnScreen(go, pos))
                return;
            PointerEventData data = Pointer(pos);
            Input.mousePosition = pos;
            go = Hit(go, pos);
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            EngineHost.Step();
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            EngineHost.Step();
            EventSystem.SetPointerOverUI(false);
        }

        /// <summary>
        /// A UI drag when the object takes drag events, otherwise a drag gesture on the scene. A UI
        /// drag may rest at the target for hold seconds before the finger lifts.
        /// </summary>
        void Drag(GameObject go, Vector2 target, float hold)
        {
            Vector2 start = ScreenPosition(go);
            if (!OnScreen(go, start, target))
                return;
            if (go.GetComponentsInParent<Component>().OfType<IDragHandler>().Any())
            {
                PointerEventData data = Pointer(start);
                Input.mousePosition = start;
                // The object under the finger at the press gets the whole drag.
                go = Hit(go, start);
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
                EngineHost.Run(hold);
                Send<IEndDragHandler>(go, h => h.OnEndDrag(data));
                Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
                EngineHost.Step();
                EventSystem.SetPointerOverUI(false);
                return;
            }
            Gesture(go, start, target);
        }

        /// <summary>
        /// A drag gesture on the scene, from go's position or from empty space (go null).
        /// </summary>
        void Gesture(GameObject go, Vector2 start, Vector2 target)
        {
            Vector2 last = start;
            // A gesture that starts on a UI object (or the mask) is over the UI for the event system.
            Hit(go, start);
            for (int i = 0; i <= DragSteps + 1; i++)
            {
                Vector2 pos = Vector2.Lerp(start, target, Mathf.Min(i, DragSteps) / (float)DragSteps);
                ContinuousGesturePhase phase = i == 0 ? ContinuousGesturePhase.Started : i > DragSteps ? ContinuousGesturePhase.Finished : ContinuousGesturePhase.Updated;
                Input.mousePosition = pos;
                // A drag is recognised once the finger has moved, and the finger lifts while still
                // moving, so the start and the end carry one step's move.
                Vector2 delta = i == 0 || i > DragSteps ? (target - start) / DragSteps : pos - last;
                FingerGestures.FireEvent(new DragGesture { Position = pos, DeltaMove = delta, Phase = phase });
                last = pos;
                EngineHost.Step();
            }
            EventSystem.SetPointerOverUI(false);
        }

        /// <summary>
        /// Two fingers spread (delta above 0) or close by delta pixels in all, in DragSteps moves.
        /// </summary>
        void Pinch(float delta)
        {
            for (int i = 0; i <= DragSteps + 1; i++)
            {
                ContinuousGesturePhase phase = i == 0 ? ContinuousGesturePhase.Started : i > DragSteps ? ContinuousGesturePhase.Finished : ContinuousGesturePhase.Updated;
                FingerGestures.FireEvent(new PinchGesture { Delta = phase == ContinuousGesturePhase.Updated ? delta / DragSteps : 0f, Phase = phase });
                EngineHost.Step();
            }
        }

        void Tap(GameObject go, Vector2 pos)
        {
            if (!OnScreen(go, pos))
                return;
            Input.mousePosition = pos;
            Hit(go, pos);
            FingerGestures.FireEvent(new TapGesture { Position = pos });
            EngineHost.Step();
            EventSystem.SetPointerOverUI(false);
        }
    }
}
