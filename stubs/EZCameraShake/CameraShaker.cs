/*
 * Stand-in for the EZ Camera Shake package: CameraShaker.Instance.ShakeOnce records each shake it
 * is asked for; nothing is drawn.
 */
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShakeInstance
    {
        public float Magnitude, Roughness, FadeInDuration, FadeOutDuration;
    }

    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;

        /// <summary>The last shake asked for (the shaker's state; not the package's API).</summary>
        public CameraShakeInstance ultimoTremor;

        void Awake()
        {
            Instance = this;
        }

        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            ultimoTremor = new CameraShakeInstance { Magnitude = magnitude, Roughness = roughness, FadeInDuration = fadeInTime, FadeOutDuration = fadeOutTime };
            return ultimoTremor;
        }
    }
}
