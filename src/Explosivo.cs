/*
 * Base explosive. Explodir shakes the camera, plays the clip and spawns a timed visual effect,
 * then gathers the colliders inside a sphere and passes them to AplicarEfeito. Subclasses override
 * AplicarEfeito to change what happens to those colliders and use OnExplosao to configure the
 * spawned effect.
 */
using UnityEngine;

public class Explosivo : MonoBehaviour
{
    public GameObject efeitoExplosao;
    public bool afetarInimigo;
    public bool afetarPlayer;
    public bool autoDestruicao;
    public bool usarRotacaoParticula;

    public int danoExplosao = 50;
    public float alcanceExplosao = 5;
    public float permanenciaEfeito = 2;
    public float magnitudeExplosao = 3;
    public float roughnessExplosao = 2;

    private int mascaraAtiravel;

    protected AudioSource somExplosao;
    public AudioClip clipExplosao;

    protected virtual void Awake()
    {
        somExplosao = GetComponent<AudioSource>();

        // Colliders on the Default layer are only included in the overlap when the player can be
        // hurt.
        if (!afetarPlayer)
        {
            mascaraAtiravel = LayerMask.GetMask("Atiravel");
        }
        else
        {
            mascaraAtiravel = LayerMask.GetMask("Atiravel") | LayerMask.GetMask("Default");
        }
    }

    public void Explodir()
    {
        if (Opcoes.Instance.screenShake == 1)
            EZCameraShake.CameraShaker.Instance.ShakeOnce(magnitudeExplosao, roughnessExplosao, .2f, .2f);

        somExplosao.clip = clipExplosao;
        somExplosao.Play();

        Quaternion rotacao = transform.rotation;
        // With usarRotacaoParticula set, the effect keeps its prefab rotation instead of this
        // object's rotation.
        if (usarRotacaoParticula) rotacao = efeitoExplosao.transform.rotation;

        GameObject explosaoInstancia = Instantiate(efeitoExplosao, transform.position, rotacao);
        // The hook runs on the fresh effect before its delayed Destroy is scheduled.
        OnExplosao(explosaoInstancia);
        Destroy(explosaoInstancia, permanenciaEfeito);

        Collider[] colisores = Physics.OverlapSphere(transform.position, alcanceExplosao, mascaraAtiravel);

        AplicarEfeito(colisores);

        if (autoDestruicao)
        {
            // Moving the object away instead of destroying it at once lets its AudioSource finish
            // the explosion sound before the delayed Destroy.
            transform.position = new Vector3(0, -30, 0);
            Destroy(gameObject, permanenciaEfeito);
        }
    }

    protected virtual void AplicarEfeito(Collider[] colisores)
    {
        foreach (Collider col in colisores)
        {
            // Trigger colliders are skipped, and each qualifying collider found in range takes the
            // damage once.
            if (afetarInimigo && col.CompareTag("Inimigo") && !col.isTrigger)
            {
                col.GetComponent<VidaInimigo>().LevarDano(danoExplosao);
            }
            else if (afetarPlayer && col.CompareTag("Player") && !col.isTrigger)
            {
                col.GetComponent<VidaJogador>().LevarDano(danoExplosao);
            }
        }
    }

    protected virtual void OnExplosao(GameObject explosao) { }

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(1, 0, 0, 0.2f);
        Gizmos.DrawSphere(transform.position, alcanceExplosao);
    }
}
