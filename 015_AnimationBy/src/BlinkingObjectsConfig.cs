/*
 * Designer-editable asset, creatable from the Assets menu, holding the three blinking timings in
 * seconds and the material for the camera blinking effect, exposed as read-only properties.
 */
using UnityEngine;
 
[CreateAssetMenu()]
public class BlinkingObjectsConfig : ScriptableObject 
{
    [SerializeField]
    private float blinkingRestartTime;

    [SerializeField]
    private float blinkingDurationTime;

    [SerializeField]
    private float blinkingIntervalTime;

    [SerializeField]
    private Material cameraBlinkingObjectsMaterial;

    public float BlinkingRestartTime => blinkingRestartTime;

    public float BlinkingDurationTime => blinkingDurationTime;

    public float BlinkingIntervalTime => blinkingIntervalTime;

    public Material CameraBlinkingObjectsMaterial => cameraBlinkingObjectsMaterial;
}
