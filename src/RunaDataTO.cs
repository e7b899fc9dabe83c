/*
 * An inventory entry holding a rune, its count and its slot. The setters and parameterless
 * constructor let JsonMapper rebuild it.
 */
using UnityEngine;

public class RunaDataTO
{
    public RunaDataTO(Runa runa, int quantidade, int slot)
    {
        Runa = runa;
        Quantidade = quantidade;
        Slot = slot;
    }
    public RunaDataTO () { }

    public Runa Runa { get; set; }
    public int Quantidade { get; set; }
    public int Slot { get; set; }
}
