/*
 * Post-process that overlays a mask of highlighted renderers onto the camera image. While
 * BlinkingObjects is non-empty, OnRenderImage builds a command buffer once; it draws each
 * DrawRenderer on the RenderTextureMask layer into a black-cleared temporary texture and publishes
 * it as the global _MaskTex. From the end of that frame on, the image is blitted through a copy of
 * finalMaterial. When the array is empty or the component is disabled, the buffer is removed and
 * the image passes through unchanged.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
 
[ExecuteInEditMode]
public class CameraBlinkingObjects : MonoBehaviour, IBlinkEnable
{
    /// <summary>
    /// Shared by all instances and filled in Awake; both stay -1 until then.
    /// </summary>
    private static int RenderTextureMask = -1;
    private static int MaskTexPropertyID = -1;

    [SerializeField]
    private Material maskMaterial;

    [SerializeField]
    private Material finalMaterial;

    private Camera camera;
    private CommandBuffer commandBuffer;

    private BlinkingObject[] blinkingObjects;
    public BlinkingObject[] BlinkingObjects { get => blinkingObjects; set => blinkingObjects = value; }

    private bool useFinalMaterialForBlitting;
    private Material newFinalMaterial;
    private List<Material> m_createdMaterials;
    public Material FinalMaterial { get => newFinalMaterial; set => newFinalMaterial = value; }
    /// <summary>
    /// The array only switches the effect on; which objects are drawn is decided by DrawRenderer
    /// components and their layer.
    /// </summary>
    private bool HasBlinkingObjects { get { return blinkingObjects != null && blinkingObjects.Length > 0; } }
    public bool IsEnable { get => enabled; }

    [ContextMenu("DisableDepth")]
    private void DisableDepth()
    {
        GetComponent<Camera>().depthTextureMode = DepthTextureMode.None;
    }

    private void Awake()
    {
        MaskTexPropertyID = Shader.PropertyToID("_MaskTex");
        RenderTextureMask = LayerMask.GetMask("RenderTextureMask");
        camera = GetComponent<Camera>();
        newFinalMaterial = new Material(finalMaterial);
        m_createdMaterials = new List<Material>();
    }

    private void OnDestroy()
    {
        for (int i = 0; i < m_createdMaterials.Count; i++)
        {
            if (m_createdMaterials[i] != null)
                DestroyImmediate(m_createdMaterials[i]);
        }
    }

    private void OnDisable()
    {
        RemoveCommandBuffer();
    }
    public void SetPostEffectEnabled(bool isEnable)
    {
        if (isEnable)
            enabled = true;
        else
            DOVirtual.DelayedCall(0.5f, () => enabled = false);

    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (!HasBlinkingObjects)
        {
            this.RemoveCommandBuffer();
            Graphics.Blit(source, destination);
            return;
        }

        // The buffer is built once per activation, so DrawRenderer objects added later are drawn
        // only after it is removed and rebuilt.
        if (commandBuffer == null)
        {
            useFinalMaterialForBlitting = false;
            StartCoroutine(UseFinalMaterialForBlitting());
            this.SetCommandBuffer();
        }

        if (useFinalMaterialForBlitting)
            Graphics.Blit(source, destination, newFinalMaterial, 0 + ((int)QualitySettings.activeColorSpace));
        else
            Graphics.Blit(source, destination);
    }

    private void SetCommandBuffer()
    {
        RemoveCommandBuffer();

        commandBuffer = new CommandBuffer() { name = "RenderEffect" };
        int maskTexShaderID = Shader.PropertyToID("_MaskTex");

        // Width and height of -1 give a texture at the camera's full pixel size.
        commandBuffer.GetTemporaryRT(maskTexShaderID, -1, -1, 0, FilterMode.Bilinear, RenderTextureFormat.Default, RenderTextureReadWrite.Default);
        commandBuffer.SetRenderTarget(maskTexShaderID, 0, CubemapFace.Unknown);
        // Clears color to black and leaves depth, so pixels without a drawn renderer stay black in
        // the mask.
        commandBuffer.ClearRenderTarget(false, true, Color.black, 0);


        DrawRenderer[] renderers = GameObject.FindObjectsOfType<DrawRenderer>();
        if (renderers != null)
        {
            foreach (DrawRenderer renderer in renderers)
            {
                // An object on layer 8 gives 1 << 8 = 256 and passes only if that bit is set in
                // the mask.
                if (((1 << renderer.gameObject.layer) & RenderTextureMask) != 0)
                {
                    if (renderer.Renderer != null)
                    {
                        // create custom hightlight material if needed
                        if (null == renderer.Material)
                        {
                            // The copy takes the source's properties, main texture and color, and
                            // is kept in m_createdMaterials so OnDestroy can destroy it.
                            renderer.Material = new Material(maskMaterial);
                            renderer.Material.CopyPropertiesFromMaterial(renderer.Renderer.sharedMaterial);
                            renderer.Material.mainTexture = renderer.Renderer.sharedMaterial.mainTexture;
                            renderer.Material.color = renderer.Renderer.sharedMaterial.color;
                            m_createdMaterials.Add(renderer.Material);
                        }

                        commandBuffer.DrawRenderer(renderer.Renderer, renderer.Material);
                    }
                }
            }
        }

        commandBuffer.SetGlobalTexture(MaskTexPropertyID, maskTexShaderID);

        commandBuffer.ReleaseTemporaryRT(maskTexShaderID);
        camera.AddCommandBuffer(CameraEvent.AfterEverything, commandBuffer);
    }

    private void RemoveCommandBuffer()
    {
        if (commandBuffer != null)
        {
            commandBuffer.Clear();
            camera.RemoveCommandBuffer(CameraEvent.AfterEverything, commandBuffer);
        }

        commandBuffer = null;
    }

    private IEnumerator UseFinalMaterialForBlitting()
    {
        yield return new WaitForEndOfFrame();
        useFinalMaterialForBlitting = true;
    }
}
