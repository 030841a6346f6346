using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.miralio.sdkminigame
{
    public class SupportManager : MonoBehaviour
    {
        public delegate void OnSupportReturnTextureListener(Texture2D texture);

        public OnSupportReturnTextureListener shareScreenshot_Texture;

        public void Screenshot()
        {
            StartCoroutine(Take_a_screenshot());
        }

        /// <summary>
        /// Waits for the end of the frame because ReadPixels copies the current render target,
        /// which holds the finished frame only after rendering.
        /// </summary>
        IEnumerator Take_a_screenshot()
        {
            // We should only read the screen buffer after rendering is complete
            yield return new WaitForEndOfFrame();

            // Create a texture the size of the screen, RGB24 format
            Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            // Read screen contents into the texture
            tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            // Apply uploads the pixels so listeners that display tex see them. EncodeToPNG alone
            // does not need it.
            tex.Apply();
            // Encode texture into PNG
            SDKManager.instance.binaryImageNearest = tex.EncodeToPNG();
            // A listener is optional because the PNG bytes are stored either way. The texture is
            // handed over, or destroyed here when no listener takes it.
            if (shareScreenshot_Texture != null)
            {
                shareScreenshot_Texture(tex);
            }
            else
            {
                Destroy(tex);
            }
        }

        public void ScreenshotByYourCamera(Camera camera)
        {
            StartCoroutine(Take_a_screenshotByYourCamera(camera));
        }
        IEnumerator Take_a_screenshotByYourCamera(Camera camera)
        {
            // We should only read the screen buffer after rendering is complete
            yield return new WaitForEndOfFrame();

            Debug.Log(camera.gameObject.name);
            // Screen-sized with a 24-bit depth buffer, so the Rect below covers the whole target.
            RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 24);
            camera.targetTexture = rt;
            Texture2D screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            camera.Render();
            // ReadPixels reads from RenderTexture.active, so rt must be made active after Render
            // and before the read.
            RenderTexture.active = rt;
            screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            screenShot.Apply();
            // Both references are cleared before Destroy so the camera draws to the screen again
            // and nothing points at the released target.
            camera.targetTexture = null;
            RenderTexture.active = null;
            Destroy(rt);
            // Encode texture into PNG
            SDKManager.instance.binaryImageNearest = screenShot.EncodeToPNG();
            if (shareScreenshot_Texture != null)
            {
                shareScreenshot_Texture(screenShot);
            }
            else
            {
                Destroy(screenShot);
            }
        }
    }

}
