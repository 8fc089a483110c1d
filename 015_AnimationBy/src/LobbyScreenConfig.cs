/*
 * Asset with a lobby on/off flag and box prefabs, one picked uniformly at random per request.
 */
using UnityEngine;

[CreateAssetMenu]
public class LobbyScreenConfig : ScriptableObject
{
    [SerializeField] private bool enabled;
    [SerializeField] private GameObject[] boxPrefabs;
    public bool Enabled => enabled;

    public GameObject GetRandomBoxPrefab()
    {
        return boxPrefabs[Random.Range(0, boxPrefabs.Length)];
    }
}
