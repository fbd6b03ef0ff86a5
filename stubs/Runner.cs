// Stand-in for the Unity player: loads the scene data, runs frames and carries out the typed
// commands of DESIGN.md (the server's events, clicks, keys, pointer events, window focus, waits
// and show).
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using SocketIO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Stubs
{
    public static class Runner
    {
        /// <summary>Where emits, logs, exceptions and show listings are written.</summary>
        public static TextWriter Out { get => Engine.Out; set => Engine.Out = value; }

        /// <summary>Application.Quit was called and the program has ended.</summary>
        public static bool HasQuit { get; private set; }

        public static void Load(string scenePath)
        {
            Engine.Reset();
            HasQuit = false;
            User32Host.Install(System.Reflection.Assembly.Load("Assembly-CSharp"));
            // A fixed 1024 by 768 window, where a built Unity player takes its size from its
            // player settings and display.
            Screen.SetResolution(1024, 768, false);
            DataLoader.LoadScene(scenePath);
            Frame();
        }

        public static void Frame()
        {
            if (HasQuit) return;
            Engine.Frame();
            if (!Application.quitRequested) return;
            foreach (GameObject go in Engine.AllSceneObjects().ToList())
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                    if (mb.awoken) Engine.Call(mb, "OnApplicationQuit");
            Application.RaiseQuitting();
            HasQuit = true;
            Out.WriteLine("quit");
        }

        /// <summary>Carries out one command line, then runs one frame.</summary>
        public static void Command(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#") || HasQuit) return;
            string[] w = line.Split(' ', 2);
            string rest = w.Length > 1 ? w[1].Trim() : "";
            try
            {
                switch (w[0])
                {
                    case "server": Server(rest); break;
                    case "click": Click(rest); break;
                    case "type": Type(rest); break;
                    case "key": Key(rest); break;
                    case "hover": Pointer(rest, "on", "off"); break;
                    case "press": Pointer(rest, "down", "up"); break;
                    case "drag": Drag(rest); break;
                    case "focus": Focus(rest); break;
                    case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); return;
                    case "show": Out.Write(Show(rest)); return;
                    default: Out.WriteLine("unknown command " + w[0]); return;
                }
            }
            catch (System.Exception e)
            {
                Out.WriteLine("error " + e.Message);
                return;
            }
            Frame();
        }

        static void Server(string rest)
        {
            string[] w = rest.Split(' ', 2);
            SocketIOComponent.Current.Receive(w[0], w.Length > 1 ? w[1] : null);
        }

        static GameObject Active(string path)
        {
            GameObject go = DataLoader.Find(path.StartsWith("/") ? path : "/" + path, null);
            if (go == null || !go.activeInHierarchy) throw new System.Exception("no active object " + path);
            return go;
        }

        static void PointAt(GameObject go, bool over)
        {
            Vector3 p = go.transform.position;
            MoveMouse(p.x, p.y);
            EventSystem es = EventSystem.current;
            if (es != null) es.pointerOver = over ? go : null;
        }

        static void MoveMouse(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0f);
            User32Host.SetCursor((int)x, (int)y);
        }

        static void Click(string path)
        {
            GameObject go = Active(path);
            UnityEngine.UI.Button button = go.GetComponent<UnityEngine.UI.Button>();
            if (button == null) throw new System.Exception("no button at " + path);
            // As Unity's raycaster: the pointer reaches a button only through a graphic on it or
            // under it that takes raycasts (a button given no graphic in the data is reachable).
            Graphic[] graphics = Graphics(go).ToArray();
            if (graphics.Length > 0 && !graphics.Any(g => g.raycastTarget)) throw new System.Exception("no raycast target at " + path);
            PointAt(go, true);
            if (EventSystem.current != null) EventSystem.current.currentSelectedGameObject = go;
            // Unity's input module turns a click into pointer down, up and click events; here no
            // handler gets those, only the input flags are set and the button is pressed directly.
            Input.buttonDown[0] = Input.buttonUp[0] = true;
            button.Press();
        }

        static System.Collections.Generic.IEnumerable<Graphic> Graphics(GameObject go) =>
            go.GetComponents<Graphic>().Concat(go.transform.children.Where(t => t.gameObject.activeSelf).SelectMany(t => Graphics(t.gameObject)));

        static void Type(string rest)
        {
            string[] w = rest.Split(' ', 2);
            InputField field = Active(w[0]).GetComponent<InputField>();
            if (field == null) throw new System.Exception("no input field at " + w[0]);
            field.text = w.Length > 1 ? w[1] : "";
        }

        static void Key(string rest)
        {
            string[] w = rest.Split(' ');
            KeyCode key = (KeyCode)System.Enum.Parse(typeof(KeyCode), w[0]);
            bool alt = w.Length > 1 && w[1] == "alt";
            int repeats = w.Length > 1 && int.TryParse(w[^1], out int n) ? n : 0;
            // Only a key that the installed keyboard hook passes on reaches the scripts' Input.
            if (User32Host.Key(key, alt, repeats))
            {
                Out.WriteLine("key " + key + " swallowed");
                return;
            }
            Input.keysDown.Add(key);
        }

        static void Pointer(string rest, string on, string off)
        {
            string[] w = rest.Split(' ');
            GameObject go = Active(w[0]);
            bool down = w.Length > 1 && w[1] == on;
            if (!down && (w.Length < 2 || w[1] != off)) throw new System.Exception("say " + on + " or " + off);
            var data = new PointerEventData(EventSystem.current) { position = new Vector2(go.transform.position.x, go.transform.position.y), pointerEnter = go };
            if (on == "on")
            {
                PointAt(go, down);
                if (down) Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(data));
                else Send<IPointerExitHandler>(go, h => h.OnPointerExit(data));
                return;
            }
            PointAt(go, true);
            if (down)
            {
                if (EventSystem.current != null) EventSystem.current.currentSelectedGameObject = go;
                Input.buttonDown[0] = Input.buttonHeld[0] = true;
                Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            }
            else
            {
                // Release sends OnPointerUp only, while Unity would also send OnPointerClick to
                // the pressed object when released over it.
                Input.buttonHeld[0] = false;
                Input.buttonUp[0] = true;
                Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            }
        }

        static void Focus(string rest)
        {
            if (rest != "on" && rest != "off") throw new System.Exception("say on or off");
            Engine.Guard(() => { Application.RaiseFocusChanged(rest == "on"); return null; });
        }

        static GameObject dragging;

        static void Drag(string rest)
        {
            string[] w = rest.Split(' ');
            GameObject go = Active(w[0]);
            float x = float.Parse(w[1], CultureInfo.InvariantCulture), y = float.Parse(w[2], CultureInfo.InvariantCulture);
            MoveMouse(x, y);
            var data = new PointerEventData(EventSystem.current) { position = new Vector2(x, y), pointerEnter = go };
            // Unity begins a drag only after a press and movement past the drag threshold, and
            // ends it with OnEndDrag on release; here OnBeginDrag goes to any object that was not
            // the last one dragged, with no press, and OnEndDrag is never sent.
            if (dragging != go)
            {
                dragging = go;
                Send<IBeginDragHandler>(go, h => h.OnBeginDrag(data));
            }
            Send<IDragHandler>(go, h => h.OnDrag(data));
        }

        /// <summary>Like Unity's ExecuteHierarchy: the nearest object up the tree with such a handler gets it.</summary>
        static void Send<T>(GameObject go, System.Action<T> call) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                T[] handlers = t.gameObject.GetComponents<T>().Where(h => ((Behaviour)(object)h).isActiveAndEnabled).ToArray();
                if (handlers.Length == 0) continue;
                foreach (T h in handlers) Engine.Guard(() => { call(h); return null; });
                return;
            }
        }

        public static void Wait(float seconds)
        {
            int frames = Mathf.Max(1, (int)System.Math.Round(seconds / Engine.FrameTime));
            for (int i = 0; i < frames && !HasQuit; i++) Frame();
        }

        /// <summary>The active objects under the path, with their texts, sprites and positions.</summary>
        public static string Show(string path)
        {
            var sb = new StringBuilder();
            if (path == "")
            {
                string window = User32Host.Window();
                if (window != null) sb.AppendLine(window);
                foreach (GameObject root in Engine.Roots()) Show(root, 0, sb);
            }
            else
            {
                GameObject go = DataLoader.Find(path.StartsWith("/") ? path : "/" + path, null);
                if (go == null || !go.activeInHierarchy) sb.AppendLine("(not shown) " + path);
                else Show(go, 0, sb);
            }
            return sb.ToString();
        }

        static void Show(GameObject go, int depth, StringBuilder sb)
        {
            if (!go.activeInHierarchy) return;
            sb.Append(' ', depth * 2).Append(go.name);
            Vector3 p = go.transform.position;
            sb.Append(" @(").Append(p.x.ToString("0.#", CultureInfo.InvariantCulture)).Append(',').Append(p.y.ToString("0.#", CultureInfo.InvariantCulture)).Append(')');
            foreach (Component c in go.components)
            {
                if (c is Behaviour b && !b.enabled) continue;
                switch (c)
                {
                    case Text t: sb.Append(" text=\"").Append(t.text.Replace("\n", "\\n")).Append('"'); break;
                    case InputField f: sb.Append(" input=\"").Append(f.text).Append('"'); break;
                    case Image i:
                        if (i.sprite != null) sb.Append(" sprite=").Append(i.sprite.name);
                        if (i.fillAmount < 1f) sb.Append(" fill=").Append(i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
                        if (i.color.a < 1f) sb.Append(" alpha=").Append(i.color.a.ToString("0.##", CultureInfo.InvariantCulture));
                        break;
                    case Scrollbar s: sb.Append(" value=").Append(s.value.ToString("0.##", CultureInfo.InvariantCulture)); break;
                    case AudioListener: sb.Append(" listener"); break;
                    case AudioSource a:
                        if (a.mute) sb.Append(" mute");
                        if (a.volume < 1f) sb.Append(" volume=").Append(a.volume.ToString("0.##", CultureInfo.InvariantCulture));
                        break;
                }
            }
            sb.AppendLine();
            foreach (Transform child in go.transform.children)
                Show(child.gameObject, depth + 1, sb);
        }
    }
}
