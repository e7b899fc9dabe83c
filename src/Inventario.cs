using UnityEngine;
using System;

public class Inventario : MonoBehaviour {

    [Tooltip("Posicao de onde o inventario/arma ficara visualmente")]
    public GameObject posicaoInventario;

    public GameObject[] armasObj; // array de armas possiveis de se pegar
    private Arma[] armas; // array de armas "instanciadas" ou armas que o jogador possui
    private SlotArma[] slotsUI;
    private int armaAtual;
    private DetalhesArma detalhesUI;

    private bool atirando;
    private bool municaoInfinita;

    public GameObject particulasUpgrade;

    private void Awake() {
        // pegar slots de arma na cena
        GameObject[] slotArmaObj = GameObject.FindGameObjectsWithTag("SlotArma");
        Array.Sort(slotArmaObj, Comparar); // colocar em ordem alfabetica
        slotsUI = new SlotArma[slotArmaObj.Length];
        for (int i = 0; i < slotArmaObj.Length; i++) {
            slotsUI[i] = slotArmaObj[i].GetComponent<SlotArma>(); // pegar o script
        }

        detalhesUI = GameObject.FindGameObjectWithTag("DetalhesArma").GetComponent<DetalhesArma>();

        armas = new Arma[armasObj.Length];
        // instanciar array de armas
        for (int i = 0; i < armas.Length; i++) {
            // se a arma existir no index do array
            if (armasObj[i] != null) {
                InstanciarArma(i, armasObj[i], false);
            }
        }
        
    }

    
    private void Start() {
        // ativar a primeira arma no jogo inicialmente
        AtivarArma(0);
    }

    private void Update() {
        if (!GameManager.jogoPausado) {
            if (atirando) {
                armas[armaAtual].TentarAtacar();
            }

            if (Input.GetKeyDown(KeyCode.Alpha1)) TrocarArma(0);
            if (Input.GetKeyDown(KeyCode.Alpha2)) TrocarArma(1);
            if (Input.GetKeyDown(KeyCode.Alpha3)) TrocarArma(2);
            
            // trocar para a proxima arma existente no inventario
            if (Input.GetButtonDown("SwapWeapon")) {
                int slot = (armaAtual+1) % armas.Length;
                while (armas[slot] == null) slot = (slot+1) % armas.Length;
                TrocarArma(slot);
            } 
        }
    }

    // troca a arma e ativa o g.o
    public void TrocarArma(int slot) {
        if (slot == armaAtual || armas[armaAtual].estaAtacando) return; // se o botao atual = slot ou a arma atual estiver atacando: retorna
        
        if (armas[slot] != null) { // pelo index do array num dos botoes datilograficos (1, 2, 3) e se a arma existe no array
            AtivarArma(slot);
        }
    }

    private void InstanciarArma(int slot, GameObject arma, bool substituir) {
        // se a arma a ser instanciada for para substituir uma ja existente
        if (substituir) {
            Destroy(armasObj[slot]);
        }

        // instanciar o g.o na cena
        armasObj[slot] = Instantiate(arma);
        PosicionarArma(armasObj[slot]); // arma se posiciona como filha do inventario e a rotacao igual

        Arma armaScript = armasObj[slot].GetComponentInChildren<Arma>();
        if (armaScript == null) armaScript = armasObj[slot].GetComponent<Arma>(); // so por seguranca
        armas[slot] = armaScript;

        // se a municao de tudo eh infinita, seta pra nova arma um
        if (municaoInfinita) {
            armas[slot].municaoInfinita = true;
        }

        slotsUI[slot].SetIcone(armas[slot].icone); // setar icone no slot no hud
    }

    private void PosicionarArma(GameObject arma) {
        arma.transform.SetParent(posicaoInventario.transform);
        arma.transform.rotation = posicaoInventario.transform.rotation;
        arma.transform.localRotation = Quaternion.identity;
        arma.transform.localPosition = Vector3.zero;
    }

    // ativa a arma na cena e no hud
    private void AtivarArma(int slot) {
        armaAtual = slot;
        // ativar no slot
        slotsUI[armaAtual].SetAtivo(true);

        // ativar arma em si
        armasObj[armaAtual].SetActive(true); // por o g.o na cena

        // por no hud
        detalhesUI.setArmaDisplay(armas[armaAtual]);
        armas[armaAtual].AtualizarUI();
        

        // desativar outras armas
        for (int i = 0; i < armas.Length; i++) {
            if (i != armaAtual && armas[i] != null) {
                // desativar na cena e no hud
                armasObj[i].SetActive(false);
                slotsUI[i].SetAtivo(false);
            }
        }
    }

