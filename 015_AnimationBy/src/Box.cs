/*
 * Opens a box by playing the Animator's "Open" state.
 */
using UnityEngine;

public class Box : MonoBehaviour {
  [SerializeField] private Animator animator;

  public void Open() {
    animator.Play("Open");
  }
}
