/*
 * Hit-scan shot that flashes a light, draws a tracer, damages an enemy it hits and plants an
 * explosive dart at the hit point. ArmaFogo's Update switches the light and tracer off again once
 * tempoEfeitos has passed.
 */
using UnityEngine;
using EZCameraShake;

public class Besta : ArmaFogo
{
    [Tooltip("Dardo que sera lancado. Precisa ser do tipo 'Explosivo'")]
    public GameObject dardo;

    private Light luzArma;
    private LineRenderer linhaTiro;
    private RaycastHit tiroHit;

    protected override void Awake()
    {
        base.Awake();

        luzArma = transform.GetComponent<Light>();
        linhaTiro = transform.GetComponent<LineRenderer>();
    }

    public override void Atacar()
    {
        estaAtacando = true;

        somArma.Play();
        if (Opcoes.Instance.screenShake == 1)
            CameraShaker.Instance.ShakeOnce(0.5f, 0.6f, .2f, .2f);

        luzArma.enabled = true;
        linhaTiro.enabled = true;
        linhaTiro.SetPosition(0, transform.position);

        // The ray comes from Mirar and is limited to alcance and the Atiravel layer.
        if (Physics.Raycast(tiroRay, out tiroHit, alcance, mascaraAtiravel))
        {
            if (tiroHit.collider.CompareTag("Inimigo"))
            {
                tiroHit.collider.GetComponent<VidaInimigo>().LevarDano(dano, tiroHit);
            }

            linhaTiro.SetPosition(1, tiroHit.point);
            Instantiate(hitParticle, tiroHit.point, Quaternion.identity);

            GameObject dardoExplosivo = Instantiate(dardo, tiroHit.point, Quaternion.identity);
            // Weapon damage is added to the dart prefab's own blast damage, so weapon upgrades
            // also strengthen the dart.
            dardoExplosivo.GetComponent<Explosivo>().danoExplosao += dano;
            // Parenting makes the dart move with the hit object until it explodes.
            dardoExplosivo.transform.SetParent(tiroHit.collider.gameObject.transform);

        }
        else
        {
            linhaTiro.SetPosition(1, tiroRay.origin + tiroRay.direction * alcance);
        }

        estaAtacando = false;
    }

    public override void DesabilitarEfeitos()
    {
        luzArma.enabled = false;
        linhaTiro.enabled = false;
    }
}