    // setar uma nova arma
    public void SetNovaArma(GameObject novaArma) {
        int slot = -1;

        for (int i = 0; i < armas.Length-1; i++) { // na ultima posicao do array nao pode ser setado
            // procurar por slot vazio
            if (armas[i] == null) {
                slot = i;
                break;
            }
        }

        // se all slots estao cheios, pegar a arma atual
        if (slot == -1) {
            slot = armaAtual;
            // e destruir arma existente e instanciar nova
            InstanciarArma(slot, novaArma, true);
        } else {
            // se nao, usar slot vazio e instanciar nova
            InstanciarArma(slot, novaArma, false);
        }
        
        // ativar arma nova
        AtivarArma(slot);
    }

    // setar arma especial
    public void SetNovoEspecial(GameObject novoEspecial) {
        // especial sempre no ultimo slot
        int slot = armas.Length-1;

        // se ja existir uma arma especial, substitui destruindo a antiga
        if (armas[slot] == null) {
            InstanciarArma(slot, novoEspecial, false);
        } else {
            InstanciarArma(slot, novoEspecial, true);
        }

        AtivarArma(slot);

    }

    public Arma GetArmaAtual() {
        return armas[armaAtual];
    }

    public Arma[] GetArmasInventario() {
        return armas;
    }

    // deixa a instancia da arma agora com dano maior ou menor
    public void AjustarDanoArmaAtual(int aumento) {
        armas[armaAtual].AjustarDano(aumento);
        particulasUpgrade.SetActive(true); // ativar particulas de upgrade

        detalhesUI.RefreshDisplay(); // atualizar display UI de detalhes da arma
    }

    // ajusta o tempo de ataque da arma atual
    public void AjustarTempoAtaqueArmaAtual(float tempo) {
        armas[armaAtual].AjustarTempoAtaque(tempo);
        particulasUpgrade.SetActive(true); // ativar particulas de upgrade
        
        detalhesUI.RefreshDisplay(); // atualizar display UI de detalhes da arma
    }

    public void MunicaoMaximaArmaAtual() {
        armas[armaAtual].MunicaoMaxima();
        particulasUpgrade.SetActive(true); // ativar particulas de upgrade
    }

    public void UpgradeMunicaoArmaAtual() {
        armas[armaAtual].UpgradeMunicao();
        particulasUpgrade.SetActive(true); // ativar particulas de upgrade
    }

    public void MunicaoMaxima() {
        for (int i = 0; i < armas.Length; i++) {
            if (armas[i] != null) {
                armas[i].MunicaoMaxima();
            }
        }

        armas[armaAtual].AtualizarUI();
    }

    // se esta atirando ou nao
    public void SetAtirando(bool atirando) {
        this.atirando = atirando;
    }

    // sinal para arma atual atacar
    public void UsarArmaAtual() {
        armas[armaAtual].Atacar();
    }

    // desabilitar inventario (mesmo atirando), usar nos eventos de animacao pra isso
    public void DesabilitarInventario() {
        posicaoInventario.SetActive(false);
    }

    // habilitar inventario
    public void HabilitarInventario() {
        posicaoInventario.SetActive(true);
    }

    public void MunicaoInfinita() {
        municaoInfinita = true;
        // para todas as armas
        for (int i = 0; i < armas.Length; i++) {
            if (armas[i] != null) {
                armas[i].municaoInfinita = municaoInfinita;
            }
        }

        armas[armaAtual].AtualizarUI();
    }

    // usado pelas armas externas
    public void RefreshDetalhesDisplay() {
        detalhesUI.RefreshDisplay();
    }

    private int Comparar(GameObject x, GameObject y) {
        return x.name.CompareTo(y.name);
    }

    public void IniciarAtaque() {
        armas[armaAtual].IniciarAtaque();
    }

    public void FinalizarAtaque() {
        armas[armaAtual].FinalizarAtaque();
    }

    public void Especial() {
        armas[armaAtual].Especial();
    }
}
