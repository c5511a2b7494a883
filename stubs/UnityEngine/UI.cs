// Stand-in for Unity's UI: Button, Image, RawImage, Text and Slider keep what they show (nothing is
// drawn); a Button's click invokes onClick. Also UnityEngine.Events.UnityEvent, the pointer-event
// interfaces of UnityEngine.EventSystems, SpriteAtlas (UnityEngine.U2D) and TMPro's text.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (var l in listeners.ToList()) l(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class Image : Graphic, IShows
    {
        static readonly Material defaultMaterial = new Material("Default UI Material");
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Material m_Material;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        /// <summary>Never null: with none set it gives the default material.</summary>
        public Material material { get => m_Material ?? defaultMaterial; set => m_Material = value; }
        /// <summary>
        /// An empty body in this stub, so sizes stay as they were, unlike Unity, which resizes the
        /// RectTransform to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }
        string IShows.Shows() => m_Sprite ? "sprite=" + m_Sprite.name : null;
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Text : Graphic, IShows
    {
        [SerializeField] private string m_Text = "";
        public string text { get => m_Text; set => m_Text = value; }
        string IShows.Shows() => "text=\"" + m_Text?.Replace("\n", "\\n") + "\"";
    }

    public class Slider : Behaviour, IShows
    {
        [SerializeField] private float m_Value;
        public float value { get => m_Value; set => m_Value = value; }
        string IShows.Shows() => "value=" + m_Value.ToString("0.###");
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        /// <summary>
        /// Fires onClick for any click while active and enabled, unlike Unity's Button, which also
        /// ignores all but the left button and needs interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled) onClick.Invoke();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }
        /// <summary>The stand-in selects nothing.</summary>
        public GameObject currentSelectedGameObject => null;
        void OnEnable() => current = this;
    }

    public class EventTrigger : MonoBehaviour { }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        readonly Dictionary<string, Sprite> sprites;
        /// <summary>A sprite atlas asset is a text file of sprite names, one a line.</summary>
        public SpriteAtlas(string name, IEnumerable<string> names)
        {
            this.name = name;
            sprites = names.Select(n => n.Trim()).Where(n => n.Length > 0).Distinct().ToDictionary(n => n, n => new Sprite(n));
        }
        public Sprite GetSprite(string name) => sprites.TryGetValue(name, out var s) ? s : null;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        [UnityEngine.SerializeField] private string m_text = "";
        public string text { get => m_text; set => m_text = value; }
    }
}
