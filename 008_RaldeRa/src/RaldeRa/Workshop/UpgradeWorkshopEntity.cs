/*
 * Marker on a workshop entity object: its id links it to saved data, and it holds the bubble
 * anchor and the shown mesh.
 */
using UnityEngine;

namespace RaldeRa.Workshop
{
    public class UpgradeWorkshopEntity : MonoBehaviour
    {
        [SerializeField] private string id;

        [SerializeField] private Transform bubblePlaceholder;
        
        
        public string Id { get => id; set => id = value; }
        public Transform BubblePlaceholder => bubblePlaceholder;
        public GameObject MeshInstance { get; set; }
    }
}
