using UnityEngine;

public class Pistola : ArmaFogo {

    private Light luzArma;
    private LineRenderer linhaTiro;
    private RaycastHit tiroHit;

    protected override void Awake() {
        base.Awake();
        luzArma = transform.GetComponent<Light>();
        linhaTiro = transform.GetComponent<LineRenderer>();
    }

    public override void Atacar() {
        estaAtacando = true;
        somArma.Play();

        if (Opcoes.Instance.screenShake == 1)
            EZCameraShake.CameraShaker.Instance.ShakeOnce(0.5f, 0.6f, 0.2f, 0.2f);

        // efeitos
        luzArma.enabled = true; // por a luz na arma
        linhaTiro.enabled = true; // habilitar o tiro
        linhaTiro.SetPosition(0, transform.position); // o tiro comeca na ponta da arma

        // raycast
        if (Physics.Raycast(tiroRay, out tiroHit, alcance, mascaraAtiravel)) {

            if (tiroHit.collider.CompareTag("Inimigo")) {
                // se o tiro acertar um inimigo, chamar o script de vida passando o dano e o RayCastHit
                tiroHit.collider.GetComponent<VidaInimigo>().LevarDano(dano, tiroHit);
            }

            // efeitos
            linhaTiro.SetPosition(1, tiroHit.point); // colocar o segundo ponto onde o tiro acertou
            Instantiate(hitParticle, tiroHit.point, Quaternion.LookRotation(tiroHit.normal));
        } else { // se nao acertar nada, colocar o final do tiro na maxima distancia de atirar

            // efeitos
            linhaTiro.SetPosition(1, tiroRay.origin + (tiroRay.direction * alcance)); // pra onde o raio foi
        }

        estaAtacando = false;
    }

    public override void DesabilitarEfeitos() {
        luzArma.enabled = false; // tirar a luz da arma
        linhaTiro.enabled = false; // desabilitar o tiro
    }
}
