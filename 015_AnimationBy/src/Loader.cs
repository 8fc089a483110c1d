/*
 * Runs Start as a coroutine that waits for GameDataBase.Instance.LoadAssets to finish.
 */
using System.Collections;
using UnityEngine;

public class Loader : MonoBehaviour
{
    private IEnumerator Start()
    {
        yield return GameDataBase.Instance.LoadAssets();
    }
}
