using System.Collections;
using UnityEngine;

namespace TasksCarousel
{
    /// <summary>
    /// The next level's tasks, shown once the windows after a level have closed.
    /// </summary>
    public class NextLevelTasksManager : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_Tasks;

        public void ShowTasks(float delay)
        {
            StartCoroutine(ShowTasksCoroutine(delay));
        }

        private IEnumerator ShowTasksCoroutine(float delay)
        {
            yield return new WaitForSecondsRealtime(delay);
            m_Tasks.SetActive(true);
        }
    }
}
