/*
 * Fires a spawned projectile instead of a ray. IniciarAtaque only starts the attack animation and
 * blocks new attacks. Atacar spawns the projectile along tiroRay, and FinalizarAtaque allows
 * attacking again.
 */
using UnityEngine;

public class ArmaProjetil : ArmaFogo
{
    [Header("Projetil")]
    public GameObject projetil;

    public override void IniciarAtaque()
    {
        anim.SetFloat("tempoAtaque", velocidadeAnimacao);
        anim.SetTrigger("atacar");
        estaAtacando = true;
    }

    public override void Atacar()
    {
        somArma.Play();
        GameObject flechaInstancia = Instantiate(projetil, transform.position, Quaternion.LookRotation(tiroRay.direction));
        flechaInstancia.GetComponent<Tiro>().dano = dano;
    }

    public override void FinalizarAtaque()
    {
        estaAtacando = false;
    }

    public override void DesabilitarEfeitos()
    {
        
    }

    public override void Especial()
    {
    }

    public float velocidadeAnimacao = 1;

    /// <summary>
    /// Speed adjustments scale the animation instead of the cooldown, with no lower bound.
    /// </summary>
    public override void AjustarTempoAtaque(float tempo)
    {
        velocidadeAnimacao += tempo;
    }
}
