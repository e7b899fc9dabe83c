/*
 * Stand-in for Unity's object model: Object (a destroyed object compares equal to null),
 * GameObject with its components, tag, layer and active state, Component, the Transform
 * hierarchy, Behaviour, MonoBehaviour (Invoke, coroutines), ScriptableObject and the inspector
 * attributes. The lifecycle itself is run by Motor.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HideFlags { None = 0, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        internal bool destruido;
        private string _name;

        public virtual string name { get => _name; set => _name = value; }
        public HideFlags hideFlags { get; set; }

        static bool Nulo(Object o) => ReferenceEquals(o, null) || o.destruido;

        public static implicit operator bool(Object o) => !Nulo(o);
        public static bool operator ==(Object a, Object b) => Nulo(a) || Nulo(b) ? Nulo(a) && Nulo(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && Nulo(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// This stub returns only the name, while Unity's Object.ToString adds the type in
        /// parentheses after the name, so text built from objects differs from the engine's.
        /// </summary>
        public override string ToString() => name;

        internal virtual Object Clonar() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => Motor.Instanciar(original, null, null, null);
        public static T Instantiate<T>(T original, Transform pai) where T : Object => Motor.Instanciar(original, null, null, pai);
        public static T Instantiate<T>(T original, Vector3 posicao, Quaternion rotacao) where T : Object => Motor.Instanciar(original, posicao, rotacao, null);
        public static T Instantiate<T>(T original, Vector3 posicao, Quaternion rotacao, Transform pai) where T : Object => Motor.Instanciar(original, posicao, rotacao, pai);

        public static void Destroy(Object obj) => Motor.Destruir(obj, 0);
        public static void Destroy(Object obj, float t) => Motor.Destruir(obj, t);
        public static void DestroyImmediate(Object obj) => Motor.DestruirAgora(obj);
        public static void DontDestroyOnLoad(Object obj) => Motor.Manter(obj);
    }

    public class ScriptableObject : Object { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> componentes = new List<Component>();
        internal bool prefab;
        internal bool manter;
        private bool _ativo = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            componentes.Add(transform);
            Motor.Registrar(this);
            foreach (Type t in components)
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public GameObject gameObject => this;

        public bool activeSelf => _ativo;
        public bool activeInHierarchy => !destruido && _ativo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool valor)
        {
            if (valor == _ativo) return;
            bool antes = activeInHierarchy;
            _ativo = valor;
            Motor.MudouAtivo(this, antes);
        }

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type tipo)
        {
            foreach (RequireComponent r in tipo.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { r.m_Type0, r.m_Type1 })
                    if (req != null && !req.IsAbstract && GetComponent(req) == null) AddComponent(req);
            Component c = (Component)Activator.CreateInstance(tipo, true);
            c.gameObject = this;
            componentes.Add(c);
            Motor.ComponenteAdicionado(c);
            return c;
        }

        public Component GetComponent(Type tipo)
        {
            foreach (Component c in componentes) if (tipo.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in componentes) if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            List<T> lista = new List<T>();
            foreach (Component c in componentes) if (c is T t) lista.Add(t);
            return lista.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T proprio = GetComponent<T>();
            if (proprio != null) return proprio;
            foreach (Transform filho in transform.filhos)
            {
                T t = filho.gameObject.GetComponentInChildren<T>();
                if (t != null) return t;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> lista = new List<T>();
            Coletar(lista);
            return lista.ToArray();
        }

        void Coletar<T>(List<T> lista)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in componentes) if (c is T t) lista.Add(t);
            foreach (Transform filho in transform.filhos) filho.gameObject.Coletar(lista);
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects up the chain are searched too in this stub, whereas Unity's
            // GetComponentInParent without includeInactive skips components on inactive
            // GameObjects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public void SendMessage(string metodo) => Motor.Mensagem(this, metodo, null, false);
        public void SendMessage(string metodo, object valor) => Motor.Mensagem(this, metodo, valor, true);

        /// <summary>
        /// A tag that is not defined matches nothing and gives null in this stub, unlike Unity,
        /// which throws a UnityException for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Motor.objetos) if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> lista = new List<GameObject>();
            foreach (GameObject go in Motor.objetos) if (go.tag == tag && go.activeInHierarchy) lista.Add(go);
            return lista.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> filhos = new List<Transform>();
        private Transform _pai;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => _pai; set => SetParent(value); }
        public int childCount => filhos.Count;
        public Transform GetChild(int i) => filhos[i];

        public Vector3 position
        {
            // Scale is ignored: the world position is the parent's position plus the parent's
            // rotation times localPosition, while Unity also applies the parents' scale, so
            // children of a scaled parent land elsewhere than in the engine.
            get => _pai == null ? localPosition : _pai.position + _pai.rotation * localPosition;
            set => localPosition = _pai == null ? value : Quaternion.Inverse(_pai.rotation) * (value - _pai.position);
        }

        public Quaternion rotation
        {
            get => _pai == null ? localRotation : _pai.rotation * localRotation;
            set => localRotation = _pai == null ? value : Quaternion.Inverse(_pai.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        /// <summary>
        /// localScale is not applied here, unlike Unity's TransformPoint, which scales the local
        /// point before rotating and offsetting it; with scale (2,2,2) and local (1,0,0) Unity
        /// moves twice as far.
        /// </summary>
        public Vector3 TransformPoint(Vector3 local) => position + rotation * local;

        public void Rotate(Vector3 euler) => localRotation = localRotation * Quaternion.Euler(euler);
        public void LookAt(Transform alvo) => LookAt(alvo.position);
        public void LookAt(Vector3 ponto) => rotation = Quaternion.LookRotation(ponto - position);

        public void SetParent(Transform pai) => SetParent(pai, true);

        public void SetParent(Transform pai, bool worldPositionStays)
        {
            bool antes = gameObject.activeInHierarchy;
            Vector3 pos = position;
            Quaternion rot = rotation;
            _pai?.filhos.Remove(this);
            _pai = pai;
            pai?.filhos.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            Motor.MudouAtivo(gameObject, antes);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// In this stub rect is a settable stored value with a fixed starting size; in Unity rect
        /// is read-only and computed from anchors, pivot and sizeDelta.
        /// </summary>
        public Rect rect { get; set; } = new Rect(0, 0, 160, 30);
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set { if (_enabled != value) { _enabled = value; Motor.MudouHabilitado(this); } }
        }

        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool acordado, iniciado, habilitadoAtual;

        public Coroutine StartCoroutine(IEnumerator rotina) => Motor.IniciarCorrotina(this, rotina);
        public void StopCoroutine(Coroutine corrotina) { if (corrotina != null) corrotina.parada = true; }
        public void Invoke(string metodo, float tempo) => Motor.Agendar(this, metodo, tempo, -1);
        public void InvokeRepeating(string metodo, float tempo, float intervalo) => Motor.Agendar(this, metodo, tempo, intervalo);
        public void CancelInvoke() => Motor.Cancelar(this, null);
        public void CancelInvoke(string metodo) => Motor.Cancelar(this, metodo);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float segundos;
        public WaitForSeconds(float seconds) { segundos = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour dono;
        internal IEnumerator rotina;
        internal float acordarEm;
        internal int quadro;
        internal bool parada;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class PropertyAttribute : Attribute { }
    /// <summary>
    /// These constructors drop the header and tooltip texts, whereas Unity keeps them in the public
    /// fields header and tooltip.
    /// </summary>
    public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    public sealed class TextAreaAttribute : PropertyAttribute { }
    public sealed class HideInInspector : Attribute { }
}
