/*
 * Randomises the AudioSource pitch once in Awake within range of its set value: a pitch of 1 with
 * range 0.1 gives 0.9 to 1.1.
 */
using UnityEngine;

public class VariacaoPitch : MonoBehaviour
{
    public float range = 0.1f;

    private void Awake()
    {
        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.pitch = Random.Range(audioSource.pitch - range, audioSource.pitch + range);
    }
}
