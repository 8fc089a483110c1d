using UnityEngine;
using UnityEngine.UI;

public class FuseAnimationControl : MonoBehaviour
{
    private Animator anim;

    private BatteryRemoveScript moduleScript;
    private float animSpeed;

    private bool active;

    void Awake()
    {
        anim = GetComponent<Animator>();
        moduleScript = GetComponentInParent<BatteryRemoveScript>();
    }

    void Update()
    {
        // Speed is 4 minus the batteries left, so it rises as they are removed, e.g. 1 left plays
        // at 3.
        float totalLeft = moduleScript.BatteriesLeft;
        anim.SetFloat("animSpeed", 4 - totalLeft);
    }
}
