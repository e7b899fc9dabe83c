/*
 * The start: registers the scenes and prefabs, loads Menu, then runs frames and reads commands,
 * one a line, from standard input until its end or until the game calls Application.Quit. The
 * commands are listed in README.md; "tela" prints what the screen shows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using GoogleMobileAds.Api;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Programa
{
    public static void Main()
    {
        Jogo.Iniciar();
        Console.WriteLine("Comandos: clicar NOME, valor NOME X, tecla/segurar/soltar BOTAO, eixo NOME X, mouse X Y, tocar X Y, apontar NOME, arrastar NOME DESTINO, esperar S, tela");
        Console.Write(Jogo.Tela());
        string linha;
        while (!Motor.Encerrado && (linha = Console.ReadLine()) != null) Jogo.Executar(linha, Console.Out);
    }
}

public static class Jogo
{
    public static void Iniciar()
    {
        // Clears the previous engine state, then seeds Random with the fixed value 7 so every run
        // draws the same numbers.
        Motor.Reiniciar();
        UnityEngine.Random.InitState(7);
        Cenas.Registrar();
        Motor.Iniciar("Menu");
        // One frame runs before the first Tela() in Main, so that screen reflects the Menu after
        // its first frame.
        Motor.Quadro();
    }

    public static void Executar(string linha, TextWriter saida)
    {
        List<string> a = Partes(linha);
        // Blank lines and lines starting with # are ignored.
        if (a.Count == 0 || a[0].StartsWith("#")) return;
        // resto joins every argument after the command with single spaces, so "clicar" and
        // "apontar" accept names with spaces even without quotes; commands that read a[1] need
        // quotes, as in arrastar "Slot A" Lixo.
        string resto = string.Join(" ", a.Skip(1));
        try
        {
            switch (a[0])
            {
                case "clicar":
                    // The filter accepts an object only if it or one of its parents has a
                    // Selectable, so clicking a button's label finds the button.
                    if (Achar(resto, saida, go => go.GetComponentInParent<Selectable>() != null) is GameObject alvo)
                    {
                        Motor.Apontar(alvo);
                        if (!Motor.Clicar(alvo)) saida.WriteLine("Nada acontece: " + resto);
                    }
                    Motor.Quadro();
                    break;
                case "valor":
                    if (Achar(a[1], saida)?.GetComponent<Slider>() is Slider slider) slider.value = Numero(a[2]);
                    Motor.Quadro();
                    break;
                // Press and release each get their own frame, so the game can see the key go down
                // and then up.
                case "tecla": Motor.Pressionar(a[1]); Motor.Quadro(); Motor.Soltar(a[1]); Motor.Quadro(); break;
                case "segurar": Motor.Pressionar(a[1]); Motor.Quadro(); break;
                case "soltar": Motor.Soltar(a[1]); Motor.Quadro(); break;
                case "eixo": Motor.Eixo(a[1], Numero(a[2])); Motor.Quadro(); break;
                case "mouse": Motor.Mouse(Numero(a[1]), Numero(a[2])); Motor.Quadro(); break;
                case "tocar": Motor.Tocar(Numero(a[1]), Numero(a[2])); Motor.Quadro(); break;
                case "apontar":
                    if (Achar(resto, saida) is GameObject apontado) Motor.Apontar(apontado);
                    Motor.Quadro();
                    break;
                case "arrastar":
                    if (Achar(a[1], saida) is GameObject origem && Achar(a[2], saida) is GameObject destino) Motor.Arrastar(origem, destino);
                    Motor.Quadro();
                    break;
                // No Quadro here; Motor.Esperar is given the number of seconds to wait.
                case "esperar": Motor.Esperar(Numero(a[1])); break;
                case "tela": saida.Write(Tela()); break;
                default: saida.WriteLine("Comando desconhecido: " + a[0]); break;
            }
        }
        catch (ArgumentOutOfRangeException)
        {
            saida.WriteLine("Faltam argumentos: " + linha);
        }
        catch (FormatException)
        {
            saida.WriteLine("Número inválido: " + linha);
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same way under any system locale.
    /// </summary>
    static float Numero(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static List<string> Partes(string linha)
    {
        List<string> partes = new List<string>();
        StringBuilder atual = new StringBuilder();
        bool aspas = false;
        // The trailing space added here closes the last word; quote characters toggle quoting and
        // are never kept, so "Slot A" becomes the single part Slot A.
        foreach (char c in linha.Trim() + " ")
        {
            if (c == '"') aspas = !aspas;
            else if (c == ' ' && !aspas) { if (atual.Length > 0) partes.Add(atual.ToString()); atual.Clear(); }
            else atual.Append(c);
        }
        return partes;
    }

    /// <summary>
    /// The active object called nome; "Pai/Filho" narrows by the parent's name and "#N" takes the
    /// N-th match (from 0), in the order the objects were made; filtro keeps only the objects it accepts.
    /// </summary>
    public static GameObject Achar(string nome, TextWriter saida = null, Func<GameObject, bool> filtro = null)
    {
        // A # counts only after the first character and only if an integer follows it; "Botao#2"
        // gives the third active match named Botao, while "#2" alone stays a name.
        int n = 0, i = nome.LastIndexOf('#');
        if (i > 0 && int.TryParse(nome.Substring(i + 1), out n)) nome = nome.Substring(0, i);
        string[] caminho = nome.Split('/');
        // Skip(n) runs after the filter, so n counts among accepted matches only.
        GameObject achado = Motor.Objetos.Where(go => go.activeInHierarchy && Caminho(go.transform, caminho, caminho.Length - 1) && (filtro == null || filtro(go))).Skip(n).FirstOrDefault();
        if (achado == null) saida?.WriteLine("Não está na tela: " + nome);
        return achado;
    }

    /// <summary>
    /// Segments are checked from the last up through the parents, and i &lt; 0 means all of them
    /// matched; ancestors above the first segment are not checked.
    /// </summary>
    static bool Caminho(Transform t, string[] caminho, int i) =>
        i < 0 || (t != null && t.name == caminho[i] && Caminho(t.parent, caminho, i - 1));

    public static string Tela()
    {
        StringBuilder sb = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
        // First the UI tree, walked down from each root; then one line for each active tagged or
        // collectable world object.
        foreach (GameObject go in Motor.Objetos.Where(o => o.transform.parent == null)) Listar(go, sb);
        foreach (GameObject go in Motor.Objetos.Where(o => o.activeInHierarchy))
        {
            // Tags take precedence over components, so an object tagged Inimigo that also has a
            // Loot shows as Inimigo.
            string tipo = go.CompareTag("Player") ? "Jogador" : go.CompareTag("Inimigo") ? "Inimigo" : go.CompareTag("Item") ? "Item"
                : go.GetComponent<Loot>() != null ? "Coletável" : go.GetComponent<Coco>() != null ? "Cocô" : go.GetComponent<Pipoca>() != null ? "Pipoca" : null;
            if (tipo == null) continue;
            string vida = go.GetComponent<VidaInimigo>() is VidaInimigo v ? " vida " + v.vidaAtual : "";
            sb.Append(tipo + " " + go.name + vida + " em " + go.transform.position);
            // Screen coordinates are shown only when a main camera exists and the point is in
            // front of it (z > 0).
            if (Camera.main is Camera cam && cam.WorldToScreenPoint(go.transform.position) is Vector3 p && p.z > 0)
                sb.Append(string.Format(CultureInfo.InvariantCulture, " tela ({0:F0}, {1:F0})", p.x, p.y));
            sb.AppendLine();
        }
        if (BannerView.exibido) sb.AppendLine("Anúncio: banner na tela");
        return sb.ToString();
    }

    static void Listar(GameObject go, StringBuilder sb)
    {
        if (!go.activeInHierarchy) return;
        bool clicavel = go.GetComponents<Selectable>().Any(s => s.isActiveAndEnabled);
        // A clickable object, or an image with a sprite, takes one line: [name] if clickable,
        // (name) if not. Its children's content is folded into that line by Conteudo, and the
        // return stops them being listed again.
        if (clicavel || (go.GetComponent<Image>() is Image img && img.sprite != null))
        {
            string valor = go.GetComponent<Toggle>() is Toggle t ? (t.isOn ? " = ligado" : " = desligado")
                : go.GetComponent<Slider>() is Slider s ? " = " + s.value.ToString("0.##", CultureInfo.InvariantCulture) : "";
            sb.AppendLine((clicavel ? "[" + go.name + "]" : "(" + go.name + ")") + Conteudo(go) + valor);
            return;
        }
        // Text sources are tried in order: visible UI Text first, then TextMesh, then TextMeshPro.
        string texto = TextoVisivel(go) ?? go.GetComponent<TextMesh>()?.text ?? go.GetComponent<TextMeshPro>()?.text;
        if (!string.IsNullOrEmpty(texto)) sb.AppendLine(go.name + ": " + texto.Replace("\n", " | "));
        // Only objects that are neither clickable nor image-with-sprite recurse here, so their
        // children get lines of their own.
        for (int i = 0; i < go.transform.childCount; i++) Listar(go.transform.GetChild(i).gameObject, sb);
    }

    /// <summary>The text of the object's UI Text, folded to one line, when the Text shows at all.</summary>
    static string TextoVisivel(GameObject go) =>
        go.GetComponent<Text>() is Text t && t.enabled && t.color.a >= 0.1f ? t.text.Replace("\n", " | ") : null;

    /// <summary>
    /// Builds the inline part of a clickable or image line: the sprite name in angle brackets, then
    /// visible text, then the same for each active child, depth first.
    /// </summary>
    static string Conteudo(GameObject go)
    {
        StringBuilder sb = new StringBuilder();
        if (go.GetComponent<Image>() is Image img && img.sprite != null) sb.Append(" <" + img.sprite.name + ">");
        string texto = TextoVisivel(go);
        if (!string.IsNullOrEmpty(texto)) sb.Append(" " + texto);
        for (int i = 0; i < go.transform.childCount; i++)
            if (go.transform.GetChild(i).gameObject.activeInHierarchy) sb.Append(Conteudo(go.transform.GetChild(i).gameObject));
        return sb.ToString();
    }
}
