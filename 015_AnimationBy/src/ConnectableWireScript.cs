/*
 * A wire module finished by a single tap: the normal mesh dissolves from its reset value of 100
 * toward -100 over 0.75 s while its dissolve color fades to the wire's color, the touch particles
 * play, the light takes that color, and CompletedModule is called. ResetModule puts both meshes
 * back to a dissolve center of 100 with a white dissolve color and clears completed.
 */
using static Instrument;
using DG.Tweening;
using UnityEngine;

public class ConnectableWireScript : ModuleClass, IInteractable
{
    public override ModuleType ModuleType => _moduleType;

    [SerializeField] private GameObject _normalVersionMesh;
    [SerializeField] private GameObject _connectedVersionMesh;
    [SerializeField] private ParticleSystem touchParticles;
    [SerializeField] private Light Light;
    private ModuleType _moduleType;
    public Color color;

    public override bool InteractionControlled => false;
    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, this is true when the module is completed, or when
    /// the normal mesh's dissolve center is non-zero and the connected mesh is either missing or
    /// also non-zero.
    /// </summary>
    public bool IsInteractable => _normalVersionMesh.GetComponent<MeshRenderer>().material.GetFloat("_DissolveSliderCenter") != 0 && (_connectedVersionMesh == null || _connectedVersionMesh.GetComponent<MeshRenderer>().material.GetFloat("_DissolveSliderCenter") != 0)||completed == true;
    /// <summary>
    /// The same dissolve test without the completed case, and here the connected mesh must be
    /// present.
    /// </summary>
    public bool IsForceInteractable => _normalVersionMesh.GetComponent<MeshRenderer>().material.GetFloat("_DissolveSliderCenter") != 0 && (_connectedVersionMesh.GetComponent<MeshRenderer>().material.GetFloat("_DissolveSliderCenter") != 0);

    protected override void Awake()
    {
        base.Awake();        
        _moduleType = ModuleType.ConnectableWire;
        CreateInteractionArray();
    }

    public override void ResetModule()
    {
        base.ResetModule();
        _normalVersionMesh.GetComponent<MeshRenderer>().material.SetFloat("_DissolveSliderCenter", 100);
        _normalVersionMesh.GetComponent<MeshRenderer>().material.SetColor("_DissolveColor", Color.white);

        if (_connectedVersionMesh)
        {
            _connectedVersionMesh.GetComponent<MeshRenderer>().material.SetFloat("_DissolveSliderCenter",
                100);
            _connectedVersionMesh.GetComponent<MeshRenderer>().material.SetColor("_DissolveColor", Color.white);
            
        }
        completed = false;
    }

    protected override void Interact(GameObject interactObject)
    {
        // The completed check makes a second tap do nothing until ResetModule clears the flag.
        if (!completed)
        {
            _normalVersionMesh.GetComponent<MeshRenderer>().material.DODissolveTime("_DissolveSliderCenter", -100,
                0.75f);

            _normalVersionMesh.GetComponent<MeshRenderer>().material
                .DOColor(color, "_DissolveColor", 0.5f);

            touchParticles.Play();

            Light.color = color;
            Light.intensity = 2;
            Light.range = 2;
            
            CompletedModule();
        }
    }

    private void SetWiresConnectable(bool isConnect)
    {
            // Switches the colliders of both meshes together, skipping the connected mesh when it
            // is absent.
            _normalVersionMesh.GetComponent<BoxCollider>().enabled = isConnect;
        if (_connectedVersionMesh)
            _connectedVersionMesh.GetComponent<BoxCollider>().enabled = isConnect;
        
    }

    private void CreateInteractionArray()
    {
        // The wire itself is the part a tap connects.
        SetInteractionArray(new[] { _normalVersionMesh });
    }
}
