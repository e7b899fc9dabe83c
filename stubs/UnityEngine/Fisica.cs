/*
 * Stand-in for Unity's physics, camera and navigation, plain: colliders are spheres, capsules
 * (upright along the object's up axis) and axis-aligned boxes; Physics.Raycast and OverlapSphere
 * filter by layer mask and hit triggers, as Unity's default does; each fixed step integrates
 * rigidbodies (gravity, AddForce, MovePosition, MoveRotation) and sends OnTriggerEnter/Stay/Exit
 * and OnCollisionEnter from overlaps where at least one side has a rigidbody and the layer
 * collision matrix (IgnoreLayerCollision) keeps their layers together. There is no collision
 * response. NavMeshAgent walks straight at its speed and stops at stoppingDistance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly List<string> nomes = new List<string> { "Default" };

        public int value;

        /// <summary>
        /// An unknown name is added as a new layer and gets the next index, whereas Unity returns
        /// -1 for a name with no layer; only Default is predefined here, so the indices differ from
        /// Unity's built-in layers.
        /// </summary>
        public static int NameToLayer(string nome)
        {
            int i = nomes.IndexOf(nome);
            if (i < 0) { nomes.Add(nome); i = nomes.Count - 1; }
            return i;
        }

        public static int GetMask(params string[] camadas)
        {
            int mascara = 0;
            foreach (string c in camadas) mascara |= 1 << NameToLayer(c);
            return mascara;
        }

        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
    }

    /// <summary>
    /// Carries only the other collider; Unity's Collision also gives contacts, relativeVelocity and
    /// impulse.
    /// </summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Vector3 center { get; set; }

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        internal Vector3 Centro => transform.TransformPoint(center);

        // The collider as a capsule (segment a-b with a radius); boxes answer with their bounds.
        internal virtual void Segmento(out Vector3 a, out Vector3 b, out float r) { a = b = Centro; r = 0; }
        internal virtual bool Caixa(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal override void Segmento(out Vector3 a, out Vector3 b, out float r) { a = b = Centro; r = radius; }
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        internal override void Segmento(out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 eixo = transform.up * Math.Max(0, height / 2 - radius);
            a = Centro - eixo;
            b = Centro + eixo;
            r = radius;
        }
    }

    public class BoxCollider : Collider
    {
        /// <summary>
        /// The box ignores the transform's rotation and scale, and sphere and capsule radii ignore
        /// scale too, while Unity rotates and scales colliders with their transform.
        /// </summary>
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool Caixa(out Vector3 min, out Vector3 max)
        {
            min = Centro - size / 2;
            max = Centro + size / 2;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1;

        internal Vector3 forca;
        internal Vector3? novaPosicao;
        internal Quaternion? novaRotacao;

        /// <summary>
        /// There is only the default force mode: the force is divided by mass and applied over the
        /// next step, with no ForceMode overload as Unity has.
        /// </summary>
        public void AddForce(Vector3 f) => forca += f / mass;

        public void MovePosition(Vector3 p) => novaPosicao = p;
        public void MoveRotation(Quaternion q) => novaRotacao = q;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static IEnumerable<Collider> Ativos(int mascara) =>
            Motor.objetos.Where(o => o.activeInHierarchy && (mascara & (1 << o.layer)) != 0)
                .SelectMany(o => o.componentes.OfType<Collider>()).Where(c => c.enabled).ToArray();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float melhor = maxDistance;
            bool achou = false;
            foreach (Collider c in Ativos(layerMask))
            {
                if (!Fisica.Intersecao(ray, c, out float t, out Vector3 normal) || t > melhor) continue;
                melhor = t;
                achou = true;
                hitInfo = new RaycastHit { point = ray.GetPoint(t), normal = normal, collider = c };
            }
            return achou;
        }

        internal static readonly HashSet<(int, int)> camadasIgnoradas = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { camadasIgnoradas.Add((layer1, layer2)); camadasIgnoradas.Add((layer2, layer1)); }
            else { camadasIgnoradas.Remove((layer1, layer2)); camadasIgnoradas.Remove((layer2, layer1)); }
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Ativos(layerMask).Where(c => Fisica.Distancia(c, position, position, radius) <= 0).ToArray();
    }

    internal static class Fisica
    {
        static Dictionary<(Collider, Collider), bool> contatos = new Dictionary<(Collider, Collider), bool>();

        internal static void Limpar() => contatos.Clear();

        internal static void Passo(float dt)
        {
            foreach (GameObject go in Motor.objetos.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Rigidbody rb in go.componentes.OfType<Rigidbody>())
                {
                    if (!rb.isKinematic)
                    {
                        if (rb.useGravity) rb.velocity += Physics.gravity * dt;
                        rb.velocity += rb.forca * dt;
                        rb.transform.position += rb.velocity * dt;
                    }
                    rb.forca = Vector3.zero;
                    if (rb.novaPosicao.HasValue) rb.transform.position = rb.novaPosicao.Value;
                    if (rb.novaRotacao.HasValue) rb.transform.rotation = rb.novaRotacao.Value;
                    rb.novaPosicao = null;
                    rb.novaRotacao = null;
                }
            }

            Collider[] todos = Physics.Ativos(~0).ToArray();
            var atuais = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < todos.Length; i++)
                for (int j = i + 1; j < todos.Length; j++)
                {
                    Collider a = todos[i], b = todos[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (a.gameObject == b.gameObject || (ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    if (Physics.camadasIgnoradas.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    bool gatilho = a.isTrigger || b.isTrigger;
                    // Solid contacts need a non-kinematic rigidbody on one side, as in Unity, but
                    // only OnCollisionEnter is ever sent here, never OnCollisionStay or
                    // OnCollisionExit.
                    if (!gatilho && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
                    if (Sobrepoe(a, b)) atuais[(a, b)] = gatilho;
                }

            foreach (var par in atuais)
            {
                bool novo = !contatos.TryGetValue(par.Key, out bool eraGatilho) || eraGatilho != par.Value;
                if (par.Value) Enviar(par.Key, novo ? "OnTriggerEnter" : "OnTriggerStay");
                else if (novo) Enviar(par.Key, "OnCollisionEnter");
            }
            foreach (var par in contatos)
                if (!atuais.ContainsKey(par.Key) && par.Value && !par.Key.Item1.destruido && !par.Key.Item2.destruido)
                    Enviar(par.Key, "OnTriggerExit");
            contatos = atuais;
        }

        static void Enviar((Collider a, Collider b) par, string mensagem)
        {
            bool colisao = mensagem == "OnCollisionEnter";
            if (!par.a.destruido && !par.b.destruido)
                Motor.Mensagem(par.a.gameObject, mensagem, colisao ? new Collision { collider = par.b } : (object)par.b, true);
            if (!par.a.destruido && !par.b.destruido)
                Motor.Mensagem(par.b.gameObject, mensagem, colisao ? new Collision { collider = par.a } : (object)par.a, true);
        }

        static bool Sobrepoe(Collider a, Collider b)
        {
            if (a.Caixa(out Vector3 amin, out Vector3 amax))
            {
                if (b.Caixa(out Vector3 bmin, out Vector3 bmax))
                    return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
                b.Segmento(out Vector3 p, out Vector3 q, out float r);
                return Distancia(a, p, q, r) <= 0;
            }
            a.Segmento(out Vector3 p1, out Vector3 q1, out float r1);
            return Distancia(b, p1, q1, r1) <= 0;
        }

        /// <summary>Gap between a collider and a capsule p-q of radius r (negative when they overlap).</summary>
        internal static float Distancia(Collider c, Vector3 p, Vector3 q, float r)
        {
            if (c.Caixa(out Vector3 min, out Vector3 max))
            {
                float menor = float.MaxValue;
                for (int i = 0; i <= 8; i++)
                {
                    Vector3 s = Vector3.Lerp(p, q, i / 8f);
                    Vector3 n = new Vector3(Mathf.Clamp(s.x, min.x, max.x), Mathf.Clamp(s.y, min.y, max.y), Mathf.Clamp(s.z, min.z, max.z));
                    menor = Math.Min(menor, (s - n).magnitude);
                }
                return menor - r;
            }
            c.Segmento(out Vector3 a, out Vector3 b, out float rc);
            return DistanciaSegmentos(p, q, a, b) - r - rc;
        }

        static float DistanciaSegmentos(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2)
        {
            Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r);
            float s, t;
            if (a < 1e-8f && e < 1e-8f) return r.magnitude;
            if (a < 1e-8f) { s = 0; t = Mathf.Clamp01(f / e); }
            else
            {
                float c = Vector3.Dot(d1, r);
                if (e < 1e-8f) { t = 0; s = Mathf.Clamp01(-c / a); }
                else
                {
                    float b = Vector3.Dot(d1, d2), den = a * e - b * b;
                    s = den > 1e-8f ? Mathf.Clamp01((b * f - c * e) / den) : 0;
                    t = (b * s + f) / e;
                    if (t < 0) { t = 0; s = Mathf.Clamp01(-c / a); }
                    else if (t > 1) { t = 1; s = Mathf.Clamp01((b - c) / a); }
                }
            }
            return ((p1 + d1 * s) - (p2 + d2 * t)).magnitude;
        }

        /// <summary>Ray against a collider; a ray that starts inside the collider does not hit it.</summary>
        internal static bool Intersecao(Ray ray, Collider c, out float t, out Vector3 normal)
        {
            Vector3 o = ray.origin, d = ray.direction;
            t = -1;
            normal = Vector3.zero;
            if (c.Caixa(out Vector3 min, out Vector3 max))
            {
                float tmin = float.MinValue, tmax = float.MaxValue;
                int eixo = 0;
                float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, mn = { min.x, min.y, min.z }, mx = { max.x, max.y, max.z };
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(dd[i]) < 1e-8f) { if (oo[i] < mn[i] || oo[i] > mx[i]) return false; continue; }
                    float t1 = (mn[i] - oo[i]) / dd[i], t2 = (mx[i] - oo[i]) / dd[i];
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > tmin) { tmin = t1; eixo = i; }
                    tmax = Math.Min(tmax, t2);
                }
                if (tmin > tmax || tmin < 0) return false;
                t = tmin;
                float[] n = new float[3];
                n[eixo] = -Math.Sign(dd[eixo]);
                normal = new Vector3(n[0], n[1], n[2]);
                return true;
            }
            c.Segmento(out Vector3 a, out Vector3 b, out float r);
            Vector3 ba = b - a, oa = o - a;
            float baba = Vector3.Dot(ba, ba);
            if (baba < 1e-8f)
            {
                float bb = Vector3.Dot(oa, d), cc = Vector3.Dot(oa, oa) - r * r, h = bb * bb - cc;
                if (cc < 0 || h < 0) return false;
                t = -bb - (float)Math.Sqrt(h);
            }
            else
            {
                float bard = Vector3.Dot(ba, d), baoa = Vector3.Dot(ba, oa), rdoa = Vector3.Dot(d, oa), oaoa = Vector3.Dot(oa, oa);
                float k2 = baba - bard * bard, k1 = baba * rdoa - baoa * bard, k0 = baba * oaoa - baoa * baoa - r * r * baba;
                float h = k1 * k1 - k2 * k0;
                if (h < 0) return false;
                if (DistanciaSegmentos(o, o, a, b) < r) return false;
                float y = 0;
                if (k2 > 1e-8f)
                {
                    t = (-k1 - (float)Math.Sqrt(h)) / k2;
                    y = baoa + t * bard;
                }
                if (k2 <= 1e-8f || y <= 0 || y >= baba)
                {
                    Vector3 oc = y <= 0 ? oa : o - b;
                    float bb = Vector3.Dot(d, oc), cc = Vector3.Dot(oc, oc) - r * r;
                    h = bb * bb - cc;
                    if (h < 0) return false;
                    t = -bb - (float)Math.Sqrt(h);
                }
            }
            if (t < 0) return false;
            Vector3 ponto = ray.GetPoint(t), eixoPonto = a + ba * (baba < 1e-8f ? 0 : Mathf.Clamp01(Vector3.Dot(ponto - a, ba) / baba));
            normal = (ponto - eixoPonto).normalized;
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Motor.objetos)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        float Tangente => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        public Ray ScreenPointToRay(Vector3 ponto)
        {
            float aspecto = (float)Screen.width / Screen.height;
            float x = (ponto.x / Screen.width * 2 - 1) * Tangente * aspecto, y = (ponto.y / Screen.height * 2 - 1) * Tangente;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 ponto)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (ponto - transform.position);
            float aspecto = (float)Screen.width / Screen.height;
            return new Vector3((l.x / l.z / (Tangente * aspecto) + 1) / 2 * Screen.width, (l.y / l.z / Tangente + 1) / 2 * Screen.height, l.z);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour, IAtualizavel
    {
        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public Vector3 velocity { get; private set; }
        public Vector3 destination { get; set; }
        bool temDestino;

        /// <summary>
        /// Always returns true and plans no path, whereas Unity returns false when no path can be
        /// requested and steers along the navigation mesh.
        /// </summary>
        public bool SetDestination(Vector3 alvo)
        {
            destination = alvo;
            temDestino = true;
            return true;
        }

        void IAtualizavel.Atualizar(float dt)
        {
            velocity = Vector3.zero;
            if (!temDestino || dt <= 0) return;
            Vector3 falta = destination - transform.position;
            // Height is dropped, so the agent moves only in the horizontal plane and keeps its y;
            // Unity's agent follows the mesh surface up and down.
            falta.y = 0;
            float distancia = falta.magnitude;
            if (distancia <= stoppingDistance + 1e-3f) return;
            Vector3 direcao = falta / distancia;
            transform.position += direcao * Math.Min(speed * dt, distancia - stoppingDistance);
            // Turns to face the direction at once, whereas Unity's agent turns at its
            // angularSpeed.
            transform.rotation = Quaternion.LookRotation(direcao);
            velocity = direcao * speed;
        }
    }
}
