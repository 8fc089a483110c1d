/*
 * Editor tool that renders the attached camera and saves the result as a PNG with alpha under the
 * project's data folder, at the screen size multiplied by m_scale.
 */
using System.IO;
using Sirenix.OdinInspector;
using UnityEngine;

 
public class TransparentScreenshoter : MonoBehaviour
{
    [SerializeField]
    private int m_scale;

    [ContextMenu("MakeScreenshot")]
    [Button("MakeScreenshot", ButtonSizes.Medium, AlignmentMode = AlignmentMode.Center)]
    public string MakeScreenshot(string fileName = "Screenshot.png")
    {
        // With m_scale 2 on a 1920×1080 screen, 3840×2160 pixels are read.
        SimpleCaptureTransparentScreenshot(GetComponent<Camera>(), Screen.width * m_scale, Screen.height * m_scale, Path.Combine(Application.dataPath, fileName));

        return "Success";
    }

    private static void SimpleCaptureTransparentScreenshot(Camera cam, int width, int height, string path)
    {
        var currentRT = RenderTexture.active;
        RenderTexture.active = cam.targetTexture;

        cam.Render();

        Texture2D image = new Texture2D(width, height, TextureFormat.ARGB32, false);
        image.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        image.Apply();
        // The previously active render texture is restored before encoding, so later rendering
        // targets what it did before.
        RenderTexture.active = currentRT;

        var bytes = image.EncodeToPNG();
        Destroy(image);

        File.WriteAllBytes(path, bytes);
    }
}
