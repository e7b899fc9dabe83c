/*
 * Stand-in for Unity's animation, audio, render and analytics types, as plain records. The
 * Animator keeps its parameters and plays the clips the host gives it through its
 * RuntimeAnimatorController: a trigger whose name is a clip starts that clip at once; a bool that
 * turns true starts its clip when no clip is playing; each clip's AnimationEvents are sent with
 * SendMessage at their times, as Unity's AnimationClip events are, at the animator's speed.
 * AudioSource, Light, renderers, materials, meshes and particles only keep their state.
 * Analytics events go to the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public float floatParameter;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        readonly List<AnimationEvent> eventos = new List<AnimationEvent>();
        public AnimationEvent[] events => eventos.ToArray();
        public void AddEvent(AnimationEvent evento) => eventos.Add(evento);
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string estado;
        /// <summary>
        /// Matches only the name of the playing clip; Unity matches the state name, also in its
        /// layer-qualified form.
        /// </summary>
        public bool IsName(string name) => estado == name;
    }

    public class Animator : Behaviour, IAtualizavel
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed { get; set; } = 1f;

        Dictionary<string, object> parametros = new Dictionary<string, object>();
        List<string> gatilhos = new List<string>();
        List<string> boolsUsados = new List<string>();
        AnimationClip clipe;
        float tempoClipe;

        public void SetBool(string nome, bool valor) => parametros[nome] = valor;
        public bool GetBool(string nome) => parametros.TryGetValue(nome, out object v) && v is bool b && b;
        public void SetFloat(string nome, float valor) => parametros[nome] = valor;
        public float GetFloat(string nome) => parametros.TryGetValue(nome, out object v) && v is float f ? f : 0;
        public void SetTrigger(string nome) { if (!gatilhos.Contains(nome)) gatilhos.Add(nome); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { estado = clipe?.name ?? "" };

        AnimationClip Clipe(string nome) => runtimeAnimatorController?.animationClips.FirstOrDefault(c => c.name == nome);

        void IAtualizavel.Atualizar(float dt)
        {
            if (clipe != null)
            {
                float antes = tempoClipe;
                tempoClipe += dt * speed;
                bool fim = tempoClipe >= clipe.length;
                foreach (AnimationEvent e in clipe.events)
                    if (e.time >= antes && (e.time < tempoClipe || fim) && !destruido)
                        gameObject.SendMessage(e.functionName, e.floatParameter);
                if (fim) clipe = null;
            }
            foreach (string g in gatilhos.ToArray())
            {
                AnimationClip c = Clipe(g);
                if (c != null) { Tocar(c); break; }
            }
            // Unused triggers are dropped after one frame; Unity keeps a trigger set until a
            // transition consumes it or ResetTrigger is called.
            gatilhos.Clear();
            foreach (var p in parametros)
            {
                if (!(p.Value is bool b)) continue;
                if (!b) boolsUsados.Remove(p.Key);
                else if (clipe == null && !boolsUsados.Contains(p.Key) && Clipe(p.Key) is AnimationClip c)
                {
                    boolsUsados.Add(p.Key);
                    Tocar(c);
                }
            }
        }

        void Tocar(AnimationClip c)
        {
            clipe = c;
            tempoClipe = 0;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that does not loop; Unity clears it
        /// when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip c) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class Light : Behaviour { }

    public class Material : Object
    {
        public Material(Shader shader) { name = shader?.name; }
        public Material(Material source) { name = source?.name; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader, even for a name that matches none; Unity returns null for a
        /// shader it can't find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
        public Material material
        {
            // Returns the shared material itself, so changes reach every renderer sharing it;
            // Unity's material getter hands out a per-renderer copy on first use.
            get => sharedMaterial ??= new Material((Shader)null);
            set => sharedMaterial = value;
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] posicoes = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => posicoes[index] = position;
        public Vector3 GetPosition(int index) => posicoes[index];
    }

    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    public class Mesh : Object
    {
        public int vertexCount { get; set; }
        public void CombineMeshes(CombineInstance[] combine) => vertexCount = combine.Sum(c => c.mesh == null ? 0 : c.mesh.vertexCount);
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh { get => sharedMesh ??= new Mesh(); set => sharedMesh = value; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object { }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public int width { get; }
        public int height { get; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts { get; set; } = true;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        /// <summary>The snapshot this mixer last moved to (the mixer's state; not Unity API).</summary>
        public AudioMixerSnapshot snapshotAtual { get; internal set; }
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; set; }
        /// <summary>
        /// Switches at once and ignores timeToReach; Unity blends toward the snapshot over that
        /// many seconds.
        /// </summary>
        public void TransitionTo(float timeToReach) { if (audioMixer != null) audioMixer.snapshotAtual = this; }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}
