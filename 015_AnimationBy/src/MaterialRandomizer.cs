/*
 * Picks one material at random on Awake and assigns it to every listed mesh, so all of them match;
 * materials must not be empty.
 */
using UnityEngine;

public class MaterialRandomizer : MonoBehaviour
{
    [SerializeField] private Material[] materials;

    [SerializeField] private MeshRenderer[] meshes;

    private void Awake()
    {
        int randomNumber = Random.Range(0, materials.Length);
        foreach (var item in meshes)
        {
            item.material = materials[randomNumber];
        }
    }
}
