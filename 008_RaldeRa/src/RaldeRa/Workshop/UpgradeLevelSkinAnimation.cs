using System.Collections;
using UnityEngine;

namespace RaldeRa.Workshop
{
    /// <summary>
    /// The animated model of a level skin: its idle "go" loop and the box that opens on a new skin.
    /// </summary>
    public class UpgradeLevelSkinAnimation : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        [SerializeField] private float openBoxDuration = 1f;

        public void StopGoAnimation()
        {
            animator.SetBool("Go", false);
        }

        /// <summary>
        /// Opens the box over the skin that was replaced, then goes back to the idle loop.
        /// </summary>
        public IEnumerator StartOpenBoxAnimation(int previousLevelSkin)
        {
            animator.SetInteger("PreviousLevelSkin", previousLevelSkin);
            animator.SetTrigger("OpenBox");
            yield return new WaitForSeconds(openBoxDuration);
            animator.SetBool("Go", true);
        }
    }
}
