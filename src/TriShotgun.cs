using UnityEngine;

public class TriShotgun : ArmaFogo {
    
    private Light luzArma;
    private LineRenderer linhaTiro1, linhaTiro2, linhaTiro3;
    
    // cano do meio eh no transform, como tem script de arma ele acha automatico, o transform influencia
    // na posicao do raycast, entao ele atira reto
    public Transform pontaArma2; 
    public Transform pontaArma3; 

    private Ray tiroShotgun; // a partir dos RayCast dos outros canos

    private RaycastHit tiroHit;
    
    protected override void Awake() {
        base.Awake();
            luzArma = transform.GetComponent<Light>();
            linhaTiro1 = transform.GetComponent<LineRenderer>();
            linhaTiro2 = pontaArma2.GetComponent<LineRenderer>();
            linhaTiro3 = pontaArma3.GetComponent<LineRenderer>();
    }
    
    public override void Atacar() {
        estaAtacando = true;
        somArma.Play();

        if (Opcoes.Instance.screenShake == 1)
            EZCameraShake.CameraShaker.Instance.ShakeOnce(0.5f, 1.0f, 0.2f, 0.2f);
        
        luzArma.enabled = true; // por a luz na arma

        Atirar(linhaTiro1, Quaternion.identity);
        Atirar(linhaTiro2, Quaternion.AngleAxis(-10.0f, new Vector3(0, 1, 0))); // girar 10 graus para a esquerda
        Atirar(linhaTiro3, Quaternion.AngleAxis(10.0f, new Vector3(0, 1, 0))); // girar 10 graus pra direita

        estaAtacando = false;
    }

    private void Atirar(LineRenderer linhaTiro, Quaternion offsetAngulo) {
        linhaTiro.enabled = true; // habilitar o tiro
        linhaTiro.SetPosition(0, linhaTiro.transform.position); // o tiro comeca na ponta da arma
        
        // mudar a direcao do tiroRay a partir do offset / mudar tiroRay para cada ponta e tiroShotgun
        tiroShotgun = tiroRay; // tiroRay eh base para o desenhar do ray
        tiroShotgun.origin = linhaTiro.transform.position; // mudar ponto de origem para ponta da arma 1, 2 ou 3
        tiroShotgun.direction = offsetAngulo * tiroRay.direction;

        // raycast
        if (Physics.Raycast(tiroShotgun, out tiroHit, alcance, mascaraAtiravel)) {

            if (tiroHit.collider.CompareTag("Inimigo")) {
                // se o tiro acertar um inimigo, chamar o script de vida passando o dano e o RayCastHit
                tiroHit.collider.GetComponent<VidaInimigo>().LevarDano(dano, tiroHit);
            }

            // efeitos
            linhaTiro.SetPosition(1, tiroHit.point); // colocar o segundo ponto onde o tiro acertou
            Instantiate(hitParticle, tiroHit.point, Quaternion.identity);
            
        } else { // se nao acertar nada, colocar o final do tiro na maxima distancia de atirar

            // efeitos
            linhaTiro.SetPosition(1, tiroShotgun.origin + (tiroShotgun.direction * alcance)); // pra onde o raio foi
        }

    }
    
    public override void DesabilitarEfeitos() {
        luzArma.enabled = false; // tirar a luz da arma
        // desativar os tres tiros
        linhaTiro1.enabled = false; 
        linhaTiro2.enabled = false; 
        linhaTiro3.enabled = false; 
    }
}
