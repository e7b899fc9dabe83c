/*
 * Stand-in for Unity's UI (Text, Image, Slider, Toggle, Button), its events (UnityEvent) and the
 * EventSystem: selection with its select handlers, and the pointer events that the host sends
 * through Motor (click, pointer enter/exit, drag and drop), each passed, as Unity's input module
 * does, to the first object up the hierarchy that handles it.
 */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> acoes = new List<UnityAction>();
        public void AddListener(UnityAction call) => acoes.Add(call);
        public void RemoveListener(UnityAction call) => acoes.Remove(call);
        public void Invoke() { foreach (UnityAction a in acoes.ToArray()) a(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> acoes = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => acoes.Add(call);
        public void RemoveListener(UnityAction<T0> call) => acoes.Remove(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in acoes.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is discarded in this stub, while Unity's BaseEventData keeps
        /// a reference to it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public GameObject pointerDrag { get; set; }
    }

    public class UIBehaviour : MonoBehaviour
    {
        public bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable() => current = this;

        public void SetSelectedGameObject(GameObject selected)
        {
            // Only the new selection gets OnSelect here; unlike Unity, the previously selected
            // object receives no OnDeselect.
            if (selected == currentSelectedGameObject) return;
            currentSelectedGameObject = selected;
            if (selected == null) return;
            foreach (ISelectHandler h in selected.GetComponents<ISelectHandler>()) h.OnSelect(new BaseEventData(this));
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            // Any click counts in this stub, whereas Unity's Button ignores pointer clicks that do
            // not come from the left button.
            if (IsActive() && interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : Events.UnityEvent<bool> { }

        bool ligado = true;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get => ligado;
            set { if (ligado != value) { ligado = value; onValueChanged.Invoke(value); } }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : Events.UnityEvent<float> { }

        float atual;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float value
        {
            get => atual;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v != atual) { atual = v; onValueChanged.Invoke(v); }
            }
        }
    }
}

namespace UnityEngine
{
    public static partial class Motor
    {
        static GameObject apontado;

        static T Manipulador<T>(GameObject go) where T : class
        {
            for (Transform t = go?.transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.componentes)
                    if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled)) return h;
            return null;
        }

        static PointerEventData Ponteiro(GameObject sobre) =>
            new PointerEventData(EventSystem.current) { position = sobre == null ? Vector2.zero : (Vector2)sobre.transform.position };

        /// <summary>A click on the object, as a person's pointer would give it.</summary>
        public static bool Clicar(GameObject alvo)
        {
            IPointerClickHandler h = Manipulador<IPointerClickHandler>(alvo);
            h?.OnPointerClick(Ponteiro(alvo));
            return h != null;
        }

        /// <summary>Moves the pointer over the object: exit from the last one, enter on this one.</summary>
        public static void Apontar(GameObject alvo)
        {
            if (apontado != null) Manipulador<IPointerExitHandler>(apontado)?.OnPointerExit(Ponteiro(apontado));
            apontado = alvo;
            Manipulador<IPointerEnterHandler>(alvo)?.OnPointerEnter(Ponteiro(alvo));
        }

        /// <summary>Drags the object onto another: begin drag, drag, drop on the target, end drag.</summary>
        public static void Arrastar(GameObject origem, GameObject destino)
        {
            PointerEventData dados = Ponteiro(origem);
            IBeginDragHandler inicio = Manipulador<IBeginDragHandler>(origem);
            if (inicio == null) return;
            dados.pointerDrag = ((Component)inicio).gameObject;
            inicio.OnBeginDrag(dados);
            dados.position = destino.transform.position;
            (inicio as IDragHandler)?.OnDrag(dados);
            Manipulador<IDropHandler>(destino)?.OnDrop(dados);
            if (dados.pointerDrag != null) (inicio as IEndDragHandler)?.OnEndDrag(dados);
        }

        public static void Pressionar(string botao) => Input.Pressionar(botao);
        public static void Soltar(string botao) => Input.Soltar(botao);
        public static void Eixo(string nome, float valor) => Input.DefinirEixo(nome, valor);
        public static void Mouse(float x, float y) => Input.MoverMouse(new Vector2(x, y));
        public static void Tocar(float x, float y) => Input.Tocar(new Vector2(x, y));
    }
}
