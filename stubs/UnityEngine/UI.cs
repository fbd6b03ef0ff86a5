// Stand-in for Unity's UI components (Graphic, Image, Text, InputField, Scrollbar, Canvas, Button),
// Camera and audio components: they keep their state; nothing is drawn or played.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// Takes whatever FindObjectOfType returns for Camera, while Unity's Camera.main looks only
        /// for an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();

        /// <summary>
        /// Returns the screen point unchanged, where Unity projects it through the camera, so
        /// screen and world coordinates are the same in this stub.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public sealed class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public sealed class AudioListener : Behaviour
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        public float panStereo;
        public void Play()
        {
        }

        public void Stop()
        {
        }

        public void Pause()
        {
        }

        public void UnPause()
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField]
        Color m_Color = new Color(1f, 1f, 1f, 1f);
        [SerializeField]
        bool m_RaycastTarget = true;

        public Color color { get => m_Color; set => m_Color = value; }
        public bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public RectTransform rectTransform => (RectTransform)transform;

        /// <summary>
        /// Empty body, and Image does not override it, so an image never takes its sprite's pixel
        /// size as Unity's Image.SetNativeSize would.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Image : Graphic
    {
        [SerializeField]
        Sprite m_Sprite;
        [SerializeField]
        float m_FillAmount = 1f;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp(value, 0f, 1f); }
    }

    public class Text : Graphic
    {
        [SerializeField]
        string m_Text = "";

        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class InputField : MonoBehaviour
    {
        [SerializeField]
        string m_Text = "";

        public string text { get => m_Text; set => m_Text = value ?? ""; }

        public void ActivateInputField()
        {
        }
    }

    /// <summary>A vertical scrollbar, value 0 at the top: the handle follows the value and dragging sets it.</summary>
    public class Scrollbar : MonoBehaviour, EventSystems.IDragHandler
    {
        [SerializeField]
        float m_Value;
        [SerializeField]
        RectTransform m_HandleRect;

        /// <summary>
        /// Setting the value only clamps it and moves the handle, while Unity's Scrollbar also
        /// raises onValueChanged, which this stub lacks.
        /// </summary>
        public float value { get => m_Value; set { m_Value = Mathf.Clamp(value, 0f, 1f); UpdateVisuals(); } }
        public RectTransform handleRect { get => m_HandleRect; set => m_HandleRect = value; }

        float height => ((RectTransform)transform).sizeDelta.y;

        void UpdateVisuals()
        {
            if (m_HandleRect != null && !float.IsNaN(m_Value))
                m_HandleRect.localPosition = new Vector3(0f, height * (0.5f - m_Value), 0f);
        }

        public void OnDrag(EventSystems.PointerEventData eventData)
        {
            if (height > 0f)
                value = 0.5f - (eventData.position.y - transform.position.y) / height;
        }
    }

    /// <summary>The UI button: its onClick holds the persistent calls the data gives ("Type.Method(arg)").</summary>
    public class Button : MonoBehaviour
    {
        [SerializeField]
        string[] m_OnClick = new string[0];

        public string[] onClick { get => m_OnClick; set => m_OnClick = value; }

        public void Press()
        {
            foreach (string call in m_OnClick)
                PersistentCall.Invoke(this, call);
        }
    }

    /// <summary>A call written "Type.Method" or "Type.Method(arg)", made on the nearest component of that type.</summary>
    public static class PersistentCall
    {
        public static void Invoke(Component source, string call)
        {
            int paren = call.IndexOf('(');
            string target = paren < 0 ? call : call.Substring(0, paren);
            string arg = paren < 0 ? null : call.Substring(paren + 1, call.Length - paren - 2);
            int dot = target.LastIndexOf('.');
            string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
            Component c = Nearest(source, x => x.FullName == typeName) ?? Nearest(source, x => x.Name == typeName);
            if (c == null) throw new System.Exception("no " + typeName + " for " + call);
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .First(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            object[] args = arg == null ? null : new[] { Parse(arg, m.GetParameters()[0].ParameterType) };
            Engine.Guard(() => m.Invoke(c, args));
        }

        static Component Nearest(Component source, System.Func<System.Type, bool> match)
        {
            for (Transform t = source.transform; t != null; t = t.parent)
            {
                Component c = t.gameObject.components.FirstOrDefault(x => !x.destroyed && match(x.GetType()));
                if (c != null) return c;
            }
            return null;
        }

        static object Parse(string arg, System.Type type)
        {
            if (type == typeof(string)) return arg.Trim('"');
            if (type.IsEnum) return System.Enum.Parse(type, arg);
            return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
