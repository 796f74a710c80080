// Stand-in for the Post Processing Stack v2 (UnityEngine.Rendering.PostProcessing): volumes,
// profiles and effect settings keep the parameter values set on them; nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public class ParameterOverride<T>
    {
        public bool overrideState;
        public T value;

        public ParameterOverride() : this(default(T), false) { }

        public ParameterOverride(T value, bool overrideState)
        {
            this.value = value;
            this.overrideState = overrideState;
        }

        public void Override(T x)
        {
            overrideState = true;
            value = x;
        }
    }

    [Serializable] public sealed class FloatParameter : ParameterOverride<float> { }
    [Serializable] public sealed class Vector4Parameter : ParameterOverride<Vector4> { }
    [Serializable] public sealed class TextureParameter : ParameterOverride<Texture> { }

    /// <summary>
    /// Holds no parameters in this stub, whereas the package's base class carries an enabled
    /// parameter and an active flag.
    /// </summary>
    public class PostProcessEffectSettings : ScriptableObject
    {
    }

    public sealed class ColorGrading : PostProcessEffectSettings
    {
        public Vector4Parameter gamma = new Vector4Parameter { value = new Vector4(1f, 1f, 1f, 0f) };
        public TextureParameter ldrLut = new TextureParameter();
    }

    public sealed class DepthOfField : PostProcessEffectSettings
    {
        public FloatParameter focusDistance = new FloatParameter { value = 10f };
        public FloatParameter aperture = new FloatParameter { value = 5.6f };
    }

    public sealed class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            foreach (PostProcessEffectSettings s in settings)
            {
                if (s is T found)
                {
                    outSetting = found;
                    return true;
                }
            }
            outSetting = null;
            return false;
        }
    }

    public sealed class PostProcessVolume : MonoBehaviour
    {
        private PostProcessProfile m_Profile;

        // A volume's profile holds the effects the themes look up (color grading, depth of field).
        public PostProcessProfile profile
        {
            get
            {
                if (m_Profile == null)
                {
                    // A volume with no profile set gets a new profile that already holds one
                    // ColorGrading and one DepthOfField. In the Post Processing Stack, this getter
                    // creates an empty profile, or fills it with copies of the volume's shared
                    // profile's settings; it never adds effects of its own.
                    m_Profile = ScriptableObject.CreateInstance<PostProcessProfile>();
                    m_Profile.settings.Add(ScriptableObject.CreateInstance<ColorGrading>());
                    m_Profile.settings.Add(ScriptableObject.CreateInstance<DepthOfField>());
                }
                return m_Profile;
            }
            set { m_Profile = value; }
        }
    }
}
