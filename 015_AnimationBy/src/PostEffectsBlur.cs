using UnityEngine;
using System.Collections;

public class PostEffectsBlur : MonoBehaviour {
    public float DownSampleCoeff { get { return m_DownSampleCoeff; } }
    protected Material DownsampleMaterial
    {
        get
        {
            if (m_DownsampleMaterial == null)
            {
                m_DownsampleMaterial = new Material(m_DownsampleMatShader);
            }
            return m_DownsampleMaterial;
        }
    }
    protected Material BlurMaterial
    {
        get
        {
            if (m_BlurMaterial == null)
            {
                m_BlurMaterial = new Material(m_BlurMatShader);
            }
            return m_BlurMaterial;
        }
    }
    static Material m_DownsampleMaterial;
    static Material m_BlurMaterial;

    [Header("Blur settings")]
    [SerializeField] protected float m_DownSampleCoeff = 256;
    [SerializeField] protected Shader m_DownsampleMatShader;
    [Header("Blur")]
    [SerializeField] protected Shader m_BlurMatShader;
    [SerializeField] protected float m_BlurSpread = 1.0f;
    [SerializeField] protected bool m_IsActiveBlur = false;
    Coroutine m_SetupBlurCoroutine = null;

    protected void Start()
    {
        BlurMaterial.SetInt("_Active", 1);
    }

    protected void OnDisable()
    {
#if !UNITY_EDITOR
        if (m_DownsampleMaterial != null)
            DestroyImmediate(m_DownsampleMaterial);
        if (m_BlurMaterial != null)
            DestroyImmediate(m_BlurMaterial);
#endif
    }

    public void SetupBlur(bool IsActiveBlur, float downSampleCoeff)
    {
        m_IsActiveBlur = IsActiveBlur;
        m_DownSampleCoeff = downSampleCoeff;
    }

    public void SetupBlur(bool IsActiveBlur, float downSampleCoeff, float duration, float delay = 0)
    {
        if (m_SetupBlurCoroutine != null)
        {
            StopCoroutine(m_SetupBlurCoroutine);
        }
        m_SetupBlurCoroutine = StartCoroutine(SetupBlurCoroutine(IsActiveBlur, downSampleCoeff, duration, delay));
    }

    IEnumerator SetupBlurCoroutine(bool IsActiveBlur, float downSampleCoeff, float duration, float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        m_IsActiveBlur = IsActiveBlur;
        m_DownSampleCoeff = downSampleCoeff;
        yield return new WaitForSeconds(duration);
        m_IsActiveBlur = !IsActiveBlur;
        m_DownSampleCoeff = downSampleCoeff;
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        DownsampleMaterial.shader = m_DownsampleMatShader;
        BlurMaterial.shader = m_BlurMatShader;

        RenderTexture buffer = RenderTexture.GetTemporary(source.width, source.height, 0);

        //passThrough
        Graphics.Blit(source, destination);


        if (m_IsActiveBlur)
        {
            //downsample
            Graphics.Blit(destination, buffer, DownsampleMaterial);
            DownsampleMaterial.SetFloat("_DownSampleCoeff", m_DownSampleCoeff);

            //blur
            FourTapCone(buffer, destination, m_BlurSpread);


            DownsampleMaterial.SetFloat("_DownSampleCoeff", 4);
        }

        RenderTexture.ReleaseTemporary(buffer);
    }

    public void FourTapCone(RenderTexture source, RenderTexture dest, float step)
    {
        DownSample4x(source, dest);
    }

    //Creates a small Diffused Texture
    void DownSample4x(RenderTexture source, RenderTexture dest)
    {
        Graphics.Blit(source, dest, DownsampleMaterial);
    }
}
