/*
 * On start, asks GameManager to readjust prices by reajuste, default 0.5.
 */
using UnityEngine;

public class RunaPromocao : MonoBehaviour
{
    public float reajuste = 0.5f;
    void Start()
    {
        GameManager.Instance.ReajustarPrecos(reajuste);
    }
}
