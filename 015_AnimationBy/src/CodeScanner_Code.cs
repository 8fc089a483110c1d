/*
 * Holds a code string set in the inspector and exposes it read-only to scanners.
 */
using UnityEngine;

public class CodeScanner_Code : MonoBehaviour
{
    [SerializeField] private string code;

    public string Code => code;
}
