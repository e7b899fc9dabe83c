/*
 * Stand-in for the post-processing stack v1 runtime: the behaviour holds its profile; the profile's
 * vignette and colour grading models only keep their settings. Instantiating a profile copies its
 * models, as Unity copies the asset.
 */
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }

    public class PostProcessingProfile : ScriptableObject
    {
        public VignetteModel vignette = new VignetteModel();
        public ColorGradingModel colorGrading = new ColorGradingModel();

        internal override Object Clonar()
        {
            PostProcessingProfile copia = (PostProcessingProfile)base.Clonar();
            copia.vignette = new VignetteModel { enabled = vignette.enabled, settings = vignette.settings };
            copia.colorGrading = new ColorGradingModel { enabled = colorGrading.enabled, settings = colorGrading.settings };
            return copia;
        }
    }

    public abstract class PostProcessingModel
    {
        public bool enabled { get; set; }
    }

    public class VignetteModel : PostProcessingModel
    {
        public struct Settings
        {
            public float intensity;
            public float smoothness;
        }

        public Settings settings { get; set; }
    }

    public class ColorGradingModel : PostProcessingModel
    {
        public enum Tonemapper { None, ACES, Neutral }

        public struct TonemappingSettings { public Tonemapper tonemapper; }
        public struct BasicSettings { public float postExposure; }
        public struct ChannelMixerSettings { public Vector3 red, green, blue; }
        public struct LogWheelsSettings { public Color slope, power, offset; }
        public struct ColorWheelsSettings { public LogWheelsSettings log; }

        public struct Settings
        {
            public TonemappingSettings tonemapping;
            public BasicSettings basic;
            public ChannelMixerSettings channelMixer;
            public ColorWheelsSettings colorWheels;
        }

        public Settings settings { get; set; }
    }

    public static class GraphicsUtils
    {
        /// <summary>
        /// Destroys the object at once with DestroyImmediate, whereas the package's helper in a
        /// built player calls Object.Destroy, which removes the object only at the end of the
        /// frame.
        /// </summary>
        public static void Destroy(Object obj) => Object.DestroyImmediate(obj);
    }
}
