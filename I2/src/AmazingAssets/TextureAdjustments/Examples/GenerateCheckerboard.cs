/*
 * On Start, renders a checkerboard generator into a render texture, passing it a blank 512x512
 * texture. It copies the result into a repeating Texture2D and frees the generator, the render
 * texture and the input. It then sets the copy as the main texture of this renderer's material.
 */
using UnityEngine;

namespace AmazingAssets.TextureAdjustments.Examples
{
    public class GenerateCheckerboard : MonoBehaviour
    {
        public bool generateMipmaps = false;

        private Texture2D webCamTexture;

        void Start()
        {
            Texture2D inputTex = new Texture2D(512, 512);
            // Passed by ref for Render to fill in; it is released with ReleaseTemporary once
            // copied.
            RenderTexture rt = null;
            
            checkerBoard.Render(inputTex, ref rt);
            webCamTexture = rt.ToTexture2D(generateMipmaps);
            webCamTexture.wrapMode = TextureWrapMode.Repeat;

            checkerBoard.ReleaseResources();
            RenderTexture.ReleaseTemporary(rt);
            if (inputTex != null)
            {
                DestroyImmediate(inputTex);
            }

            // Renderer.material gives this renderer its own material instance, so other objects
            // sharing the material are unaffected.
            GetComponent<Renderer>().material.SetTexture("_MainTex", webCamTexture);
        }

        void OnDestroy()
        {
            DestroyImmediate(webCamTexture);
        }

        public TextureAdjustments_Checkerboard checkerBoard = new TextureAdjustments_Checkerboard(true);
    }
}
