/*
 * The host's part: the scenes a Unity project would hold, built in code from the game's classes
 * with the field values a scene would hold, and registered in build order: Menu (0), Cenario01
 * (1) and Cenario02 (2), the two maps sharing one builder. Buttons, toggles and sliders are wired
 * to the handlers as a scene's listeners would be.
 */
using System;
using EZCameraShake;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Holds no state of its own: each builder creates fresh GameObjects at the scene root unless a
/// parent is passed, and the Prefabs instance passed in as p is the only data the builders and the
/// scenes share.
/// </summary>
public static class Cenas
{
    public static void Registrar()
    {
        // The Prefabs object comes from Motor.Prefab through a factory lambda; the local p is then
        // captured by all three scene lambdas below, so every later build of Menu, Cenario01 or
        // Cenario02 reads this same instance.
        Prefabs p = Motor.Prefab(() => new Prefabs());
        // The project's layer collision matrix: shots pass through the pigeons' bite range.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Projetil"), LayerMask.NameToLayer("AlcanceInimigo"));
        // Each rune entry is registered under "Runas/" followed by its dictionary key, and this
        // happens before any scene is registered.
        foreach (var runa in p.runas) Motor.RegistrarRecurso("Runas/" + runa.Key, runa.Value);
        // Only a builder lambda is stored here, so Menu or Partida runs when that lambda is
        // invoked, not during Registrar.
        Motor.RegistrarCena("Menu", () => Menu(p));
        Motor.RegistrarCena("Cenario01", () => Partida(p));
        // Cenario02 reuses Partida unchanged, so both map scenes get identical objects, prices and
        // positions; a difference between the maps would need its own builder or a parameter here.
        Motor.RegistrarCena("Cenario02", () => Partida(p));
    }

    // ---------------- helpers

