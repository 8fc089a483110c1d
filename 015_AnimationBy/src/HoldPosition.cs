/*
 * Captures the root's rotation at Start and reapplies it to this object every frame, keeping its
 * world orientation fixed.
 */
using UnityEngine;

public class HoldPosition : MonoBehaviour
{
    [SerializeField] private Transform root;

    private Vector3 startPos;

    private Quaternion startRot;

    private void Start()
    {
        startPos = root.position;
        startRot = root.rotation;
    }

    private void Update()
    {
        transform.rotation = startRot;
    }
}
