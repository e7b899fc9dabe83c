/*
 * On start, passes fator, default 2, with true to Score.SetMultiplicador.
 */
using UnityEngine;

public class RunaPontos : MonoBehaviour
{
    public int fator = 2;
    void Start()
    {
        Score.SetMultiplicador(fator, true);
    }
}
