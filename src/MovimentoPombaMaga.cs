/*
 * Drives an enemy's navigation target and a small state machine each frame. While the enemy is
 * alive and its agent is enabled, the agent is steered toward whatever
 * InimigoManager.Instance.perseguindo currently is. The enemy chases until it stops, then turns to
 * face the player, or follows a non-player target with a tighter stopping distance. Each state
 * method only decides whether to switch states, so a switch takes effect on the next frame. Once
 * health reaches zero or the agent is disabled, the agent is turned off, and nothing in this class
 * turns it back on.
 */
using UnityEngine;

public class MovimentoPombaMaga : MovimentoInimigo
{
    public enum Estados
    {
        Perseguindo,
        Atacando,
        Distraido,
        Inativo
    }

    public Estados estado;
    public float distanciaParada = 10f;
    public float velocidadeMira = 2f;

    protected override void Start()
    {
        base.Start();
        // The agent halts distanciaParada units from the target, which lets its velocity fall to
        // zero and move the state to Atacando.
        nav.stoppingDistance = distanciaParada;
    }

    // Update is called once per frame
    void Update()
    {
        // Caso esteja vivo e a navegacao esteja ativa, perseguir o alvo
        if (vidaInimigo.vidaAtual > 0 && nav.enabled)
        {
            nav.SetDestination(InimigoManager.Instance.perseguindo.position);
            switch (estado)
            {
                case Estados.Perseguindo:
                    Perseguir();
                    break;
                case Estados.Atacando:
                    Mirar();
                    break;
                case Estados.Distraido:
                    Distrair();
                    break;
                default:
                    // Inativo, or any other value, lands here, so an enemy whose agent becomes
                    // active again resumes chasing.
                    estado = Estados.Perseguindo;
                    Perseguir();
                    break;
            }
        }
        else
        {
            estado = Estados.Inativo;
            nav.enabled = false;
        }
    }

    void Perseguir()
    {
        if (!InimigoManager.Instance.perseguindo.CompareTag("Player"))
        {
            nav.stoppingDistance = 1.3f;
            estado = Estados.Distraido;
        }
        else if (nav.velocity == Vector3.zero)
        {
            anim.SetBool("IsRunning", false);
            estado = Estados.Atacando;
        }
    }

    void Mirar()
    {
        // Faces jogador rather than perseguindo. With velocidadeMira 2 at 60 fps, each frame
        // closes about 3.3% of the remaining angle.
        Quaternion destino = Quaternion.LookRotation(jogador.position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, destino, Time.deltaTime * velocidadeMira);

        // Ir atrás do bloqueio caso inimigo tenha ido atrás
        if (!InimigoManager.Instance.perseguindo.CompareTag("Player"))
        {
            anim.SetBool("IsRunning", true);
            nav.stoppingDistance = 1.3f;
            estado = Estados.Distraido;
        }
        else if (nav.velocity != Vector3.zero)
        {
            anim.SetBool("IsRunning", true);
            estado = Estados.Perseguindo;
        }
    }

    void Distrair()
    {
        if (InimigoManager.Instance.perseguindo.CompareTag("Player"))
        {
            // Puts back the stopping distance that Perseguir and Mirar replaced with 1.3 while the
            // enemy was on a non-player target.
            nav.stoppingDistance = distanciaParada;
            estado = Estados.Perseguindo;
        }
    }
}
