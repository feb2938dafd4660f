// Stands in for the Unity engine's UI text and audio mixer.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}
