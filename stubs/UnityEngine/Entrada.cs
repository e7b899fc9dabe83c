/*
 * Stand-in for Unity's input, time, screen, cursor, application, PlayerPrefs, Resources, Debug,
 * Gizmos and SceneManager. Input reads a state that the host sets through Motor (buttons and keys
 * by name, axes, mouse, touches): a press is "down" for one frame, a release "up" for one frame,
 * and an axis going from zero to non-zero counts as a press of the button of that name.
 * PlayerPrefs live in a file under Application.persistentDataPath, which the environment
 * variable JOGO_DADOS can point elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, Alpha1, Alpha2, Alpha3 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<string> segurados = new HashSet<string>(), apertados = new HashSet<string>(), soltos = new HashSet<string>();
        static readonly Dictionary<string, float> eixos = new Dictionary<string, float>();
        static readonly List<Touch> toques = new List<Touch>();
        static Vector2 deltaMouse;

        public static Vector3 mousePosition { get; private set; } = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        public static int touchCount => toques.Count;
        public static Touch GetTouch(int i) => toques[i];

        public static bool GetButton(string nome) => segurados.Contains(nome);
        public static bool GetButtonDown(string nome) => apertados.Contains(nome);
        public static bool GetButtonUp(string nome) => soltos.Contains(nome);
        public static bool GetKeyDown(KeyCode k) => GetButtonDown(k.ToString());
        public static bool GetMouseButton(int b) => GetButton("Mouse" + b);
        public static bool GetMouseButtonDown(int b) => GetButtonDown("Mouse" + b);

        public static float GetAxisRaw(string nome)
        {
            if (nome == "Mouse X") return deltaMouse.x * 0.1f;
            if (nome == "Mouse Y") return deltaMouse.y * 0.1f;
            return eixos.TryGetValue(nome, out float v) ? v : 0;
        }

        /// <summary>
        /// Returns the raw value unchanged, whereas Unity's GetAxis smooths keyboard and joystick
        /// axes over time by the Input Manager's gravity and sensitivity.
        /// </summary>
        public static float GetAxis(string nome) => GetAxisRaw(nome);

        internal static void Pressionar(string nome) { if (segurados.Add(nome)) apertados.Add(nome); }
        internal static void Soltar(string nome) { if (segurados.Remove(nome)) soltos.Add(nome); }

        internal static void DefinirEixo(string nome, float valor)
        {
            eixos[nome] = valor;
            if (valor != 0) Pressionar(nome);
            else Soltar(nome);
        }

        internal static void MoverMouse(Vector2 p)
        {
            deltaMouse = p - (Vector2)mousePosition;
            mousePosition = p;
        }

        internal static void Tocar(Vector2 p) => toques.Add(new Touch { position = p, phase = TouchPhase.Began });

        internal static void FimDoQuadro()
        {
            apertados.Clear();
            soltos.Clear();
            toques.Clear();
            deltaMouse = Vector2.zero;
        }

        internal static void Limpar()
        {
            FimDoQuadro();
            segurados.Clear();
            eixos.Clear();
            mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = Motor.passo;
        public static float deltaTime => Motor.emFixo ? fixedDeltaTime : Motor.passo * timeScale;
        public static float time => Motor.tempo;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here; Unity reports the real size of the window or screen.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;

        /// <summary>The texture the cursor shows now (the cursor's state; not Unity API).</summary>
        public static Texture2D textura { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => textura = texture;
    }

    public static class Application
    {
        public static event Action quitting;

        public static string persistentDataPath
        {
            get
            {
                string pasta = Environment.GetEnvironmentVariable("JOGO_DADOS") is string d && d.Length > 0 ? d
                    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Jogo");
                Directory.CreateDirectory(pasta);
                return pasta;
            }
        }

        public static bool isEditor => false;
        public static bool isMobilePlatform => false;

        public static void Quit()
        {
            Motor.Encerrado = true;
            quitting?.Invoke();
        }

        /// <summary>
        /// Only prints the address to standard output; Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) => Console.Out.WriteLine("Application.OpenURL: " + url);

        internal static void Limpar() => quitting = null;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> valores = new Dictionary<string, string>();
        internal static string caminhoCarregado;

        static string Arquivo => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Valores
        {
            get
            {
                if (caminhoCarregado != Arquivo)
                {
                    caminhoCarregado = Arquivo;
                    valores.Clear();
                    if (File.Exists(Arquivo))
                        foreach (string linha in File.ReadAllLines(Arquivo))
                        {
                            int i = linha.IndexOf('=');
                            if (i > 0) valores[linha.Substring(0, i)] = linha.Substring(i + 1);
                        }
                }
                return valores;
            }
        }

        /// <summary>
        /// Each set rewrites the whole file at once, whereas Unity keeps changes in memory until
        /// Save or a normal quit.
        /// </summary>
        static void Gravar(string chave, string valor)
        {
            Valores[chave] = valor;
            Save();
        }

        public static void Save()
        {
            File.WriteAllLines(Arquivo, Valores.Select(p => p.Key + "=" + p.Value));
        }

        public static bool HasKey(string chave) => Valores.ContainsKey(chave);
        public static int GetInt(string chave) => GetInt(chave, 0);
        public static int GetInt(string chave, int padrao) => Valores.TryGetValue(chave, out string v) && int.TryParse(v, out int i) ? i : padrao;
        public static float GetFloat(string chave) => GetFloat(chave, 0);
        public static float GetFloat(string chave, float padrao) =>
            Valores.TryGetValue(chave, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : padrao;
        public static void SetInt(string chave, int valor) => Gravar(chave, valor.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string chave, float valor) => Gravar(chave, valor.ToString("R", CultureInfo.InvariantCulture));

        public static void DeleteAll()
        {
            Valores.Clear();
            if (File.Exists(Arquivo)) File.Delete(Arquivo);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        public static T Load<T>(string caminho) where T : Object
        {
            if (typeof(T) == typeof(GameObject)) return Motor.Recurso(caminho) as T;
            if (typeof(T) == typeof(Sprite))
            {
                // Any path yields an empty sprite, cached by path, so this never returns null;
                // Unity returns null when no sprite exists at the path.
                if (!sprites.TryGetValue(caminho, out Sprite s)) sprites[caminho] = s = new Sprite { name = Path.GetFileName(caminho) };
                return s as T;
            }
            if (typeof(T) == typeof(TextAsset))
            {
                string pasta = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(caminho) ?? "");
                string arquivo = Directory.Exists(pasta)
                    ? Directory.GetFiles(pasta, Path.GetFileName(caminho) + ".*").FirstOrDefault() : null;
                return arquivo == null ? null : new TextAsset(File.ReadAllText(arquivo)) { name = Path.GetFileName(caminho) } as T;
            }
            // Types other than GameObject, Sprite and TextAsset always give null here, whatever
            // exists at the path.
            return null;
        }
    }

    public static class Debug
    {
        public static void Log(object mensagem) => Console.Error.WriteLine(mensagem);
        /// <summary>
        /// Warnings and errors go to the error stream just like Log, with no severity mark, unlike
        /// Unity's console, which tells them apart.
        /// </summary>
        public static void LogWarning(object mensagem) => Console.Error.WriteLine(mensagem);
        public static void LogError(object mensagem) => Console.Error.WriteLine(mensagem);
    }

    /// <summary>Scene-view drawing; the editor alone shows it, so the calls draw nothing here.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal Scene(string nome, int indice) { name = nome; buildIndex = indice; }

        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        /// <summary>How long an asynchronous load takes, on unscaled time.</summary>
        public const float duracaoCargaAssincrona = 1f;

        public static Scene GetActiveScene() => Motor.cenaAtiva;
        public static void LoadScene(int sceneBuildIndex) => Motor.PedirCarga(sceneBuildIndex, 0);
        public static void LoadScene(string sceneName) => Motor.PedirCarga(Motor.IndiceCena(sceneName), 0);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) =>
            Motor.PedirCarga(Motor.IndiceCena(sceneName), duracaoCargaAssincrona);
    }
}
