using UnityEngine;

public class Inimigo : MonoBehaviour {

    // esses valores vao comecar aqui mas depois sera ajustado na hora de calcular a probabilidade no inimigo manager
    public float probabilidadeBase, probabilidadeMaxima;
    public int round; // inimigo so aparece a partir desta round

    private float probabilidadeAtual;
    private bool atingiuMaximo;


    public float probabilidade => probabilidadeAtual;

    // calcula a probabilidade considerando o aumento por fase
    public float CalcularProbabilidade(int roundAtual) {
        if (atingiuMaximo) return probabilidadeAtual;

        if (roundAtual >= round) {
            float probabilidade = (0.00005f * Mathf.Pow((roundAtual-round),3) + 0.05f * Mathf.Pow((roundAtual - round),2) 
                + 0.5f * (roundAtual-round) + probabilidadeBase); // curva polinomial
            if (probabilidade <= probabilidadeMaxima) {
                probabilidadeAtual = probabilidade;
            } else {
                atingiuMaximo = true;
                probabilidadeAtual = probabilidadeMaxima;
            }
            
        } else {
            probabilidadeAtual = 0.0f;
        }

        return probabilidadeAtual;
    }    

}
