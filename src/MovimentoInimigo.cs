/*
 * Moves an enemy with its NavMeshAgent. While the enemy is alive and its agent is enabled, the
 * agent is steered toward InimigoManager.Instance.perseguindo (the player, or a decoy while one is
 * out) with the run animation on; once health reaches zero or the agent is disabled, the agent is
 * turned off. The round sets the walking speed through SetVelocidade, and a freeze slows the agent
 * and the animator for a while through SetMultiplicadorTemporario.
 */
using UnityEngine;
using UnityEngine.AI;

public class MovimentoInimigo : MonoBehaviour
{
    protected NavMeshAgent nav;
    protected VidaInimigo vidaInimigo;
    protected Animator anim;
    protected Transform jogador;

    private float velocidade;

    void Awake()
    {
        nav = GetComponent<NavMeshAgent>();
        vidaInimigo = GetComponent<VidaInimigo>();
        anim = GetComponent<Animator>();
        velocidade = nav.speed;
    }

    protected virtual void Start()
    {
        jogador = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        if (vidaInimigo.vidaAtual > 0 && nav.enabled)
        {
            nav.SetDestination(InimigoManager.Instance.perseguindo.position);
            anim.SetBool("IsRunning", true);
        }
        else
        {
            nav.enabled = false;
        }
    }

    public void SetVelocidade(float velocidade)
    {
        this.velocidade = velocidade;
        nav.speed = velocidade;
    }

    public void SetMultiplicadorTemporario(float multiplicador, float tempo)
    {
        // A new freeze replaces the one running, so the speed comes back tempo seconds after the
        // last hit.
        nav.speed = velocidade * multiplicador;
        anim.speed = multiplicador;
        CancelInvoke("RestaurarVelocidade");
        Invoke("RestaurarVelocidade", tempo);
    }

    private void RestaurarVelocidade()
    {
        nav.speed = velocidade;
        anim.speed = 1;
    }
}
