/*
 * Base for screens: holds the camera, root object and inner canvas elements that subclasses
 * toggle; enable and disable do nothing here.
 */
using UnityEngine;
using Zenject;

public class DefaultScreen : MonoBehaviour
{
  [Header("Base screen properties")]
  public Camera camera;
  public GameObject mainScreen;
  [Header("This array should represent all inner elements of the canvas screen")]
  [SerializeField]
  protected Transform[] m_ScreenElementsTransforms;
  public virtual void EnableScreen() { }

  public virtual void DisableScreen() { }
}
