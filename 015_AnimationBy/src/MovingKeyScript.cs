using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class MovingKeyScript : GameModeModule
{
    #region Serialize fields

    [SerializeField] private MovingKeyObject m_key;

    [SerializeField] private List<Rod> m_rods;
    [SerializeField] private List<FocusSettings> m_focusSettings;

    [SerializeField] private float m_successTreshold;

    [SerializeField] private Color m_indicatorDefaultColor;
    [SerializeField] private Color m_indicatorSuccessColor;
    
    #endregion

    #region Variables
    
    private FocusSettings CurrentFocusSettings => m_focusSettings.FirstOrDefault(x => x.Equals(m_key.FocusPoint));
    private Collider m_rootCollider;

    private bool m_focused;
    private BombInfo m_parent;
    private FocusSettings m_currentFocusSettings;

    private bool m_isFirstFocus;
    
    #endregion

    #region Initialization

    protected override void Awake()
    {
        CreateInteractionArray();
        foreach (var rod in m_rods)
            rod.Init();

        m_rootCollider = root.GetComponentInChildren<Collider>();

        ResetFocus();
    }
    
    #endregion

    #region Private methods

    private void CreateInteractionArray()
    {
        var array = new int[m_rods.Count];
        
        for(var i = 0; i < m_rods.Count; i++)
            array[i] = 0;

        m_key.SetInteractionArray(array);
    }

    private void ResetFocus()
    {
        m_parent = null;
        m_currentFocusSettings = null;
        m_focused = false;

        m_isFirstFocus = true;
    }
    
    #endregion

    #region Public methods

    public override void Update()
    {
        #region CHEATS

#if !DISABLE_DEBUG_STUFF
        if (Input.GetKeyDown(KeyCode.LeftControl))
        {
            foreach(var rod in m_rods)
                rod.SetIndicatorColor(m_indicatorSuccessColor);
        }

        if (Input.GetKeyUp(KeyCode.LeftControl))
        {
            foreach(var rod in m_rods)
                rod.SetIndicatorColor(m_indicatorDefaultColor);
        }
#endif
        #endregion

        // The key brought to its end opens the lock.
        if (!completed && Vector3.Distance(m_key.Position, m_key.To) <= m_successTreshold)
            TryCompleteModule();

        if (!m_focused)
        {
            if (Input.GetMouseButtonDown(0))
            {
                var hit = Physics.Raycast(m_mainCamera.ScreenPointToRay(Input.mousePosition), out var hitInfo, m_mainCamera.farClipPlane, rayLayer);
                if (hit)
                {
                    var parent = hitInfo.collider.GetComponentInParent<BombInfo>();

                    if (parent != null)
                    {
                        var xOffset = parent.item.dimension.x * 0.25f;
                        var xOffset2 = 0.625f + parent.item.dimension.x * 0.25f;
                        var zOffset = parent.item.dimension.z * 0.25f;
                        var zOffset2 = 0.625f + parent.item.dimension.z * 0.25f;

                        foreach (var focusSetting in m_focusSettings)
                        {
                            var offset = root.transform.InverseTransformPoint(focusSetting.halfCylinder.transform.position);
                            offset.y = 0;

                            var maxOffsetX = 0.625f - xOffset;
                            var minOffsetX = 0.625f - xOffset2;
                            var maxOffsetZ = 0.625f - zOffset;
                            var minOffsetZ = 0.625f - zOffset2;
                            var max = Mathf.Max(maxOffsetX, maxOffsetZ);
                            var min = Mathf.Min(minOffsetX, minOffsetZ);
                            if (offset.x <= max && offset.x >= min && offset.z <= max && offset.z >= min)
                            {
                                foreach (var rod in m_rods)
                                    rod.SetIndicatorColor(m_indicatorSuccessColor);
                                m_currentFocusSettings = focusSetting;

                                m_parent = parent;
                                SetFocusState(true);
                            }
                        }
                    }
                }
            }
        }
    }

    protected override void OnStartRotateAndZoomProcess()
    {
        OnZoomProgress(0);

        m_rootCollider.enabled = false;
    }

    protected override void OnEndRotateAndZoomProcess()
    {
        OnZoomProgress(zoomMaxProgress);
        
        m_rootCollider.enabled = true;
    }

    protected override void OnZoomProgress(float progress)
    {
        SetAlphaHalfCylinder(1f - progress * 2);
    }

    private void SetAlphaHalfCylinder(float targetAlpha)
    {
        foreach (var halfCylinder in from x in m_focusSettings 
            let halfCylinder = x.halfCylinder 
            let material = halfCylinder.material 
            let mainColor = material.color 
            where mainColor.a != targetAlpha 
            select halfCylinder)
        {
            var material = halfCylinder.material;
            var mainColor = material.color;
            var targetColor = new Color(mainColor.r, mainColor.g, mainColor.b, targetAlpha);
            halfCylinder.material.DOColor(targetColor, zoomDuration).OnComplete(() =>
            {
                halfCylinder.enabled = targetColor.a > 0;
            });
        }
    }
    
    private void SetFocusState(bool isFocus)
    {
        m_focused = isFocus;
        if (!isFocus)
        {
            foreach (var rod in m_rods)
                rod.SetIndicatorColor(m_indicatorDefaultColor);

            ResetFocus();

            var array = new int[m_rods.Count];

            for (var i = 0; i < array.Length; i++)
                array[i] = 0;
            
            m_key.SetInteractionArray(array);
        }
    }

    #endregion

    #region Editor functions

    private void OnDrawGizmos()
    {
#if UNITY_EDITOR && !STOP_MAGIC
        if (m_rootCollider != null)
        {
            root.transform.localPosition = Vector3.up * .2f;
        }
        else
        {
            if (m_focusSettings != null)
            {
                foreach (var settings in m_focusSettings)
                {
                    settings.halfCylinder.transform.localEulerAngles = new Vector3(90, 0, 2.5f);
                    settings.halfCylinder.transform.localPosition = new Vector3(.625f, .05f, -.625f) * 0.5f;
                }
            }

            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = Vector3.zero;
        }
#endif
    }

    [System.Serializable]
    public class Rod
    {
        public GameObject root;
        public Transform indicator;
        
        private float m_offset;
        private Vector3 m_initPosition;

        private Renderer m_indicatorRenderer;

        #region Public methods

        public void Init()
        {
            m_initPosition = indicator.localPosition;
            m_indicatorRenderer = indicator.GetComponent<Renderer>();
        }

        public void SetIndicatorColor(Color color)
        {
            m_indicatorRenderer.material.color = color;
        }
        
        public void RefreshPosition()
        {
            indicator.localPosition = new Vector3(m_initPosition.x, m_initPosition.y, m_offset);
        }

        #endregion
    }

    [System.Serializable]
    public class FocusSettings
    {
        public Renderer halfCylinder;
    }

    #endregion
}
