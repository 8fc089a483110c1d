/*
 * Flips each listed object's own active flag on every play, so an active object goes inactive and
 * a second play restores it.
 */
using UnityEngine;

namespace AnimationBy
{

    public class AnimationByGameObjects : AnimationBy
    {
        [SerializeField]
        private GameObject[] gameObjects;

        protected override void Awake()
        {
            base.Awake();

            OnPlay += OnPlayEvent;
        }

        private void OnPlayEvent()
        {
            foreach (var go in gameObjects)
            {
                go.SetActive(!go.activeSelf);
            }
        }
    }

}
