using TMPro;
using UnityEngine;

namespace CylinderLocks
{
    /// <summary>A number on a lock's cylinder: its place, its value and the text that shows it.</summary>
    public class LockNumber : MonoBehaviour
    {
        [SerializeField] private TMP_Text m_text;

        public int Number;

        public Transform Transform => transform;

        public Color TextColor
        {
            get => m_text.color;
            set => m_text.color = value;
        }

        public void SetNumber(int number) => m_text.text = number.ToString();
    }
}
