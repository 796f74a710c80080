/*
 * On Start, renders a gradient-noise generator into a render texture, passing it a blank 512x512
 * texture. It copies the result into a repeating Texture2D, frees the generator, the render
 * texture and the input, then sets the copy as the material's main texture.
 */
using UnityEngine;

namespace AmazingAssets.TextureAdjustments.Examples
{
    public class AnimateGradientNoise : MonoBehaviour
    {
        public bool generateMipmaps = false;

        private Texture2D webCamTexture;

        void Start()
        {
            Texture2D inputTex = new Texture2D(512, 512);
            // Passed by ref for Render to fill in; it is released with ReleaseTemporary once
            // copied.
            RenderTexture rt = null;
            
            noise.Render(inputTex, ref rt);
            webCamTexture = rt.ToTexture2D(generateMipmaps);
            webCamTexture.wrapMode = TextureWrapMode.Repeat;

            noise.ReleaseResources();

            RenderTexture.ReleaseTemporary(rt);
            if (inputTex != null)
            {
                DestroyImmediate(inputTex);
            }

            GetComponent<Renderer>().material.SetTexture("_MainTex", webCamTexture);
        }

        void OnDestroy()
        {
            // The copy made in Start belongs to this component, so it is destroyed here.
            DestroyImmediate(webCamTexture);
        }

        public TextureAdjustments_NoiseGradient noise = new TextureAdjustments_NoiseGradient(true);
    }
}
