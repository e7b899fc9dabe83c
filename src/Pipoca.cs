/*
 * Timed bomb that passes its transform to InimigoManager.SetPerseguindo on Start, then after
 * tempoExplodir seconds passes null and calls Explodir.
 */
using UnityEngine;

public class Pipoca : Explosivo {

    private float timer;
    private bool jaExplodiu;
    
    [Tooltip("Tempo ate que a bomba exploda depois de ativada")]
    public float tempoExplodir = 6.0f;

    private void Start() {
        InimigoManager.Instance.SetPerseguindo(transform);
    }

    
    private void Update() {
        if(!jaExplodiu) {
            timer = timer + Time.deltaTime;
            // jaExplodiu stops the timer afterwards, so Explodir runs only once.
            if(timer > tempoExplodir) {
                jaExplodiu = true;
                InimigoManager.Instance.SetPerseguindo(null);
                Explodir();
            }
        }
    }

}
