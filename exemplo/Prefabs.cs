/*
 * The prefabs a Unity project would hold as assets, built from the game's classes with the field
 * values the inspector would hold: weapons, explosives, projectiles, enemies, pickups, the menu's
 * UI slots and one rune effect per Referencia of Resources/Runas/Runas.json. Art and sound are
 * blank placeholders; every particle or visual effect is the one blank Efeito prefab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class Prefabs
{
    /// <summary>
    /// Field initializers run before the constructor body, so this material, sprite and clip
    /// already exist when the prefabs below take them; every enemy renderer and damage flash shares
    /// this one Material instance.
    /// </summary>
    public readonly Material material = new Material(Shader.Find("Standard"));
    public readonly Sprite sprite = new Sprite { name = "Placeholder" };
    public readonly AudioClip som = new AudioClip { name = "Som" };

    public GameObject efeito, coco, dinheiro, caixaMunicao, runaLoot;
    public GameObject bomba, pipoca, dardo, fenda, fendaFogo, fendaGelo, flecha, tiroMagico;
    public GameObject pistola, triShotgun, besta, armaProjetil, armaArremesso, arremessoPipoca, espada, espadaFogo, espadaGelo;
    public GameObject pombo, pombaMaga, pomboExplosivo;
    public GameObject inventarioSlot, inventarioRuna, selecaoRuna, lojaSlot, runaResultado;
    public readonly Dictionary<string, GameObject> runas = new Dictionary<string, GameObject>();

    public Prefabs()
    {
        // Made first because most later prefabs take efeito as their particle or hit effect, and a
        // field still unassigned at that point would hand them null.
        efeito = Cenas.Obj("Efeito");
        Cenas.Add<ParticleSystem>(efeito);

        // Built before the enemies because Inimigo(...) stores it in each VidaInimigo.coco.
        coco = Cenas.Obj("Coco");
        Cenas.Add<SphereCollider>(coco, c => { c.isTrigger = true; c.radius = 1f; });
        Cenas.Add<Coco>(coco);

        dinheiro = Pickup<Dinheiro>("Dinheiro");
        caixaMunicao = Pickup<CaixaMunicao>("CaixaMunicao");
        // Ten ids, 0 to 9, with equal weights of 1, so each id gets a tenth of the total weight.
        runaLoot = Pickup<RunaLoot>("RunaLoot", r => { r.ids = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }; r.probabilidades = new float[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 }; });

        // Explosivo<T> first applies the defaults of 50 damage and range 4 and then runs this
        // lambda, so the bomb ends with 60 damage, range 4 and a 4-second fuse.
        bomba = Explosivo<Bomba>("Bomba", true, e => { e.danoExplosao = 60; e.alcanceExplosao = 4; e.tempoExplodir = 4; });
        pipoca = Explosivo<Pipoca>("Pipoca", false, e => { e.danoExplosao = 80; e.alcanceExplosao = 4; });
        // The dart is built by hand rather than through Explosivo<T>, so it has no Rigidbody or
        // collider; it gets only the shared explosion values of 30 damage and range 3.
        dardo = Cenas.Obj("DardoExplosivo");
        Cenas.Add<AudioSource>(dardo);
        Cenas.Add<DardoExplosivo>(dardo, e => Explosao(e, 30, 3));

        // Fendas are made before the swords, because each Espada call below receives one as its
        // combo.
        fenda = Fenda<Fenda>("Fenda", null);
        fendaFogo = Fenda<FendaFogo>("FendaFogo", f => f.efeitoQueimando = efeito);
        fendaGelo = Fenda<FendaGelo>("FendaGelo", f => f.efeitoCongelado = efeito);
        flecha = Projetil("Flecha", Tiro.Alvo.Inimigo, 30, 40);
        tiroMagico = Projetil("TiroMagico", Tiro.Alvo.Jogador, 12, 15);

        // Pistola passes no config, which ArmaFogo<T> allows through config?.Invoke.
        pistola = ArmaFogo<Pistola>("Pistola", "Pistol", "Pistola", 20, 0.25f, null);
        // The two extra muzzles sit 0.2 to either side of the weapon, and each carries its own
        // LineRenderer.
        triShotgun = ArmaFogo<TriShotgun>("TriShotgun", "Tri-Shotgun", "Tri-Escopeta", 15, 0.6f, (go, a) =>
        {
            a.pontaArma2 = Cenas.Obj("Cano2", go.transform, -0.2f, 0, 0).transform;
            a.pontaArma3 = Cenas.Obj("Cano3", go.transform, 0.2f, 0, 0).transform;
            Cenas.Add<LineRenderer>(a.pontaArma2.gameObject);
            Cenas.Add<LineRenderer>(a.pontaArma3.gameObject);
        });
        // dardo is already built above, so the crossbow refers to a finished prefab.
        besta = ArmaFogo<Besta>("Besta", "Crossbow", "Besta", 25, 0.8f, (go, a) => a.dardo = dardo);
        armaProjetil = ArmaFogo<ArmaProjetil>("ArmaProjetil", "Bow", "Arco", 40, 0.5f, (go, a) => a.projetil = flecha);
        armaArremesso = Arremesso("ArmaArremesso", "Bomb", "Bomba", bomba, 60);
        // Same thrower as the bomb, but with force 0 instead of 60.
        arremessoPipoca = Arremesso("ArremessoPipoca", "Popcorn", "Pipoca", pipoca, 0);
        // ExplosivoFenda's efeitoExplosao is set to the fenda, replacing the blank efeito that
        // Explosao(...) put there, and the same fenda is also the sword's especialCombo.
        espada = Espada<ExplosivoFenda>("Espada", "Sword", "Espada", fenda, e => e.efeitoExplosao = fenda);
        // danoExplosao 30 overrides the 60 that Espada<T> sets, because config runs after
        // Explosao(...).
        espadaFogo = Espada<ExplosivoFogo>("EspadaFogo", "Fire Sword", "Espada de Fogo", fendaFogo, e => { e.efeitoQueimando = efeito; e.danoExplosao = 30; });
        espadaGelo = Espada<ExplosivoGelo>("EspadaGelo", "Ice Sword", "Espada de Gelo", fendaGelo, e => { e.efeitoCongelado = efeito; e.danoExplosao = 30; });

        // The pombo and the pombaMaga share this one clip object; it lasts 1, with "EfeitosMorte"
        // at 0.1 and "Destruir" at its end.
        AnimationClip morte = Cenas.Clipe("Die", 1f, (0.1f, "EfeitosMorte", 0), (1f, "Destruir", 0));
        pombo = Inimigo("Pombo", 100, 100, 1, 20, morte);
        GameObject alcance = Cenas.Obj("Alcance", pombo.transform);
        alcance.layer = LayerMask.NameToLayer("AlcanceInimigo");
        Cenas.Add<SphereCollider>(alcance, s => { s.isTrigger = true; s.radius = 1f; s.center = new Vector3(0, 1, 0); });
        // MovimentoInimigo reads NavMeshAgent, VidaInimigo and Animator in its Awake and copies
        // nav.speed, so it is added only after Inimigo(...) has put those on the object.
        Cenas.Add<MovimentoInimigo>(pombo);
        Cenas.Add<AtaqueInimigo>(alcance, a => a.dano = 5);

        // The pombaMaga is animated by two clips: the shared death clip and a 0.4 attack clip with
        // "Atacar" at 0.2.
        pombaMaga = Inimigo("PombaMaga", 10, 35, 3, 40, morte, Cenas.Clipe("Ataque", 0.4f, (0.2f, "Atacar", 0)));
        Cenas.Add<MovimentoPombaMaga>(pombaMaga);
        Cenas.Add<AtaqueRanged>(pombaMaga, a => { a.tempoAtaque = 1.5f; a.dano = 15; a.tiro = tiroMagico; });

        pomboExplosivo = Inimigo("PomboExplosivo", 15, 40, 2, 30,
            Cenas.Clipe("Die", 0.5f, (0, "Explodir", 0), (0.05f, "EfeitosMorte", 0), (0.5f, "Destruir", 0)));
        // These two lines override values set inside Inimigo(...): stoppingDistance goes from 1.2
        // to 0.5 and delayDestruicao from 1 to 1.5.
        pomboExplosivo.GetComponent<NavMeshAgent>().stoppingDistance = 0.5f;
        pomboExplosivo.GetComponent<VidaInimigo>().delayDestruicao = 1.5f;
        Cenas.Add<SphereCollider>(pomboExplosivo, s => { s.isTrigger = true; s.radius = 1.1f; s.center = new Vector3(0, 1, 0); });
        Cenas.Add<MovimentoInimigo>(pomboExplosivo);
        // Explosao(...) sets autoDestruicao to true, so it must run before the assignment that
        // turns it back to false.
        Cenas.Add<InimigoExplosivo>(pomboExplosivo, e => { Explosao(e, 30, 3); e.afetarPlayer = true; e.autoDestruicao = false; });

        inventarioSlot = SlotRuna("InventarioSlot", false);
        inventarioRuna = IconeRuna("InventarioRuna", false);
        selecaoRuna = IconeRuna("SelecaoRuna", true);
        lojaSlot = Cenas.Ui("LojaSlot", null);
        Cenas.Add<Image>(lojaSlot);
        Cenas.Add<Button>(lojaSlot);
        Cenas.Add<RunaLojaSlot>(lojaSlot, s => s.textoPreco = Cenas.Texto("Preco", lojaSlot.transform));
        runaResultado = Cenas.Ui("RunaResultado", null);
        Cenas.Add<Image>(runaResultado);

        // Each rune object is kept only in the runas dictionary, keyed by its Referencia, not in a
        // field.
        Runa<RunaVida>("RunaVida", null);
        Runa<RunaVelocidade>("RunaVelocidade", r => r.acrescimoVelocidade = 1);
        Runa<RunaPontos>("RunaPontos", null);
        Runa<RunaIma>("RunaIma", null);
        Runa<RunaDash>("RunaDash", null);
        Runa<RunaRessurreicao>("RunaRessurreicao", null);
        Runa<RunaPromocao>("RunaPromocao", null);
        Runa<RunaMunicaoInfinita>("RunaMunicaoInfinita", null);
        // besta and espadaGelo are built above, so these runes refer to finished weapon prefabs.
        Runa<RunaArma>("RunaArma", r => r.arma = besta);
        Runa<RunaArmaEspecial>("RunaArmaEspecial", r => r.armamento = espadaGelo);
    }

    GameObject Pickup<T>(string nome, Action<T> config = null) where T : Loot
    {
        // Pickups are placed 0.5 above the origin.
        GameObject go = Cenas.Obj(nome, null, 0, 0.5f, 0);
        Cenas.Add<SphereCollider>(go, c => { c.isTrigger = true; c.radius = 0.6f; });
        Cenas.Add<AudioSource>(go);
        // Cenas.Add returns the added component; tempoPickup is assigned after Add has returned,
        // so every pickup ends with 10 whatever its config set.
        Cenas.Add(go, config).tempoPickup = 10;
        return go;
    }

    void Explosao(Explosivo e, int dano, float alcance)
    {
        // Shared explosion defaults; each caller overrides them afterwards where it needs to, so
        // callers must run their own settings after this call.
        e.efeitoExplosao = efeito;
        e.afetarInimigo = true;
        e.autoDestruicao = true;
        e.danoExplosao = dano;
        e.alcanceExplosao = alcance;
        e.clipExplosao = som;
    }

    GameObject Explosivo<T>(string nome, bool gravidade, Action<T> config) where T : Explosivo
    {
        GameObject go = Cenas.Obj(nome);
        Cenas.Add<Rigidbody>(go, r => r.useGravity = gravidade);
        Cenas.Add<SphereCollider>(go, c => c.radius = 0.25f);
        Cenas.Add<AudioSource>(go);
        // config is called without a null check, so every Explosivo<T> caller must pass a lambda.
        Cenas.Add<T>(go, e => { Explosao(e, 50, 4); config(e); });
        return go;
    }

    GameObject Fenda<T>(string nome, Action<T> config) where T : Fenda
    {
        GameObject go = Cenas.Obj(nome);
        // The 3 by 2 by 6 box is centred at (0, 1, 3), so it spans z from 0 to 6 and y from 0 to
        // 2, entirely in front of the object's origin.
        Cenas.Add<BoxCollider>(go, c => { c.isTrigger = true; c.size = new Vector3(3, 2, 6); c.center = new Vector3(0, 1, 3); });
        Cenas.Add<Rigidbody>(go, r => r.isKinematic = true);
        // duracao is set after config has run, so every fenda lasts 0.5.
        Cenas.Add(go, config).duracao = 0.5f;
        return go;
    }

    GameObject Projetil(string nome, Tiro.Alvo alvo, float velocidade, int dano)
    {
        GameObject go = Cenas.Obj(nome, null, 0, 1, 0);
        go.layer = LayerMask.NameToLayer("Projetil");
        Cenas.Add<Rigidbody>(go, r => r.useGravity = false);
        Cenas.Add<SphereCollider>(go, c => { c.isTrigger = true; c.radius = 0.3f; });
        // Tiro.Alvo chooses who the shot damages: the arrow targets Inimigo at speed 30 for 40
        // damage, the magic shot targets Jogador at speed 12 for 15.
        Cenas.Add<Tiro>(go, t => { t.alvo = alvo; t.velocidade = velocidade; t.dano = dano; t.hitParticle = efeito; });
        return go;
    }

    /// <summary>
    /// Fills the fields shared by every weapon; nomes holds the English name first and the
    /// Portuguese second, and the icon sprite takes the English name.
    /// </summary>
    void Arma(Arma a, string ingles, string portugues, int dano, float tempoAtaque)
    {
        a.icone = new Sprite { name = ingles };
        a.nome = portugues;
        a.nomes = new[] { ingles, portugues };
        a.dano = dano;
        a.tempoAtaque = tempoAtaque;
        a.tempoEfeitos = 0.05f;
    }

    GameObject ArmaFogo<T>(string nome, string ingles, string portugues, int dano, float tempoAtaque, Action<GameObject, T> config) where T : ArmaFogo
    {
        GameObject go = Cenas.Obj(nome);
        Cenas.Add<AudioSource>(go);
        // The root's Light and LineRenderer start disabled.
        Cenas.Add<Light>(go, l => l.enabled = false);
        Cenas.Add<LineRenderer>(go, l => l.enabled = false);
        // The aim line is a separate LineRenderer on the "Mira" child, captured here so linhaMira
        // points at the child's renderer rather than the root's.
        LineRenderer mira = Cenas.Add<LineRenderer>(Cenas.Obj("Mira", go.transform));
        Cenas.Add<T>(go, a =>
        {
            Arma(a, ingles, portugues, dano, tempoAtaque);
            a.municaoPente = 15;
            a.hitParticle = efeito;
            a.linhaMira = mira;
            // The weapon-specific config runs last, so it can replace any default set above.
            config?.Invoke(go, a);
        });
        return go;
    }

    GameObject Arremesso(string nome, string ingles, string portugues, GameObject explosivo, float forca)
    {
        GameObject go = Cenas.Obj(nome);
        Cenas.Add<AudioSource>(go);
        Cenas.Add<ArmaArremesso>(go, a =>
        {
            Arma(a, ingles, portugues, 0, 0.5f);
            // One in the clip and 5 in all.
            a.municaoPente = 1;
            a.municaoMaxima = 5;
            a.armamento = explosivo;
            a.forca = forca;
        });
        return go;
    }

    GameObject Espada<T>(string nome, string ingles, string portugues, GameObject combo, Action<T> config) where T : Explosivo
    {
        GameObject go = Cenas.Obj(nome);
        Cenas.Add<AudioSource>(go);
        Cenas.Add<ParticleSystem>(go);
        Cenas.Add<TrailRenderer>(go, t => t.enabled = false);
        Cenas.Add<BoxCollider>(go, c => { c.isTrigger = true; c.size = new Vector3(2.5f, 2, 2.5f); c.center = new Vector3(0, 0, 1); });
        // Each sword carries two components: an Explosivo of type T for its special blast, which
        // does not destroy itself, and the Espada weapon itself.
        Cenas.Add<T>(go, e => { Explosao(e, 60, 4); e.autoDestruicao = false; config(e); });
        Cenas.Add<Espada>(go, a =>
        {
            Arma(a, ingles, portugues, 25, 1f);
            a.municaoInfinita = true;
            a.clipSwings = new[] { som };
            a.particulasHit = efeito;
            a.trailRenderer = go.GetComponent<TrailRenderer>();
            a.especialCombo = combo;
        });
        return go;
    }

    GameObject Inimigo(string nome, float probabilidadeBase, float probabilidadeMaxima, int round, int pontuacao, params AnimationClip[] clipes)
    {
        GameObject go = Cenas.Obj(nome);
        go.tag = "Inimigo";
        go.layer = LayerMask.NameToLayer("Atiravel");
        // 1.2 is every enemy's default stopping distance; the pomboExplosivo lowers it afterwards.
        Cenas.Add<NavMeshAgent>(go, n => n.stoppingDistance = 1.2f);
        Cenas.Add<CapsuleCollider>(go, c => c.center = new Vector3(0, 1, 0));
        Cenas.Add<SkinnedMeshRenderer>(go, r => r.material = material);
        Cenas.Add<AudioSource>(go);
        Cenas.Add<VariacaoPitch>(go);
        Cenas.Animar(go, clipes);
        Cenas.Add<VidaInimigo>(go, v =>
        {
            v.skinnedMeshRender = go.GetComponent<SkinnedMeshRenderer>();
            v.meshRenders = new MeshRenderer[0];
            v.materialDano = material;
            v.particulasHit = efeito;
            v.particulasMorto = efeito;
            v.coco = coco;
            v.delayDestruicao = 1f;
            v.pontuacao = pontuacao;
            v.altura = 1;
            v.nome = nome;
        });
        // The four weights sum to 100 and pair by index with the items, so the fourth weight, 20,
        // pairs with an entry that has no prefab.
        Cenas.Add<LootManager>(go, l => { l.probabilidades = new float[] { 40, 25, 15, 20 }; l.itens = new[] { dinheiro, caixaMunicao, runaLoot, null }; });
        Cenas.Add<Inimigo>(go, i => { i.probabilidadeBase = probabilidadeBase; i.probabilidadeMaxima = probabilidadeMaxima; i.round = round; });
        // Child placed 2.5 above the enemy, holding the TextMesh that InimigoHUD uses.
        GameObject hud = Cenas.Obj("Fala", go.transform, 0, 2.5f, 0);
        Cenas.Add<TextMesh>(hud);
        Cenas.Add<InimigoHUD>(hud);
        return go;
    }

    GameObject SlotRuna(string nome, bool selecao)
    {
        GameObject go = Cenas.Ui(nome, null);
        Cenas.Add<Image>(go);
        Cenas.Add<Button>(go);
        Cenas.Add<RunaSlot>(go, s => s.slotSelecao = selecao);
        return go;
    }

    GameObject IconeRuna(string nome, bool selecao)
    {
        GameObject go = Cenas.Ui(nome, null);
        Cenas.Texto("Quantidade", go.transform);
        Cenas.Add<Image>(go);
        Cenas.Add<CanvasGroup>(go);
        // The only difference between inventarioRuna and selecaoRuna is this runaSelecao flag.
        Cenas.Add<RunaData>(go, r => r.runaSelecao = selecao);
        return go;
    }

    void Runa<T>(string referencia, Action<T> config) where T : MonoBehaviour
    {
        GameObject go = Cenas.Obj(referencia);
        Cenas.Add(go, config);
        // The indexer replaces an existing key instead of throwing, so a repeated referencia keeps
        // the last object made.
        runas[referencia] = go;
    }
}
