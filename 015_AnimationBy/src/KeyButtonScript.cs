/*
 * A module button that, when its "buttonBase" part is interacted with, steps to the next of its
 * state objects, wrapping around, and spawns a particle burst tinted with imageColor.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class KeyButtonScript : ModuleClass
{
    [SerializeField] private GameObject[] states;
    [SerializeField] private GameObject pressParticles;

    private int currentState;
    public Color imageColor;
    public string colorName;

    public override ModuleType ModuleType { get; }

    protected override void Awake()
    {
        ModType = "KeyButton";
        RandomizeVariant = ModType;
        // Only the first state is switched on here; the other states are left as they were set in
        // the scene.
        states[currentState].SetActive(true);
        base.Awake();
        CreateInteractionArray();
    }

    private void CreateInteractionArray()
    {
        InteractionArray = new[] { "buttonBase" };
    }

    protected override void Interact(GameObject interactObject)
    {
        if (interactObject.name == InteractionArray[0]) Use();
    }

    private void Use()
    {
        ChangeState();
    }

    private void ChangeState()
    {
        states[currentState].SetActive(false);
        // Wraps around: with three states the index goes 0, 1, 2, 0.
        currentState = currentState == states.Length - 1 ? 0 : currentState + 1;
        states[currentState].SetActive(true);

        // The particles are parented to this button, so they spawn at its position.
        var particles = Instantiate(pressParticles, transform);
        ParticleSystem.MainModule particleSystemMain = particles.GetComponent<ParticleSystem>().main;
        particleSystemMain.gravityModifier = 1;
        particleSystemMain.startColor = imageColor;
    }
}
