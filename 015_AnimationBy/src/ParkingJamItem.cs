/*
 * Holds per-item settings (id, type, alignment, a list of ints and a linked item) and a type
 * extension under which only FourDirect items can move. ParkingJamItem takes its config in Create,
 * which builds the mesh, and Create must run before any move or removal because those read the
 * config's MoveSpeed. FailMoving marks the item removed and drives it forward with a shape-chosen
 * animation, while ApplyRemove lifts it upward. Both end by hiding the object, and Initialize
 * undoes their physics changes.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UniRx;
using UnityEngine;

[System.Serializable]
public class ParkingJamItemSettings
{
    public enum Align
    {
        Horizontal,
        Vertical
    }

    [SerializeField] private int m_id = -1;
    [SerializeField] private ParkingJamItemType m_type = ParkingJamItemType.Horizontal;
    [SerializeField] private Align m_align = Align.Horizontal;
    [SerializeField] private List<int> m_items = new List<int>();
    [SerializeField] ParkingJamItem m_item;
    public ParkingJamItem Item { get => m_item; set => m_item = value; }
    
    public ParkingJamItemType Type => m_type;
    public Align ItemAlign { get => m_align; }
    public List<int> Items { get => m_items; }

}

public static class ParkingJamItemTypeExt
{
    /// <summary>
    /// Every type other than FourDirect, SixDirect included, gives false.
    /// </summary>
    public static bool CanMove(this ParkingJamItemType _this)
    {
        return _this == ParkingJamItemType.FourDirect;
    }
}

public class
    ParkingJamItem : MonoBehaviour
{
    /// <summary>
    /// Set true only by FailMoving and cleared by Initialize; ApplyRemove and ForceRemove leave it
    /// unchanged.
    /// </summary>
    public bool IsRemoved{ get; private set;} = false;    

    [SerializeField] private GameObject m_mesh;
    [SerializeField] private Animator m_animator;
    [SerializeField] private Rigidbody m_rigidbody;
    [SerializeField] private ParkingJamItemConfig m_config;

    public GameObject Mesh => m_mesh;
    public ParkingJamItemConfig Config => m_config;

    #region API

    /// <summary>
    /// Keeps the config and builds the mesh from the prototype as long as the item's shape (one cell
    /// when it has none), else from the first.
    /// </summary>
    public void Create(ParkingJamItemConfig config)
    {
        m_config = config;
        // A shape with three cells gives length 3; an empty shape gives Max(1, 0) = 1, and a null
        // shape also gives 1.
        int length = config.TargetShape != null ? Math.Max(1, config.TargetShape.RShape.Count) : 1;
        // Find returns null when no prototype has that length, so the list needs at least one
        // entry for the fallback.
        var protatype = config.Protatypes.Find(p => p.Length == length) ?? config.Protatypes[0];
        Instantiate(protatype.Item, m_mesh.transform);
        m_mesh.transform.localPosition = Vector3.zero;
    }

    /// <summary>The item stands in its cell again, shown, its body held by the scene.</summary>
    public void Initialize()
    {
        // Reverses the kinematic, no-collision and hidden states that Move and ApplyRemove leave
        // behind.
        IsRemoved = false;
        m_rigidbody.isKinematic = false;
        m_rigidbody.detectCollisions = true;
        gameObject.SetActive(true);
    }

    

    public void FailMoving()
    {
        // The flag is raised before the item drives off, so it already reads as removed while the
        // tween runs.
        IsRemoved = true;
        Move();
    }

    public void ApplyRemove()
    {
        // Physics is switched off so the lift is not pushed back or blocked by other bodies.
        m_rigidbody.isKinematic = true;
        m_rigidbody.detectCollisions = false;
        // Rises 30 units in 6 / MoveSpeed seconds, e.g. 2 s at MoveSpeed 3, and is then hidden.
        gameObject.transform.DOBlendableMoveBy(Vector3.up * 30, 6 / m_config.MoveSpeed).OnComplete(
            delegate { gameObject.SetActive(false); });
    }

    public void ForceRemove()
    {
        gameObject.SetActive(false);
    }

    #endregion

    private void Move()
    {
        var rigidbody = m_rigidbody;
        if (rigidbody != null)
            rigidbody.isKinematic = true;
        
        var config = m_config;
        var parkingItemType = m_config.Type;
        // SixDirect items whose shape holds both (0,1) and (0,-1) get pj_run_2; otherwise both
        // (1,0) and (-1,0) give pj_run_3. The vertical pair wins when both pairs are present.
        var key = "pj_run";
        if (parkingItemType == ParkingJamItemType.SixDirect)
        {
            var shape = config.TargetShape;
            if (shape != null)
            {
                if (shape.RShape.Contains(new Vector2Int(0, 1))
                    && shape.RShape.Contains(new Vector2Int(0, -1)))
                    key = "pj_run_2";
                else if (shape.RShape.Contains(new Vector2Int(1, 0))
                         && shape.RShape.Contains(new Vector2Int(-1, 0)))
                    key = "pj_run_3";
            }
        }
        m_animator.SetTrigger(key);
        // The target is 10 units along the item's facing, expressed in parent space.
        var smoothPosition = transform.localPosition + transform.localRotation * Vector3.forward * 10f;

        // Linear over 4.5 / MoveSpeed seconds, e.g. 3 s at MoveSpeed 1.5, then the object is
        // hidden.
        gameObject.transform.DOLocalMove(smoothPosition, 4.5f / m_config.MoveSpeed)
            .SetEase(Ease.Linear).OnComplete(delegate { gameObject.SetActive(false); });
    }
}
