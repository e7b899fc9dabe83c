/*
 * Opens a barrier during a match. Buying it hands one region's spawn points to InimigoManager.
 * Awake collects the spawn points of the main region and of an optional alternative region.
 * Comprar picks the alternative only when the alternative barrier object is still active. Opening
 * moves the barrier out of the scene, logs an analytics event, and deactivates the object three
 * seconds later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class Bloqueio : ItemPartida
{
    [Header("Spawn")]
    [Tooltip("Parent dos pontos de spawn da regiao")]
    public Transform regiao;

    public bool checarAlternativo;
    [Tooltip("Caso esteja ativado, liberar regiao alternativa")]
    public GameObject bloqueioAlternativo;
    [Tooltip("Parent dos pontos de spawn da regiao alternativa")]
    public Transform regiaoAlternativa;
    private Transform[] pontosSpawnRegiao;
    private Transform[] pontosSpawnAlternativo;

    private InimigoManager inimigoManager;

    protected override void Awake()
    {
        base.Awake();
        // The manager is found by tag, so the scene must contain an object tagged InimigoManager
        // with that component.
        inimigoManager = GameObject.FindGameObjectWithTag("InimigoManager").GetComponent<InimigoManager>();

        // Pegar os pontos de spawn da area
        if (regiao != null)
        {
            // Child 0 of the region is skipped. A region with 4 children gives 3 spawn points,
            // from children 1 to 3.
            pontosSpawnRegiao = new Transform[regiao.childCount - 1];
            for (int i = 0; i < pontosSpawnRegiao.Length; i++)
            {
                pontosSpawnRegiao[i] = regiao.GetChild(i + 1);
            }
        }

        // Pegar os pontos de spawn da area alternativa
        if (regiaoAlternativa != null)
        {
            pontosSpawnAlternativo = new Transform[regiaoAlternativa.childCount - 1];
            for (int i = 0; i < pontosSpawnAlternativo.Length; i++)
            {
                pontosSpawnAlternativo[i] = regiaoAlternativa.GetChild(i + 1);
            }
        }
    }

    public override void Comprar()
    {
        // Caso o alternativo esteja ativado, alterar o SpawnManager
        if (checarAlternativo && bloqueioAlternativo.activeInHierarchy)
        {
            LiberarPassagem(pontosSpawnAlternativo);
        }
        else
        {
            LiberarPassagem(pontosSpawnRegiao);
        }
    }

    private void LiberarPassagem(Transform[] pontosSpawn)
    {
        // The object is moved rather than deactivated here. Deactivating it would stop the
        // purchase sound that TentarComprar has just started on this object's AudioSource.
        transform.position = new Vector3(0, -50, 0);
        inimigoManager.AddSpawns(pontosSpawn);
        // Invoked by name, so renaming Desativar silently stops the deactivation.
        Invoke("Desativar", 3f);

        Analytics.CustomEvent("BloqueioLiberado", new Dictionary<string, object>()
        {
            {"nome", gameObject.name },
            {"round", RoundManager.Instance.roundAtual },
            {"mapa", GameManager.Instance.nomeMapa }
        });
    }

    private void Desativar()
    {
        gameObject.SetActive(false);
    }
}
