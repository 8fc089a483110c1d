using UnityEngine;
using UnityEngine.UI;

public class FuseAnimationControl : MonoBehaviour
{
    private Animator anim;

    private RemovablePartsScripts moduleScript;
    private float animSpeed;

    private bool active;

    void Awake()
    {
        anim = GetComponent<Animator>();
        moduleScript = GetComponentInParent<RemovablePartsScripts>();
    }

    void Update()
    {
        // Speed is 4 minus the summed battery values, so it rises as the sum falls, e.g. a sum of
        // 1 plays at 3.
        float totalLeft = moduleScript.battery + moduleScript.battery2 + moduleScript.battery3 + moduleScript.battery4;
        anim.SetFloat("animSpeed", 4 - totalLeft);
    }
}
