/*
 * Cycles a speech bubble through its lines, each held for its duration, only while its own idioma
 * matches Opcoes; a language change stops or restarts the cycle.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Dialogo : MonoBehaviour
{
    public int idioma;
    public TextMeshPro texto;

    public string[] falas;
    public float[] duracoes;

    private int falaAtual;
    private int duracaoAtual;
    private Coroutine coroutine;

    private void Start()
    {
        Idioma.OnIdiomaAlterado += AtualizarIdioma;
       IniciarCoroutine();
    }

    private void IniciarCoroutine() {
        falaAtual = 0;
        duracaoAtual = 0;

        // With no lines, the modulo in Dialogar would divide by zero, so no coroutine starts.
        if(falas.Length > 0 && idioma == Opcoes.Instance.idioma){
            coroutine = StartCoroutine(Dialogar());
        }
    }

    public void AtualizarIdioma() {
        // Stops only when running in the wrong language; when stopped, a restart begins again at
        // the first line.
        if (coroutine != null && idioma != Opcoes.Instance.idioma) {
            StopCoroutine(coroutine);
            coroutine = null;
        } else if (coroutine == null) {
            IniciarCoroutine();
        }
    }

    IEnumerator Dialogar(){

        while(true){
            texto.text = falas[falaAtual];
            yield return new WaitForSeconds(duracoes[duracaoAtual]);
            // The two indices wrap independently: 3 lines and 2 durations pair as 0,1,0 then
            // 1,0,1.
            falaAtual = (falaAtual + 1) % falas.Length;
            duracaoAtual = (duracaoAtual + 1) % duracoes.Length;
        }
    }

    private void OnDestroy() {
        Idioma.OnIdiomaAlterado -= AtualizarIdioma;
    }
}
