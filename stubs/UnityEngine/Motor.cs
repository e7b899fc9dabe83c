/*
 * Stand-in for the Unity engine's player loop. Not part of Unity's API: this is the part of the
 * stand-in that the host (exemplo/) drives. It keeps the scene's objects, calls the scripts'
 * messages by reflection in Unity's order (Awake and OnEnable when an object becomes active, Start
 * before the first Update, FixedUpdate and physics, Update, Invoke, coroutines, agents and
 * animators, delayed Destroy, scene loads), runs frames of 0.02 s on scaled time, builds scenes
 * with the builders the host registers, and reports each exception a script throws, as Unity's
 * console would, without stopping the game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal interface IAtualizavel { void Atualizar(float dt); }

    public static partial class Motor
    {
        public const float passo = 0.02f;

        internal static readonly List<GameObject> objetos = new List<GameObject>();
        static readonly List<MonoBehaviour> comportamentos = new List<MonoBehaviour>();
        static readonly List<Coroutine> corrotinas = new List<Coroutine>();
        static readonly List<Agendamento> agendados = new List<Agendamento>();
        static readonly List<(Object obj, float quando)> destruicoes = new List<(Object, float)>();
        static readonly List<(string nome, Action construtor)> cenas = new List<(string, Action)>();
        static readonly Dictionary<string, GameObject> recursos = new Dictionary<string, GameObject>();
        static readonly List<Action> proximoQuadro = new List<Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> metodos = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Every exception a script threw, in order, as Unity's console lists them.</summary>
        public static readonly List<string> excecoes = new List<string>();

        static int suspenso;
        static bool modoPrefab;
        internal static float tempo, tempoReal;
        internal static int quadro;
        internal static bool emFixo;
        static float acumuladoFixo;
        static int cargaPendente = -1;
        static float cargaEm;
        static AsyncOperation operacaoPendente;
        internal static Scene cenaAtiva;

        class Agendamento { public MonoBehaviour dono; public string metodo; public float quando, intervalo; }

        /// <summary>The live objects of the loaded scene and of DontDestroyOnLoad, in creation order.</summary>
        public static IEnumerable<GameObject> Objetos => objetos.Where(o => !o.destruido).ToArray();

        /// <summary>Set once Application.Quit has been called.</summary>
        public static bool Encerrado { get; internal set; }

        public static void RegistrarCena(string nome, Action construtor) => cenas.Add((nome, construtor));

        public static void RegistrarRecurso(string caminho, GameObject prefab) => recursos[caminho] = prefab;

        internal static GameObject Recurso(string caminho) => recursos.TryGetValue(caminho, out GameObject go) ? go : null;

        /// <summary>Objects made inside criar are prefab assets: never in the scene, never awake.</summary>
        public static T Prefab<T>(Func<T> criar)
        {
            bool antes = modoPrefab;
            modoPrefab = true;
            try { return criar(); } finally { modoPrefab = antes; }
        }

        /// <summary>Drops every object, scene, prefab and input state: a fresh engine.</summary>
        public static void Reiniciar()
        {
            foreach (GameObject go in objetos.ToArray()) if (go.transform.parent == null) DestruirAgora(go);
            objetos.Clear(); comportamentos.Clear(); corrotinas.Clear(); agendados.Clear();
            destruicoes.Clear(); cenas.Clear(); recursos.Clear(); proximoQuadro.Clear(); excecoes.Clear();
            tempo = tempoReal = acumuladoFixo = 0; quadro = 0; cargaPendente = -1; operacaoPendente = null;
            Time.timeScale = 1; Time.fixedDeltaTime = passo; Encerrado = false; cenaAtiva = default;
            Input.Limpar();
            Fisica.Limpar();
            PlayerPrefs.caminhoCarregado = null;
            Application.Limpar();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Limpar();
            GoogleMobileAds.Api.RewardBasedVideoAd.Limpar();
        }

        public static void Iniciar(string cena) => CarregarAgora(IndiceCena(cena));

        public static void Esperar(float segundos)
        {
            int n = (int)Math.Round(segundos / passo);
            for (int i = 0; i < n && !Encerrado; i++) Quadro();
        }

        public static void Quadro()
        {
            quadro++;
            float dt = passo * Time.timeScale;
            tempo += dt;
            tempoReal += passo;
            foreach (Action a in proximoQuadro.ToArray()) { proximoQuadro.Remove(a); a(); }
            RodarStarts();
            if (Time.timeScale > 0)
            {
                acumuladoFixo += dt;
                while (acumuladoFixo >= Time.fixedDeltaTime - 1e-5f)
                {
                    acumuladoFixo -= Time.fixedDeltaTime;
                    emFixo = true;
                    Rodar("FixedUpdate");
                    Fisica.Passo(Time.fixedDeltaTime);
                    emFixo = false;
                    RodarStarts();
                }
            }
            Rodar("Update");
            RodarAgendados();
            RodarCorrotinas();
            foreach (GameObject go in objetos.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.componentes.ToArray())
                        if (c is IAtualizavel a && (!(c is Behaviour b) || b.enabled) && !c.destruido) a.Atualizar(dt);
            foreach (var d in destruicoes.ToArray())
                if (d.quando <= tempo + 1e-4f) { destruicoes.Remove(d); DestruirAgora(d.obj); }
            Input.FimDoQuadro();
            if (cargaPendente >= 0 && tempoReal + 1e-4f >= cargaEm)
            {
                int i = cargaPendente;
                cargaPendente = -1;
                CarregarAgora(i);
                if (operacaoPendente != null) { operacaoPendente.isDone = true; operacaoPendente = null; }
            }
        }

        internal static void AoProximoQuadro(Action a) => proximoQuadro.Add(a);

        // ---------------- scenes

        internal static int IndiceCena(string nome)
        {
            int i = cenas.FindIndex(c => c.nome == nome);
            if (i < 0) throw new ArgumentException("Scene '" + nome + "' couldn't be loaded because it has not been added to the build settings");
            return i;
        }

        internal static AsyncOperation PedirCarga(int indice, float atraso)
        {
            if (indice < 0 || indice >= cenas.Count) throw new ArgumentException("Scene with build index " + indice + " couldn't be loaded");
            cargaPendente = indice;
            cargaEm = tempoReal + atraso;
            operacaoPendente = new AsyncOperation();
            return operacaoPendente;
        }

        static void CarregarAgora(int indice)
        {
            foreach (GameObject go in objetos.ToArray())
                if (!go.destruido && go.transform.parent == null && !go.manter) DestruirAgora(go);
            cenaAtiva = new Scene(cenas[indice].nome, indice);
            suspenso++;
            try { cenas[indice].construtor(); } finally { suspenso--; }
            foreach (GameObject go in objetos.ToArray()) if (go.transform.parent == null) Ativar(go);
        }

        // ---------------- lifecycle

        internal static void Registrar(GameObject go)
        {
            if (modoPrefab) go.prefab = true;
            else objetos.Add(go);
        }

        internal static void ComponenteAdicionado(Component c)
        {
            if (c.gameObject.prefab || !(c is MonoBehaviour mb)) return;
            comportamentos.Add(mb);
            if (suspenso == 0 && c.gameObject.activeInHierarchy) Despertar(mb);
        }

        internal static void MudouAtivo(GameObject go, bool antes)
        {
            if (go.prefab || suspenso > 0) return;
            bool depois = go.activeInHierarchy;
            if (!antes && depois) Ativar(go);
            else if (antes && !depois) Desativar(go);
        }

        internal static void MudouHabilitado(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || b.gameObject.prefab || suspenso > 0 || !mb.acordado || !b.gameObject.activeInHierarchy) return;
            if (mb.enabled && !mb.habilitadoAtual) { mb.habilitadoAtual = true; Chamar(mb, "OnEnable"); }
            else if (!mb.enabled && mb.habilitadoAtual) { mb.habilitadoAtual = false; Chamar(mb, "OnDisable"); }
        }

        static void Ativar(GameObject go)
        {
            if (!go.activeInHierarchy || go.prefab) return;
            foreach (Component c in go.componentes.ToArray())
            {
                if (c is MonoBehaviour mb) Despertar(mb);
                if (!go.activeInHierarchy) return;
            }
            foreach (Transform f in go.transform.filhos.ToArray()) Ativar(f.gameObject);
        }

        static void Despertar(MonoBehaviour mb)
        {
            if (mb.destruido) return;
            if (!mb.acordado) { mb.acordado = true; Chamar(mb, "Awake"); }
            if (mb.enabled && !mb.habilitadoAtual && !mb.destruido && mb.gameObject.activeInHierarchy)
            {
                mb.habilitadoAtual = true;
                Chamar(mb, "OnEnable");
            }
        }

        static void Desativar(GameObject go)
        {
            foreach (Component c in go.componentes.ToArray())
                if (c is MonoBehaviour mb && mb.habilitadoAtual) { mb.habilitadoAtual = false; Chamar(mb, "OnDisable"); }
            foreach (Coroutine c in corrotinas) if (c.dono.gameObject == go) c.parada = true;
            foreach (Transform f in go.transform.filhos.ToArray()) if (f.gameObject.activeSelf) Desativar(f.gameObject);
        }

        static void RodarStarts()
        {
            for (int volta = 0; volta < 20; volta++)
            {
                bool algum = false;
                foreach (MonoBehaviour mb in comportamentos.ToArray())
                    if (!mb.iniciado && mb.acordado && !mb.destruido && mb.enabled && mb.gameObject.activeInHierarchy && !Destruindo(mb))
                    {
                        mb.iniciado = true;
                        algum = true;
                        Chamar(mb, "Start");
                    }
                if (!algum) return;
            }
        }

        // An object whose Destroy is due gets no Start, as in Unity when it is destroyed before its first frame.
        static bool Destruindo(MonoBehaviour mb) =>
            destruicoes.Any(d => d.quando <= tempo + 1e-4f && (ReferenceEquals(d.obj, mb) || ReferenceEquals(d.obj, mb.gameObject)));

        static void Rodar(string mensagem)
        {
            foreach (MonoBehaviour mb in comportamentos.ToArray())
                if (mb.iniciado && !mb.destruido && mb.enabled && mb.gameObject.activeInHierarchy) Chamar(mb, mensagem);
        }

        // ---------------- messages

        static MethodInfo Metodo(Type tipo, string nome, int parametros)
        {
            if (metodos.TryGetValue((tipo, nome, parametros), out MethodInfo m)) return m;
            for (Type t = tipo; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == nome && x.GetParameters().Length == parametros);
            return metodos[(tipo, nome, parametros)] = m;
        }

        internal static bool Chamar(MonoBehaviour mb, string nome, params object[] args)
        {
            MethodInfo m = Metodo(mb.GetType(), nome, args.Length);
            if (m == null && args.Length == 1) { m = Metodo(mb.GetType(), nome, 0); args = Array.Empty<object>(); }
            if (m == null) return false;
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Erro(e.InnerException); }
            catch (ArgumentException e) { Erro(e); }
            return true;
        }

        internal static void Erro(Exception e)
        {
            string texto = e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
            excecoes.Add(texto);
            Console.Error.WriteLine(texto);
        }

        /// <summary>Sends a message to every MonoBehaviour on the object, enabled or not.</summary>
        internal static void Mensagem(GameObject go, string nome, object valor, bool comValor)
        {
            bool recebido = false;
            foreach (Component c in go.componentes.ToArray())
                if (c is MonoBehaviour mb && !go.destruido)
                    recebido |= comValor ? Chamar(mb, nome, valor) : Chamar(mb, nome);
            // Names starting with On never log a missing receiver here; Unity's SendMessage, which
            // requires a receiver by default, logs the error for any name.
            if (!recebido && !nome.StartsWith("On")) Debug.LogError("SendMessage " + nome + " has no receiver!");
        }

        // ---------------- Invoke and coroutines

        internal static void Agendar(MonoBehaviour mb, string metodo, float t, float intervalo) =>
            agendados.Add(new Agendamento { dono = mb, metodo = metodo, quando = tempo + t, intervalo = intervalo });

        internal static void Cancelar(MonoBehaviour mb, string metodo) =>
            agendados.RemoveAll(a => a.dono == mb && (metodo == null || a.metodo == metodo));

        static void RodarAgendados()
        {
            foreach (Agendamento a in agendados.ToArray())
            {
                if (a.dono.destruido) { agendados.Remove(a); continue; }
                if (a.quando > tempo + 1e-4f || !agendados.Contains(a)) continue;
                if (a.intervalo > 0) a.quando += a.intervalo;
                else agendados.Remove(a);
                Chamar(a.dono, a.metodo);
            }
        }

        internal static Coroutine IniciarCorrotina(MonoBehaviour mb, IEnumerator rotina)
        {
            Coroutine c = new Coroutine { dono = mb, rotina = rotina };
            corrotinas.Add(c);
            Avancar(c);
            return c;
        }

        static void Avancar(Coroutine c)
        {
            bool continua;
            try { continua = c.rotina.MoveNext(); }
            catch (Exception e) { Erro(e); continua = false; }
            if (!continua) { c.parada = true; return; }
            // Only WaitForSeconds waits for time; any other yielded value, including a nested
            // coroutine, WaitForEndOfFrame or a custom yield instruction, resumes after one frame,
            // while Unity waits until that instruction is done.
            c.acordarEm = c.rotina.Current is WaitForSeconds w ? tempo + w.segundos : -1;
            c.quadro = quadro;
        }

        static void RodarCorrotinas()
        {
            foreach (Coroutine c in corrotinas.ToArray())
            {
                if (c.parada || c.dono.destruido) { corrotinas.Remove(c); continue; }
                if (c.quadro == quadro || (c.acordarEm >= 0 && c.acordarEm > tempo + 1e-4f)) continue;
                // With timeScale at 0, a coroutine that yielded null or anything other than
                // WaitForSeconds is held; Unity resumes such coroutines every frame whatever the
                // time scale.
                if (c.acordarEm < 0 && Time.timeScale == 0) continue;
                Avancar(c);
            }
        }

        // ---------------- Instantiate, Destroy, DontDestroyOnLoad

        internal static T Instanciar<T>(T original, Vector3? pos, Quaternion? rot, Transform pai) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                Object clone = original.Clonar();
                clone.name = original.name + "(Clone)";
                return (T)clone;
            }
            GameObject origem = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
            Dictionary<Object, Object> mapa = new Dictionary<Object, Object>();
            GameObject copia;
            suspenso++;
            try
            {
                copia = CopiarObjeto(origem, mapa);
                foreach (var par in mapa.ToArray())
                    if (par.Key is Component c && !(c is Transform)) CopiarCampos(c, (Component)par.Value, mapa);
                copia.name = origem.name + "(Clone)";
                if (pai != null) copia.transform.SetParent(pai, pos.HasValue);
                if (pos.HasValue) { copia.transform.position = pos.Value; copia.transform.rotation = rot.Value; }
            }
            finally { suspenso--; }
            if (suspenso == 0) Ativar(copia);
            return original is Component ? (T)mapa[original] : (T)(Object)copia;
        }

        static GameObject CopiarObjeto(GameObject o, Dictionary<Object, Object> mapa)
        {
            RectTransform r = o.transform as RectTransform;
            GameObject c = r != null ? new GameObject(o.name, typeof(RectTransform)) : new GameObject(o.name);
            if (r != null) ((RectTransform)c.transform).rect = r.rect;
            mapa[o] = c;
            mapa[o.transform] = c.transform;
            c.tag = o.tag;
            c.layer = o.layer;
            c.SetActive(o.activeSelf);
            c.transform.localPosition = o.transform.localPosition;
            c.transform.localRotation = o.transform.localRotation;
            c.transform.localScale = o.transform.localScale;
            foreach (Component comp in o.componentes)
            {
                if (comp is Transform) continue;
                Component n = (Component)Activator.CreateInstance(comp.GetType(), true);
                n.gameObject = c;
                c.componentes.Add(n);
                mapa[comp] = n;
                ComponenteAdicionado(n);
            }
            foreach (Transform f in o.transform.filhos) CopiarObjeto(f.gameObject, mapa).transform.SetParent(c.transform, false);
            return c;
        }

        /// <summary>
        /// Copies what Unity would serialize: every field of the stand-in's own components, and the
        /// public fields of the game's scripts. References into the copied hierarchy point at the copies.
        /// </summary>
        static void CopiarCampos(Component origem, Component destino, Dictionary<Object, Object> mapa)
        {
            for (Type t = origem.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool doStub = t.Assembly == typeof(Motor).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only public, non-readonly fields of the game's scripts are copied; Unity
                    // also copies private fields marked SerializeField.
                    if (!doStub && (!f.IsPublic || f.IsInitOnly)) continue;
                    if (Converter(f.GetValue(origem), mapa, doStub, out object valor)) f.SetValue(destino, valor);
                }
            }
        }

        static bool Converter(object v, Dictionary<Object, Object> mapa, bool doStub, out object novo)
        {
            novo = v;
            switch (v)
            {
                case null: return true;
                case Object u: novo = mapa.TryGetValue(u, out Object m) ? m : u; return true;
                case string _: return true;
                case Delegate _: return false;
                // A UnityEvent is replaced by a new empty one, so listeners on the original do not
                // carry over; Unity copies its persistent listeners to the clone.
                case Events.UnityEventBase e: novo = Activator.CreateInstance(e.GetType()); return true;
                case Array a:
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                        if (Converter(a.GetValue(i), mapa, doStub, out object x)) arr.SetValue(x, i);
                        else return false;
                    novo = arr;
                    return true;
                case IDictionary d when doStub:
                    IDictionary nd = (IDictionary)Activator.CreateInstance(v.GetType());
                    foreach (DictionaryEntry en in d) nd[en.Key] = en.Value;
                    novo = nd;
                    return true;
                case IList l:
                    IList nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object item in l)
                        if (Converter(item, mapa, doStub, out object x)) nl.Add(x);
                        else return false;
                    novo = nl;
                    return true;
            }
            // For the game's scripts, a field holding an object of a plain reference type, such as
            // a Serializable class, keeps the clone's own initial value, while Unity gives the
            // clone a deep copy of it.
            return v.GetType().IsValueType || doStub;
        }

        internal static void Destruir(Object obj, float t)
        {
            if (obj != null) destruicoes.Add((obj, tempo + t));
        }

        internal static void DestruirAgora(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && !go.prefab) Desativar(go);
                ChamarOnDestroy(go);
                go.transform.parent?.filhos.Remove(go.transform);
                MarcarDestruido(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.habilitadoAtual) { mb.habilitadoAtual = false; Chamar(mb, "OnDisable"); }
                    if (mb.acordado) Chamar(mb, "OnDestroy");
                    comportamentos.Remove(mb);
                }
                c.gameObject.componentes.Remove(c);
                c.destruido = true;
            }
            else obj.destruido = true;
        }

        static void ChamarOnDestroy(GameObject go)
        {
            foreach (Component c in go.componentes.ToArray())
                if (c is MonoBehaviour mb && mb.acordado && !mb.destruido) Chamar(mb, "OnDestroy");
            foreach (Transform f in go.transform.filhos.ToArray()) ChamarOnDestroy(f.gameObject);
        }

        static void MarcarDestruido(GameObject go)
        {
            go.destruido = true;
            objetos.Remove(go);
            foreach (Component c in go.componentes)
            {
                c.destruido = true;
                if (c is MonoBehaviour mb) comportamentos.Remove(mb);
            }
            foreach (Transform f in go.transform.filhos.ToArray()) MarcarDestruido(f.gameObject);
        }

        internal static void Manter(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
            if (go != null) go.manter = true;
        }
    }
}