    public static GameObject Obj(string nome, Transform pai = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(nome);
        // Parenting with false keeps the local position set next relative to the parent; with a
        // null parent the object sits at the scene root and its local position equals its world
        // position.
        go.transform.SetParent(pai, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static GameObject Ui(string nome, Transform pai, bool ativo = true)
    {
        // The RectTransform is requested in the constructor so the object is a UI element from the
        // start; unlike Obj, its position is left at the default.
        GameObject go = new GameObject(nome, typeof(RectTransform));
        go.transform.SetParent(pai, false);
        // Activation is applied after parenting, so panels built with ativo false stay hidden
        // until something activates them, such as a Trocar listener.
        go.SetActive(ativo);
        return go;
    }

    public static T Add<T>(GameObject go, Action<T> config = null) where T : Component
    {
        T c = go.AddComponent<T>();
        // The callback runs right after the component is added and before it is returned, so every
        // field it sets is in place before the caller goes on wiring.
        config?.Invoke(c);
        return c;
    }

    public static Text Texto(string nome, Transform pai, string texto = "", string chave = null)
    {
        GameObject go = Ui(nome, pai);
        // With no chave the text stays the literal given; with a chave an IdiomaText gets that
        // key, and callers pass an empty literal in that case.
        Text t = Add<Text>(go, x => x.text = texto);
        if (chave != null) Add<IdiomaText>(go, i => i.KEY = chave);
        return t;
    }

    public static Button Botao(string nome, Transform pai, string chave, params UnityAction[] acoes)
    {
        GameObject go = Ui(nome, pai);
        // The Image is added before the Button so the button has a graphic on its own object.
        Add<Image>(go);
        Button b = Add<Button>(go);
        // Listeners are added in the order given, so Botao(..., Trocar(a, b), () =>
        // principal.PosicionarCamera(1)) swaps the panels before moving the camera.
        foreach (UnityAction a in acoes) b.onClick.AddListener(a);
        // A null chave creates no label child at all, which is how the arrow, reset, layout and
        // back buttons are built.
        if (chave != null) Texto("Rotulo", go.transform, "", chave);
        return b;
    }

    static Button Voltar(string nome, Transform pai, params UnityAction[] acoes)
    {
        // A null key is passed, so back buttons carry no localized label; NavegacaoVoltar is the
        // one component added on top of Botao.
        Button b = Botao(nome, pai, null, acoes);
        Add<NavegacaoVoltar>(b.gameObject);
        return b;
    }

    /// <summary>
    /// Returns a listener instead of acting now; the first object is hidden before the second is
    /// shown, so passing the same object twice leaves it active.
    /// </summary>
    static UnityAction Trocar(GameObject desligar, GameObject ligar) => () => { desligar.SetActive(false); ligar.SetActive(true); };

    public static AnimationClip Clipe(string nome, float duracao, params (float tempo, string funcao, float valor)[] eventos)
    {
        AnimationClip c = new AnimationClip { name = nome, length = duracao };
        // Each tuple becomes one AnimationEvent carrying only a float argument; for example
        // (0.15f, "UsarArmaAtual", 0) fires UsarArmaAtual with 0 at time 0.15 in a clip of length
        // 0.4.
        foreach (var e in eventos) c.AddEvent(new AnimationEvent { time = e.tempo, functionName = e.funcao, floatParameter = e.valor });
        return c;
    }

    /// <summary>
    /// The controller lists exactly the clips passed, so when one array is given to several objects
    /// they all share the same clip instances.
    /// </summary>
    public static Animator Animar(GameObject go, params AnimationClip[] clipes) =>
        Add<Animator>(go, a => a.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = clipes });

    static GameObject Regiao(string nome, params Vector3[] pontos)
    {
        GameObject regiao = Obj(nome);
        // The marker is created first, so it is child 0 and SpawnN is child N + 1; with three
        // points the children are Marcador, Spawn0, Spawn1 and Spawn2.
        Obj("Marcador", regiao.transform);
        for (int i = 0; i < pontos.Length; i++) Obj("Spawn" + i, regiao.transform, pontos[i].x, pontos[i].y, pontos[i].z);
        // GizmosSpawn is added only after every child already exists.
        Add<GizmosSpawn>(regiao);
        return regiao;
    }

    // ---------------- what both scenes hold

    static Opcoes Gerentes(bool menu, out EventSystem eventSystem, out ControleManager controle)
    {
        // Both scenes create these six managers in the same order; only the menu flag adds the
        // cursor and the AdManager, so a match builds its ToggleCursor later, in Partida.
        Add<SaveManager>(Obj("SaveManager"));
        Add<MoedaManager>(Obj("MoedaManager"));
        Opcoes opcoes = Add<Opcoes>(Obj("Opcoes"));
        Add<Idioma>(Obj("Idioma"));
        controle = Add<ControleManager>(Obj("ControleManager"));
        eventSystem = Add<EventSystem>(Obj("EventSystem"));
        if (menu)
        {
            Add<ToggleCursor>(Obj("Cursor"), c => { c.cursorMenu = new Texture2D(32, 32); c.cursorInicial = ToggleCursor.Cursores.Menu; });
            Add<AdManager>(Obj("AdManager"));
        }
        // Opcoes is returned so the caller can hand it to PainelOpcoes, while the EventSystem and
        // the ControleManager leave through the out parameters.
        return opcoes;
    }

    static void PainelOpcoes(Opcoes o, Transform painel)
    {
        // Each call makes two new mixers and writes four snapshots onto the given Opcoes, music on
        // and off sharing one mixer and effects on and off the other; a second call on the same
        // Opcoes replaces them.
        AudioMixer musica = new AudioMixer { name = "Musica" }, efeitos = new AudioMixer { name = "Efeitos" };
        o.musicaOnSnapshot = new AudioMixerSnapshot { name = "MusicaLigada", audioMixer = musica };
        o.musicaOffSnapshot = new AudioMixerSnapshot { name = "MusicaDesligada", audioMixer = musica };
        o.efeitosOnSnapshot = new AudioMixerSnapshot { name = "EfeitosLigados", audioMixer = efeitos };
        o.efeitosOffSnapshot = new AudioMixerSnapshot { name = "EfeitosDesligados", audioMixer = efeitos };
        Texto("RotuloVolume", painel, "", "MENU_OPCOES_VOLUME");
        // The listener ignores the slider's value and calls UpdateVolume with no argument on every
        // change; the three toggles below work the same way with their own update methods.
        o.volumeSlider = Add<Slider>(Ui("Volume", painel), s => s.onValueChanged.AddListener(v => o.UpdateVolume()));
        o.toggleMusica = Alternador("Musica", painel, "MENU_OPCOES_MUSICA", v => o.UpdateMusica());
        o.toggleEfeitos = Alternador("Efeitos", painel, "MENU_OPCOES_EFEITOS", v => o.UpdateEfeitos());
        o.toggleScreenShake = Alternador("ScreenShake", painel, "MENU_OPCOES_SCREEN_SHAKE", v => o.UpdateScreenShake());
        Texto("RotuloIdioma", painel, "", "MENU_OPCOES_IDIOMA");
        // Language indexes are fixed here: English passes 0 and Portugues passes 1, and both then
        // call UpdateOpcoes(true).
        Button ingles = Botao("English", painel, null, () => { o.UpdateIdioma(0); o.UpdateOpcoes(true); });
        Button portugues = Botao("Portugues", painel, null, () => { o.UpdateIdioma(1); o.UpdateOpcoes(true); });
        // The array order matches those indexes, so botoesIdiomas[0] is the English button and
        // botoesIdiomas[1] the Portuguese one.
        o.botoesIdiomas = new[] { ingles, portugues };
    }

    static Toggle Alternador(string nome, Transform pai, string chave, UnityAction<bool> acao)
    {
        GameObject go = Ui(nome, pai);
        // The label is created as a child before the Toggle is added to the parent object, and the
        // listener receives the toggle's new bool.
        Texto("Rotulo", go.transform, "", chave);
        return Add<Toggle>(go, t => t.onValueChanged.AddListener(acao));
    }

    static Camera Camera(Vector3 posicao, Quaternion rotacao)
    {
        GameObject go = Obj("Main Camera");
        // The MainCamera tag goes on this object, and the AudioListener is added beside the camera
        // so sound is heard from the camera's position.
        go.tag = "MainCamera";
        go.transform.position = posicao;
        go.transform.rotation = rotacao;
        Add<AudioListener>(go);
        // The method shares its name with the Camera type: inside Add<Camera> the name means the
        // type, while calls like Camera(posicao, rotacao) reach this method.
        return Add<Camera>(go);
    }

    // ---------------- Menu

    static void Menu(Prefabs p)
    {
        // The menu discards the ControleManager and keeps the EventSystem for MenuPrincipal, the
        // store and the inventory.
        Opcoes opcoes = Gerentes(true, out EventSystem eventSystem, out _);
        Camera camera = Camera(new Vector3(0, 2, -10), Quaternion.identity);

        GameObject runaManager = Obj("RunaManager");
        // One tagged object carries the rune database, inventory, selection, store and tooltip, so
        // all five components share a GameObject.
        runaManager.tag = "RunaManager";
        Add<RunaDatabase>(runaManager);
        InventarioRunas inventario = Add<InventarioRunas>(runaManager);
        SelecaoRunas selecao = Add<SelecaoRunas>(runaManager);
        LojaRunas loja = Add<LojaRunas>(runaManager);
        Tooltip tooltip = Add<Tooltip>(runaManager);

        GameObject menu = Obj("MenuPrincipal");
        MenuPrincipal principal = Add<MenuPrincipal>(menu);
        QuitGame quit = Add<QuitGame>(menu);
        Link link = Add<Link>(menu);
        DeletePlayerPrefs reset = Add<DeletePlayerPrefs>(menu);
        GameObject navegacao = Obj("Navegacao");
        // Each name's index is the view number used below: Principal 0, Mapas 1, Loja 2,
        // Inventario 3, Opcoes 4, Creditos 5, Mensageiro 6, Guerreira 7, Carregando 8; reordering
        // the array breaks every PosicionarCamera argument and both indexes set after the loop.
        string[] vistas = { "Principal", "Mapas", "Loja", "Inventario", "Opcoes", "Creditos", "Mensageiro", "Guerreira", "Carregando" };
        principal.transformNavegacoes = new Transform[vistas.Length];
        // Views are spaced 20 apart on x at the camera's starting height and depth, so view 1
        // (Mapas) sits at (20, 2, -10) and view 6 (Mensageiro) at (120, 2, -10).
        for (int i = 0; i < vistas.Length; i++) principal.transformNavegacoes[i] = Obj("Vista" + vistas[i], navegacao.transform, i * 20, 2, -10).transform;
        principal.cameraPrincipal = camera.transform;
        // 6 and 8 point at VistaMensageiro and VistaCarregando in the array above.
        principal.indexPrimeiroPersonagem = 6;
        principal.indexCarregandoMapa = 8;
        principal.eventSystem = eventSystem;

        // The canvas has no parent, and of the panels below only PainelPrincipal starts active;
        // the others start hidden.
        Transform canvas = Ui("Canvas", null).transform;
        Add<SaldoJogador>(Ui("Saldo", canvas));
        GameObject painelPrincipal = Ui("PainelPrincipal", canvas);
        GameObject painelMapas = Ui("PainelMapas", canvas, false);
        GameObject painelLoja = Ui("PainelLoja", canvas, false);
        GameObject painelOpcoes = Ui("PainelOpcoes", canvas, false);
        GameObject painelCreditos = Ui("PainelCreditos", canvas, false);
        GameObject painelPersonagem = Ui("PainelPersonagem", canvas, false);
        GameObject painelInventario = Ui("Inventario", canvas, false);

        // Main view
        Transform pp = painelPrincipal.transform;
        // Each main-view button swaps panels first and then moves the camera to the matching view:
        // Jogar to 1 with the maps panel, Loja to 2, Opcoes to 4 and Creditos to 5.
        principal.botaoJogar = Botao("Jogar", pp, "MENU_PRINCIPAL_BOTAO_JOGAR", Trocar(painelPrincipal, painelMapas), () => principal.PosicionarCamera(1)).gameObject;
        Botao("Loja", pp, "MENU_PRINCIPAL_BOTAO_LOJA", Trocar(painelPrincipal, painelLoja), () => principal.PosicionarCamera(2));
        Botao("Opcoes", pp, "MENU_PRINCIPAL_BOTAO_OPCOES", Trocar(painelPrincipal, painelOpcoes), () => principal.PosicionarCamera(4));
        Botao("Creditos", pp, "MENU_PRINCIPAL_BOTAO_CREDITOS", Trocar(painelPrincipal, painelCreditos), () => principal.PosicionarCamera(5));
        Botao("Sair", pp, "MENU_PRINCIPAL_BOTAO_SAIR", quit.FecharJogo);
        Botao("Facebook", pp, "MENU_PRINCIPAL_FACEBOOK", link.OpenFacebook);
        Botao("Resetar", pp, null, reset.DeletarPlayerPrefs);
        Texto("Versao", pp, "", "MENU_PRINCIPAL_ALPHA");

        // Maps
        Transform pm = painelMapas.transform;
        SelecaoMapa selecaoMapa = Add<SelecaoMapa>(painelMapas);
        Texto("Titulo", pm, "", "MENU_MAPA_TITULO");
        selecaoMapa.nomeTexto = Texto("NomeMapa", pm);
        selecaoMapa.descricaoTexto = Texto("DescricaoMapa", pm);
        selecaoMapa.fundoImagem = Add<Image>(Ui("FundoMapa", pm));
        // Both selectors get an empty array rather than null for infoImagens.
        selecaoMapa.infoImagens = new Image[0];
        selecaoMapa.menuPrincipal = principal;
        Botao("MapaAnterior", pm, null, selecaoMapa.SelecionarAnterior);
        Botao("MapaProximo", pm, null, selecaoMapa.SelecionarProximo);
        // Confirmar runs before the switch to the character panel, and NavegacaoConfirmar is then
        // added to the same button object.
        selecaoMapa.botaoConfirmar = Botao("ConfirmarMapa", pm, "MENU_MAPA_BOTAO_SELECIONAR", selecaoMapa.Confirmar, Trocar(painelMapas, painelPersonagem)).gameObject;
        Add<NavegacaoConfirmar>(selecaoMapa.botaoConfirmar);
        selecaoMapa.botaoDesbloquear = Botao("DesbloquearMapa", pm, "MENU_MAPA_BOTAO_DESBLOQUEAR", selecaoMapa.Desbloquear).gameObject;
        // Going back from the maps returns to the main panel and to view 0.
        Voltar("VoltarMapas", pm, Trocar(painelMapas, painelPrincipal), () => principal.PosicionarCamera(0));

        // Characters, with the rune selection
        Transform pc = painelPersonagem.transform;
        SelecaoPersonagem selecaoPersonagem = Add<SelecaoPersonagem>(painelPersonagem);
        Texto("Titulo", pc, "", "MENU_PERSONAGEM_TITULO");
        selecaoPersonagem.nomeTexto = Texto("NomePersonagem", pc);
        selecaoPersonagem.descricaoTexto = Texto("DescricaoPersonagem", pc);
        selecaoPersonagem.fundoImagem = Add<Image>(Ui("FundoPersonagem", pc));
        selecaoPersonagem.infoImagens = new Image[0];
        selecaoPersonagem.menuPrincipal = principal;
        Botao("PersonagemAnterior", pc, null, selecaoPersonagem.SelecionarAnterior);
        Botao("PersonagemProximo", pc, null, selecaoPersonagem.SelecionarProximo);
        // Starting a match saves the selected runes first and only then calls CarregarMapa, so the
        // save happens before the scene changes.
        selecaoPersonagem.botaoConfirmar = Botao("JogarPersonagem", pc, "MENU_PERSONAGEM_BOTAO_SELECIONAR",
            () => selecao.SalvarRunasSelecionadas(true), principal.CarregarMapa).gameObject;
        selecaoPersonagem.botaoDesbloquear = Botao("DesbloquearPersonagem", pc, "MENU_PERSONAGEM_BOTAO_DESBLOQUEAR", selecaoPersonagem.Desbloquear).gameObject;
        // Back from the characters leads to the maps panel and view 1, not to the main menu.
        Voltar("VoltarPersonagem", pc, Trocar(painelPersonagem, painelMapas), () => principal.PosicionarCamera(1));
        GameObject runasPanel = Ui("SelecaoRunasPanel", pc);
        selecaoPersonagem.selecaoRunasPanel = runasPanel;
        // The inventory panel is shown before SelecionarPrimeiroSlot runs; the store's inventory
        // button uses the same pair.
        Botao("Runas", runasPanel.transform, "MENU_PERSONAGEM_BOTAO_RUNAS", () => painelInventario.SetActive(true), inventario.SelecionarPrimeiroSlot);
        selecao.selecaoPainel = Ui("SelecaoPainel", runasPanel.transform);
        selecao.slotPanel = Ui("SlotsSelecao", selecao.selecaoPainel.transform);
        selecao.selecaoRuna = p.selecaoRuna;
        // Three selection slots are made with indexes 0 to 2, each having slotSelecao set to true.
        for (int i = 0; i < 3; i++)
        {
            int indice = i;
            GameObject slot = Ui("SlotSelecao" + i, selecao.slotPanel.transform);
            Add<Image>(slot);
            Add<Button>(slot);
            Add<RunaSlot>(slot, s => { s.index = indice; s.slotSelecao = true; });
        }

        // Rune store and inventory
        Transform pl = painelLoja.transform;
        Texto("Titulo", pl, "", "MENU_LOJA_TITULO");
        loja.slotPanel = Ui("SlotsLoja", pl);
        loja.lojaSlot = p.lojaSlot;
        loja.eventSystem = eventSystem;
        Botao("AbrirInventario", pl, "MENU_INVENTARIO_BOTAO", () => painelInventario.SetActive(true), inventario.SelecionarPrimeiroSlot);
        Texto("Rodape", pl, "", "MENU_LOJA_RODAPE");
        Voltar("VoltarLoja", pl, Trocar(painelLoja, painelPrincipal), () => principal.PosicionarCamera(0));
        // The inventory is its own panel under the canvas, not under the store, so both the store
        // and the character panel can open it.
        inventario.inventarioPanel = painelInventario;
        inventario.slotPanel = Ui("SlotsInventario", painelInventario.transform);
        inventario.inventarioSlot = p.inventarioSlot;
        inventario.inventarioRuna = p.inventarioRuna;
        inventario.eventSystem = eventSystem;
        // This reuses the character panel's play button, so it must come after that button is
        // assigned above.
        inventario.botaoJogar = selecaoPersonagem.botaoConfirmar;
        // Closing hides the panel first and then calls TratarFechamento.
        Botao("FecharInventario", painelInventario.transform, null, () => painelInventario.SetActive(false), inventario.TratarFechamento);
        // The tooltip sits directly under the canvas with one text child, and it also gets the
        // character selector.
        tooltip.tooltip = Ui("Tooltip", canvas);
        Texto("TooltipTexto", tooltip.tooltip.transform);
        tooltip.selecaoPersonagem = selecaoPersonagem;

        // Options and credits
        Transform po = painelOpcoes.transform;
        Add<MenuOpcoes>(painelOpcoes);
        PainelOpcoes(opcoes, po);
        // Going back from options calls UpdateOpcoes(true) before the panel swap and the camera
        // move to view 0.
        Voltar("VoltarOpcoes", po, () => opcoes.UpdateOpcoes(true), Trocar(painelOpcoes, painelPrincipal), () => principal.PosicionarCamera(0));
        // Each of the ten keys becomes one text named "Creditos" plus the key and bound to
        // "MENU_CREDITOS_" plus the same key.
        foreach (string chave in new[] { "ELENCO", "POMBA_MENU", "POMBA_NIJA_1", "POMBA_NINJA_2", "POMBA_OBS", "MUSICAS", "MENU", "MAPAS", "RESULTADO", "SONS" })
            Texto("Creditos" + chave, painelCreditos.transform, "", "MENU_CREDITOS_" + chave);
        Voltar("VoltarCreditos", painelCreditos.transform, Trocar(painelCreditos, painelPrincipal), () => principal.PosicionarCamera(0));

        // Loading display, with the pigeons' loading talk
        principal.carregandoDisplay = Ui("Carregando", canvas, false);
        // The loading display starts hidden, and its talk components are created disabled, unlike
        // the menu pigeon's.
        Texto("TextoCarregando", principal.carregandoDisplay.transform, "", "MENU_PERSONAGEM_CARREGANDO");
        principal.dialogosCarregando = Dialogos(Obj("FalaCarregando", principal.carregandoDisplay.transform), false,
            new[] { "Waking up the pigeons...", "Almost there..." }, new[] { "Acordando as pombas...", "Quase lá..." });

        // The 3D world behind the menu: maps, characters and the talking pigeon
        GameObject mapas = Obj("Mapas", null, 20, 0, 0);
        // The maps root at x 20 lines up with view 1; Cenario01 is free and unlocked, Cenario02
        // costs 100 and starts locked, and each map object takes its scene name as its key.
        selecaoMapa.mapasParent = mapas.transform;
        Desbloqueavel<Mapa>(p, "Cenario01", mapas.transform, 0, new[] { "Square", "Praça" }, new[] { "The pigeons' plaza", "A praça das pombas" }, true,
            go => Add<MeshRenderer>(go, r => r.material = p.material));
        Desbloqueavel<Mapa>(p, "Cenario02", mapas.transform, 100, new[] { "Park", "Parque" }, new[] { "A park full of pigeons", "Um parque cheio de pombas" }, false,
            go => Add<MeshRenderer>(go, r => r.material = p.material));
        // The maps root is hidden once both maps are built, while the characters' root below stays
        // active.
        mapas.SetActive(false);
        GameObject personagens = Obj("Personagens", null, 120, 0, 0);
        // The characters root at x 120 lines up with view 6, the first character view.
        selecaoPersonagem.personagensParent = personagens.transform;
        // Each tuple holds the object name, idPersonagem, price and English and Portuguese texts;
        // only id 0 starts unlocked, so Mensageiro is free and Guerreira costs 150.
        foreach (var (nome, id, preco, nomes, descricoes) in new[] {
            ("Mensageiro", 0, 0, new[] { "Messenger", "Mensageiro" }, new[] { "Shoots and throws bombs", "Atira e joga bombas" }),
            ("Guerreira", 1, 150, new[] { "Warrior", "Guerreira" }, new[] { "Fights with swords", "Luta com espadas" }) })
        {
            // Desbloqueavel runs the visual callback before adding Personagem, so the
            // SkinnedMeshRenderer already exists when meshRenderer is read below.
            Personagem personagem = Desbloqueavel<Personagem>(p, nome, personagens.transform, preco, nomes, descricoes, id == 0, go =>
            {
                Add<SkinnedMeshRenderer>(go, r => r.material = p.material);
                Add<RotacaoView>(go);
            });
            personagem.idPersonagem = id;
            personagem.meshRenderer = personagem.GetComponent<SkinnedMeshRenderer>();
        }
        // The music's AudioSource is added to the same object from inside the Permanencia
        // callback.
        Add<Permanencia>(Obj("MusicaMenu"), m => Add<AudioSource>(m.gameObject));
        GameObject pomba = Obj("Pomba", null, 2, 0, 0);
        // The menu pigeon's two talk components start enabled, and its balloon is a child 2 units
        // above it.
        Dialogos(pomba, true, new[] { "Coo!", "Nice to see you!" }, new[] { "Pru!", "Que bom te ver!" });
        GameObject balao = Obj("Balao", pomba.transform, 0, 2, 0);
        Add<TextMesh>(balao, t => t.text = "Pru pru!");
        // DialogoPomba gets the balloon as its canvas, with an initial delay of 2 and a repeat
        // delay of 3.
        Add<DialogoPomba>(pomba, d => { d.canvas = balao; d.delayInicial = 2; d.delayRepeticao = 3; });
    }

    static Dialogo[] Dialogos(GameObject go, bool ativos, string[] ingles, string[] portugues)
    {
        // One TextMeshPro is shared by both Dialogo components on the object.
        TextMeshPro texto = Add<TextMeshPro>(go);
        Dialogo[] dialogos = new Dialogo[2];
        string[][] falas = { ingles, portugues };
        // Index 0 holds the English lines and index 1 the Portuguese ones; each talk gets a single
        // duration of 1.5 and is enabled or disabled as ativos says.
        for (int i = 0; i < 2; i++)
        {
            int idioma = i;
            dialogos[i] = Add<Dialogo>(go, d => { d.idioma = idioma; d.texto = texto; d.falas = falas[idioma]; d.duracoes = new[] { 1.5f }; d.enabled = ativos; });
        }
        // The returned array is ordered by that language index.
        return dialogos;
    }

    static T Desbloqueavel<T>(Prefabs p, string chave, Transform pai, int preco, string[] nomes, string[] descricoes, bool desbloqueado, Action<GameObject> visual)
        where T : ItemDesbloqueavel
    {
        GameObject go = Obj(chave, pai);
        // The visual runs first so whatever it adds exists before the price display and the item
        // component.
        visual(go);
        // The price display is a child 3 units above the item and holds a Text.
        GameObject display = Obj("Preco" + chave, go.transform, 0, 3, 0);
        Add<Text>(display);
        return Add<T>(go, i =>
        {
            i.NOME_KEY = chave;
            i.preco = preco;
            i.nomes = nomes;
            i.descricoes = descricoes;
            i.desbloqueado = desbloqueado;
            // The locked material is the same shared material used by the visuals, and one sound
            // fills both comDinheiro and semDinheiro.
            i.matBloqueado = p.material;
            i.precoDisplay = display;
            i.comDinheiro = i.semDinheiro = p.som;
            i.corSuficiente = Color.white;
            i.corInsuficiente = Color.red;
        });
    }

    // ---------------- Cenario01 / Cenario02

    static void Partida(Prefabs p)
    {
        // Gerentes adds no cursor or AdManager for a match; its ToggleCursor is built later on the
        // help object, and its ControleManager is wired to the mobile controls below.
        Opcoes opcoes = Gerentes(false, out EventSystem eventSystem, out ControleManager controle);
        // Both characters become inactive children of this object.
        GameObject jogador = Obj("Jogador");
        PlayerManager playerManager = Add<PlayerManager>(jogador);
        // The match camera starts 16 units up and 10 back, pitched 58 degrees down.
        Camera camera = Camera(new Vector3(0, 16, -10), Quaternion.Euler(58, 0, 0));
        Add<CameraFollow>(camera.gameObject);
        Add<PostProcessingBehaviour>(camera.gameObject, b => b.profile = new PostProcessingProfile { name = "Perfil" });
        Add<CameraShaker>(camera.gameObject);
        Add<CameraTouch>(camera.gameObject);
        GameObject gm = Obj("GameManager");
        gm.tag = "GameManager";
        // This AudioSource is separate from musicaFundo, which lives on its own Musica object.
        Add<AudioSource>(gm);
        GameManager gameManager = Add<GameManager>(gm);
        gameManager.musicaFundo = Add<AudioSource>(Obj("Musica"));
        gameManager.eventSystem = eventSystem;
        LoadLevel loadLevel = Add<LoadLevel>(Obj("LoadLevel"));

        // HUD
        Transform canvas = Ui("Canvas", null).transform;
        gameManager.hud = Ui("Hud", canvas);
        Transform h = gameManager.hud.transform;
        // Setting tag through the returned component tags its GameObject; the tagged HUD parts
        // here (VidaSlider, DanoImagem, SlotArma, DetalhesArma, ForcaUI) are not kept in any
        // field.
        Add<Slider>(Ui("VidaSlider", h)).tag = "VidaSlider";
        // The damage image starts fully transparent.
        Add<Image>(Ui("DanoImagem", h), i => i.color = Color.clear).tag = "DanoImagem";
        for (int i = 0; i < 3; i++)
        {
            // Slots are named SlotArma1 to SlotArma3 while idSlot runs 0 to 2; the frame Image and
            // the Button sit on the slot itself and the icon on a child.
            GameObject slot = Ui("SlotArma" + (i + 1), h);
            slot.tag = "SlotArma";
            int id = i;
            Add<SlotArma>(slot, s =>
            {
                s.idSlot = id;
                s.moldura = Add<Image>(slot);
                s.iconeArma = Add<Image>(Ui("Icone", slot.transform));
                s.botaoSlot = Add<Button>(slot);
                s.molduraPadrao = new Sprite { name = "Moldura" };
                s.molduraAtiva = new Sprite { name = "MolduraAtiva" };
            });
        }
        GameObject detalhes = Ui("DetalhesArma", h);
        detalhes.tag = "DetalhesArma";
        Add<DetalhesArma>(detalhes, d => { d.nome = Texto("NomeArma", detalhes.transform); d.dano = Texto("DanoArma", detalhes.transform); d.disparo = Texto("DisparoArma", detalhes.transform); });
        GameObject forca = Ui("ForcaUI", h);
        forca.tag = "ForcaUI";
        // The strength slider's maximum is 4.
        Add<Slider>(Ui("Forca", forca.transform), s => s.maxValue = 4);
        GameObject municao = Ui("Municao", h);
        Texto("TextoMunicao", municao.transform);
        // The ammo text child exists before Municao is added to its parent.
        Add<Municao>(municao);
        Add<Score>(Texto("Pontos", h).gameObject);
        // The round text is kept for RoundManager further down, and the mana slider, ultimate
        // object and mana warning are given to both characters' Ultimate.
        Text round = Texto("Round", h);
        Slider mana = Add<Slider>(Ui("Mana", h));
        GameObject botaoUltimate = Ui("UltimatePronta", h);
        Texto("TextoUltimate", botaoUltimate.transform, "ULTIMATE!");
        Text manaInsuficiente = Texto("ManaInsuficiente", h, "", "HUD_MANA_INSUFICIENTE");
        // The warning starts invisible through a clear color, not by being deactivated.
        manaInsuficiente.color = Color.clear;
        Add<ManaInfo>(Texto("ManaInfo", h).gameObject);
        Add<VidaInfo>(Texto("VidaInfo", h).gameObject);
        Add<VelocidadeInfo>(Texto("VelocidadeInfo", h).gameObject);
        Add<AvatarJogador>(Add<Image>(Ui("Avatar", h)).gameObject);
        Add<SaldoPartida>(Ui("Moedas", h));
        Add<DebugMobile>(Texto("Debug", h).gameObject);
        GameObject runaDisplay = Ui("RunasSelecionadas", h);
        // Three rune images, Runa0 to Runa2, go under runaDisplay, which the match's RunaManager
        // receives.
        for (int i = 0; i < 3; i++) Add<Image>(Ui("Runa" + i, runaDisplay.transform));

        // Mobile controls
        GameObject mobile = gameManager.mobileLayoutControl = Ui("ControlesMobile", canvas);
        Transform m = mobile.transform;
        controle.movimentoJoystick = Ui("MovimentoJoystick", m);
        controle.miraAtaqueJoystick = Ui("MiraAtaqueJoystick", m);
        // The aim-button joystick, attack button and dash button start inactive, and the aim
        // joystick's script starts disabled.
        controle.miraBotaoAtaqueJoystick = Ui("MiraBotaoAtaqueJoystick", m, false);
        controle.miraMovimentoScript = Add<Joystick>(Ui("MiraJoystick", m), j => j.enabled = false);
        controle.botaoAtaque = Ui("BotaoAtaque", m, false);
        controle.botaoDash = Add<Image>(Ui("BotaoDash", m, false), i => i.sprite = p.sprite).gameObject;
        controle.botaoPause = Botao("Pausar", m, null, gameManager.TogglePause).gameObject;
        for (int i = 0; i < 3; i++)
        {
            // The copy matters here because the listener runs later: a lambda capturing i directly
            // would read its final value 3 on every button.
            int layout = i;
            Botao("Layout" + i, m, null, () => controle.SetMobileLayoutControl(layout));
        }
        // These two buttons turn aiming and shooting on and off.
        Botao("MirarAtirar", m, null, () => playerManager.SetMirandoAtirando(true));
        Botao("PararDeAtirar", m, null, () => playerManager.SetMirandoAtirando(false));

        // Controls help, shown on the first match
        GameObject ajuda = Ui("Ajuda", canvas);
        // The match's ToggleCursor gets both cursors, uses the centre, and starts on the aim
        // cursor.
        ToggleCursor cursor = gameManager.toggleCursor = Add<ToggleCursor>(ajuda, c =>
        {
            c.cursorMira = new Texture2D(32, 32);
            c.cursorMenu = new Texture2D(32, 32);
            c.usarCentro = true;
            c.cursorInicial = ToggleCursor.Cursores.Mira;
        });
        AjudaInicial ajudaInicial = Add<AjudaInicial>(ajuda);
        // The controls help panel starts hidden.
        GameObject ajudaControles = ajudaInicial.ajudaControles = Ui("AjudaControles", ajuda.transform, false);
        // Each of the twelve keys becomes one text bound to "MENU_CONTROLES_" plus the key.
        foreach (string chave in new[] { "TITULO", "MOVIMENTO", "ATACAR", "ARMA_PRIMARIA", "ARMA_SECUNDARIA", "ARMA_ESPECIAL", "COMPRAR", "ULTIMATE", "DASH", "DASH_OBS", "TROCAR_ARMA", "MIRAR" })
            Texto("Controles" + chave, ajudaControles.transform, "", "MENU_CONTROLES_" + chave);
        // Closing help hides it and then calls RemoverSobreposto; the pause menu's Controles
        // button does the reverse pair, showing it and calling AdicionarSobreposto.
        ajudaInicial.botaoFecharDefault = Botao("FecharAjuda", ajudaControles.transform, null, () => ajudaControles.SetActive(false), gameManager.RemoverSobreposto).gameObject;
        ajudaInicial.botaoDispensarAjuda = Botao("Dispensar", ajudaControles.transform, null, ajudaInicial.Dispensar).gameObject;
        // The dismiss button starts hidden.
        ajudaInicial.botaoDispensarAjuda.SetActive(false);

        // Pause menu, with the options
        GameObject pausa = gameManager.menuPause = Ui("MenuPausa", canvas, false);
        gameManager.botaoContinuar = Botao("Continuar", pausa.transform, "MENU_PAUSE_CONTINUAR", gameManager.DespausarJogo).gameObject;
        // Continuar also acts as back navigation, with the help panel set as its overlay.
        Add<NavegacaoVoltar>(gameManager.botaoContinuar, n => n.menuSobreposto = ajudaControles);
        Botao("Controles", pausa.transform, "MENU_PAUSE_CONTROLES", () => ajudaControles.SetActive(true), gameManager.AdicionarSobreposto);
        // Index 0 is the first scene registered, Menu.
        Botao("MenuPrincipal", pausa.transform, "MENU_PAUSE_MENU_PRINCIPAL", () => loadLevel.CarregarLevel(0));
        // The match's options controls live inside the pause menu, so this scene's Opcoes gets its
        // own mixers and controls.
        PainelOpcoes(opcoes, pausa.transform);
        loadLevel.imagemCarregando = Ui("CarregandoMenu", canvas, false);
        Texto("TextoCarregandoMenu", loadLevel.imagemCarregando.transform, "", "MENU_PAUSE_CARREGANDO_MENU");

        // Game over with the result, and the ad dialog
        GameObject fim = gameManager.menuGameOver = Ui("MenuGameOver", canvas, false);
        Texto("TituloResultado", fim.transform, "", "MENU_RESULTADO_TITULO");
        Texto("MensagemResultado", fim.transform, "", "MENU_RESULTADO_MSG");
        Resultado resultado = gameManager.resultado = Add<Resultado>(fim);
        // Valor adds a localized label and a value text starting at "0", and returns only the
        // value text.
        Text Valor(string nome, string chave) { Texto("Rotulo" + nome, fim.transform, "", chave); return Texto(nome, fim.transform, "0"); }
        resultado.txtPontos = Valor("ResultadoPontos", "MENU_RESULTADO_PONTOS");
        resultado.txtRounds = Valor("ResultadoRounds", "MENU_RESULTADO_ROUNDS");
        resultado.txtMoedas = Valor("ResultadoMoedas", "MENU_RESULTADO_MOEDAS");
        resultado.txtBonus = Valor("ResultadoBonus", "MENU_RESULTADO_BONUS");
        resultado.txtMoedasTotal = Valor("ResultadoMoedasTotal", "MENU_RESULTADO_TOTAL_MOEDAS");
        Texto("RotuloRunasColetadas", fim.transform, "", "MENU_RESULTADO_RUNAS_COLETADAS");
        resultado.panelRunas = Ui("RunasColetadas", fim.transform);
        resultado.runaResultado = p.runaResultado;
        // The result screen shares the background music source with GameManager.
        resultado.musicaMapa = gameManager.musicaFundo;
        // Restart reloads the current level, while the other button loads index 0.
        Botao("Restart", fim.transform, "MENU_RESULTADO_RESTART", loadLevel.CarregarLevelAtual);
        gameManager.botaoMenuPrincipalGO = Botao("MenuPrincipalFim", fim.transform, "MENU_PAUSE_MENU_PRINCIPAL", () => loadLevel.CarregarLevel(0)).gameObject;
        GameObject anuncio = gameManager.dialogoAnuncio = Ui("DialogoAnuncio", canvas, false);
        Texto("TituloAnuncio", anuncio.transform, "", "DIALOGO_ANUNCIO_TITULO");
        Texto("MensagemAnuncio", anuncio.transform, "", "DIALOGO_ANUNCIO_MSG");
        Botao("Assistir", anuncio.transform, "DIALOGO_ANUNCIO_BOTAO_ASSISTIR", gameManager.AssistirAnuncio);
        // Cancelling passes false to CancelarAnuncio.
        Botao("Cancelar", anuncio.transform, "DIALOGO_ANUNCIO_BOTAO_CANCELAR", () => gameManager.CancelarAnuncio(false));

        // The two characters; PlayerManager turns on the chosen one
        AnimationClip[] clipes = {
            Clipe("atacar", 0.4f, (0.15f, "UsarArmaAtual", 0), (0.35f, "FinalizarAtaque", 0)),
            Clipe("ataque1", 0.35f, (0, "IniciarAtaque", 0), (0, "DesabilitarInventario", 0), (0.02f, "HabilitarInventario", 0), (0.3f, "FinalizarAtaque", 0)),
            Clipe("ataque2", 0.35f, (0, "IniciarAtaque", 0), (0, "DesabilitarInventario", 0), (0.02f, "HabilitarInventario", 0), (0.3f, "FinalizarAtaque", 0)),
            Clipe("ataque3", 0.5f, (0, "IniciarAtaque", 0), (0, "DesabilitarInventario", 0), (0.02f, "HabilitarInventario", 0), (0.25f, "Especial", 0), (0.45f, "FinalizarAtaque", 0)),
            Clipe("ativarEspecial", 0.5f, (0.2f, "Especial", 0), (0.45f, "SetMultiplicadorVelocidade", 1), (0.45f, "FinalizarAtaque", 0)) };
        // The five clips are built once and shared by both characters; ataque1 to ataque3 fire
        // IniciarAtaque and DesabilitarInventario at 0 and HabilitarInventario at 0.02, ataque3
        // adds Especial at 0.25, and ativarEspecial lists SetMultiplicadorVelocidade with 1 and
        // FinalizarAtaque both at 0.45.
        foreach (bool guerreira in new[] { false, true })
        {
            // false builds Mensageiro and true builds Guerreira; both are tagged Player and start
            // inactive.
            GameObject go = Obj(guerreira ? "Guerreira" : "Mensageiro", jogador.transform);
            go.tag = "Player";
            go.SetActive(false);
            // The body ignores gravity, and the capsule's center is raised 1 unit.
            Add<Rigidbody>(go, r => r.useGravity = false);
            Add<CapsuleCollider>(go, c => c.center = new Vector3(0, 1, 0));
            Animar(go, clipes);
            Add<AudioSource>(go);
            GameObject upgrade = Obj("ParticulasUpgrade", go.transform);
            upgrade.SetActive(false);
            // The hand sits 1 unit up and 0.6 forward and becomes the inventory's position.
            GameObject mao = Obj("Mao", go.transform, 0, 1, 0.6f);
            // The magnet trigger has radius 6 around height 1 and is handed to LootIma.
            SphereCollider ima = Add<SphereCollider>(Obj("Ima", go.transform), s => { s.isTrigger = true; s.radius = 6; s.center = new Vector3(0, 1, 0); });
            Add<MovimentoJogador>(go, mj => { mj.particulasUpgrade = upgrade; mj.sombraMobile = Obj("SombraMobile", go.transform); });
            // Only the first weapon slot is filled, pistol or sword by character, and the other
            // two are null.
            Add<Inventario>(go, inv => { inv.posicaoInventario = mao; inv.armasObj = new[] { guerreira ? p.espada : p.pistola, null, null }; inv.particulasUpgrade = upgrade; });
            Add<VidaJogador>(go, v => { v.avatar = p.sprite; v.particulasRevivido = p.efeito; v.particulasInvencivel = p.efeito; v.particulasUpgrade = upgrade; });
            // Guerreira's ultimate is added with default fields; Mensageiro's gets the bomb with
            // force from 150 to 300.
            Ultimate ultimate = guerreira ? Add<UltimateGuerreira>(go)
                : Add<UltimateMensageiro>(go, u => { u.bombaUltimate = p.bomba; u.forcaMinima = 150; u.forcaMaxima = 300; });
            // Both ultimates share the same HUD slider, button and warning text.
            ultimate.slider = mana;
            ultimate.botao = botaoUltimate;
            ultimate.textoMensagem = manaInsuficiente;
            Add<LootIma>(go, l => l.trigger = ima);
        }

        // Enemies, rounds and runes
        GameObject inimigos = Obj("InimigoManager");
        inimigos.tag = "InimigoManager";
        Add<InimigoManager>(inimigos, im =>
        {
            // The prefab order here matches the Inimigo list given to RoundManager.
            im.inimigos = new[] { p.pombo, p.pombaMaga, p.pomboExplosivo };
            // The initial spawn points lie 18 units out on z, +x and -x from the origin.
            im.regiaoInicial = Regiao("RegiaoInicial", new Vector3(0, 0, 18), new Vector3(18, 0, 0), new Vector3(-18, 0, 0)).transform;
        });
        Add<RoundManager>(Obj("RoundManager"), r =>
        {
            // Rounds start at 1.
            r.roundAtual = 1;
            r.texto = round;
            // Each entry is the Inimigo component of the matching prefab, in the same order as
            // InimigoManager.
            r.inimigos = new[] { p.pombo.GetComponent<Inimigo>(), p.pombaMaga.GetComponent<Inimigo>(), p.pomboExplosivo.GetComponent<Inimigo>() };
        });
        GameObject runaManager = Obj("RunaManager");
        runaManager.tag = "RunaManager";
        // The match has its own RunaManager object with the same tag as the menu's.
        Add<RunaDatabase>(runaManager);
        Add<RunaManager>(runaManager, r => r.runaDisplay = runaDisplay);

        // The ground, the shop and the scenery
        GameObject chao = Obj("Chao");
        // The ground goes on the Chao layer.
        chao.layer = LayerMask.NameToLayer("Chao");
        // The box is 120 by 1 by 120 and centered half a unit down, so its top face is at y 0 and
        // it spans -60 to 60 on x and z.
        Add<BoxCollider>(chao, c => { c.size = new Vector3(120, 1, 120); c.center = new Vector3(0, -0.5f, 0); });
        // Mensageiro's and Guerreira's exclusives share the same spots, (7, 7) for the weapon and
        // (7, -7) for the special, while the Bow at (-7, 7) is in neither list.
        GameObject armamentoMensageiro = Loja<Armamento>(p, "TriShotgun", 7, 7, 100, new[] { "Tri-Shotgun", "Tri-Escopeta" }, a => a.armamento = p.triShotgun).gameObject;
        GameObject armamentoGuerreira = Loja<Armamento>(p, "EspadaFogo", 7, 7, 100, new[] { "Fire Sword", "Espada de Fogo" }, a => a.armamento = p.espadaFogo).gameObject;
        Loja<Armamento>(p, "Arco", -7, 7, 100, new[] { "Bow", "Arco" }, a => a.armamento = p.armaProjetil);
        GameObject especialMensageiro = Loja<ArmamentoEspecial>(p, "Bombas", 7, -7, 120, new[] { "Bombs", "Bombas" }, a => a.armamentoEspecial = p.armaArremesso).gameObject;
        GameObject especialGuerreira = Loja<ArmamentoEspecial>(p, "Pipocas", 7, -7, 120, new[] { "Popcorn", "Pipoca" }, a => a.armamentoEspecial = p.arremessoPipoca).gameObject;
        // GameManager receives each character's exclusive pair.
        gameManager.exclusivosMensageiro = new[] { armamentoMensageiro, especialMensageiro };
        gameManager.exclusivosGuerreira = new[] { armamentoGuerreira, especialGuerreira };
        // Five stalls cost 50 each and are named Barraca plus the enum name, so DanoArma becomes
        // BarracaDanoArma at (-7, -7).
        var upgrades = new (BarracaFeira.PowerUp tipo, float x, float z, string ingles, string portugues)[] {
            (BarracaFeira.PowerUp.DanoArma, -7, -7, "Damage", "Dano"),
            (BarracaFeira.PowerUp.VelocidadeJogador, -12, 0, "Speed", "Velocidade"),
            (BarracaFeira.PowerUp.TempoDisparo, 12, 0, "Fire rate", "Cadência"),
            (BarracaFeira.PowerUp.Municao, -7, 12, "Ammo", "Munição"),
            (BarracaFeira.PowerUp.VidaMaxima, 7, 12, "Max life", "Vida máxima") };
        foreach (var u in upgrades)
            Loja<BarracaFeira>(p, "Barraca" + u.tipo, u.x, u.z, 50, new[] { u.ingles, u.portugues }, b => b.upgrade = u.tipo);
        GameObject regiaoSul = Regiao("RegiaoSul", new Vector3(0, 0, -30));
        // aumentarPreco is set after Add returns, so after the config; the barrier at z -16 is
        // tied to the south region at z -30.
        Loja<Bloqueio>(p, "Bloqueio", 0, -16, 100, new[] { "Barrier", "Bloqueio" }, b => b.regiao = regiaoSul.transform).aumentarPreco = false;
        // The hole trigger is 8 wide, 4 high and 2 deep at z -22, between the barrier and the
        // south region, with a kinematic body.
        GameObject buraco = Obj("Buraco", null, 0, 0, -22);
        Add<BoxCollider>(buraco, c => { c.isTrigger = true; c.size = new Vector3(8, 4, 2); });
        Add<Rigidbody>(buraco, r => r.isKinematic = true);
        Add<TriggerMorte>(buraco);
        // The ambient source starts disabled; the 4-unit trigger zone at (-14, 0, 14) has
        // habilitar set to true for it.
        AudioSource ambiente = Add<AudioSource>(Obj("Ambiente"), a => a.enabled = false);
        GameObject zona = Obj("ZonaAudio", null, -14, 0, 14);
        Add<BoxCollider>(zona, c => { c.isTrigger = true; c.size = new Vector3(4, 4, 4); });
        Add<TriggerAudio>(zona, t => { t.audioSource = ambiente; t.habilitar = true; });
        GameObject cenario = Obj("Cenario");
        // CombinaMeshes is added before the pieces are created as children.
        Add<CombinaMeshes>(cenario);
        foreach (string peca in new[] { "Banco", "Poste", "Fonte" })
        {
            // x is the name length times 5; all three names have five letters, so every piece
            // lands at (25, 0, 25).
            GameObject go = Obj(peca, cenario.transform, peca.Length * 5, 0, 25);
            // Each piece gets a new mesh named after it with a vertexCount of 24.
            Add<MeshFilter>(go, f => f.sharedMesh = new Mesh { name = peca, vertexCount = 24 });
            Add<MeshRenderer>(go);
        }
    }

    static T Loja<T>(Prefabs p, string nome, float x, float z, int preco, string[] nomes, Action<T> config) where T : ItemPartida
    {
        // Each item stands at (x, 0, z) at the scene root, tagged Item and on the ItemPartida
        // layer.
        GameObject go = Obj(nome, null, x, 0, z);
        go.tag = "Item";
        go.layer = LayerMask.NameToLayer("ItemPartida");
        // The trigger is a 3-unit cube centered 1.5 up, so its bottom rests at ground level.
        Add<BoxCollider>(go, c => { c.isTrigger = true; c.size = new Vector3(3, 3, 3); c.center = new Vector3(0, 1.5f, 0); });
        Add<AudioSource>(go);
        // The model child sits 1 unit up, with a velocidade of 90.
        Add<RotacaoItem>(Obj("Modelo", go.transform, 0, 1, 0), r => r.velocidade = 90);
        // The offer UI starts hidden and holds the name, price and buy prompt.
        GameObject oferta = Ui("Oferta", go.transform, false);
        Text nomeTexto = Texto("NomeItem", oferta.transform), precoTexto = Texto("PrecoItem", oferta.transform);
        GameObject prompt = Ui("Comprar", oferta.transform);
        // Keyboard, joystick and mobile each get their own prompt; only the mobile one is
        // localized.
        Add<BotaoGrupo>(prompt, b =>
        {
            b.botaoTeclado = Texto("TeclaComprar", prompt.transform, "[E]").gameObject;
            b.botaoJoystick = Texto("BotaoComprar", prompt.transform, "(X)").gameObject;
            b.botaoMobile = Texto("ToqueComprar", prompt.transform, "", "ITEM_PARTIDA_TOQUE").gameObject;
        });
        Texto("ParaComprar", prompt.transform, "", "ITEM_PARTIDA_COMPRAR");
        // The caller's config runs last inside the item's callback, after the shared fields, so it
        // can override any of them.
        return Add<T>(go, i =>
        {
            // The object name doubles as nome, for example "BarracaVidaMaxima".
            i.nome = nome;
            i.nomes = nomes;
            i.preco = preco;
            i.canvasUI = oferta;
            i.nomeTexto = nomeTexto;
            i.precoTexto = precoTexto;
            i.comDinheiro = i.semDinheiro = p.som;
            config(i);
        });
    }
}
