// Stand-in for the packages the game uses besides the engine: Unity UI, TextMeshPro, URP's Light2D and
// Feel's MMFeedbacks. Plain fields; a feedback prints that it played. Not the packages' code.
namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value, maxValue;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Component
    {
        public float intensity = 1, pointLightOuterAngle, pointLightInnerAngle, pointLightOuterRadius, pointLightInnerRadius;
    }
}

namespace MoreMountains.Feedbacks
{
    public class MMFeedbacks : UnityEngine.Component
    {
        public void PlayFeedbacks() => UnityEngine.Debug.Log("Feedback played on " + gameObject.name);
    }
}
