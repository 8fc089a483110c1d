/*
 * Casts a ray each physics step and, when it hits an object carrying a CodeScanner_Code, animates
 * the display from its current text to that code. Hitting anything else cancels the animation and
 * shows "&", and a miss leaves the display as it is.
 */
using System.Text;
using UnityEngine;

public class CodeScanner : MonoBehaviour
{
    [SerializeField] private TMPro.TextMeshPro displayText;

    [SerializeField] private Transform targetPoint;

    /// <summary>
    /// Non-null while ChangeText runs, so FixedUpdate starts only one animation at a time.
    /// </summary>
    private System.Collections.IEnumerator changeDisplayText;

    private void FixedUpdate()
    {
        var forward = transform.forward;
        // The ray starts at targetPoint but points along this object's forward axis.
        if (Physics.Raycast(targetPoint.position, forward, out var hit, Mathf.Infinity))
        {
            Debug.DrawRay(targetPoint.position, forward * hit.distance, Color.yellow);

            if (hit.collider.gameObject.TryGetComponent(out CodeScanner_Code scanned))
            {
                if (displayText.text != scanned.Code && changeDisplayText == null)
                {
                    changeDisplayText = ChangeText(scanned.Code);
                    StartCoroutine(changeDisplayText);
                }
            }
            else
            {
                if (changeDisplayText != null)
                {
                    StopCoroutine(changeDisplayText);
                    changeDisplayText = null;
                }

                displayText.text = "&";
            }
        }
    }

    /// <summary>
    /// Removes the last character every 0.25 s, then shows the new text: "ABC" becomes "AB", "A",
    /// "" and finally the code at 1 s.
    /// </summary>
    private System.Collections.IEnumerator ChangeText(string text)
    {
        var builder = new StringBuilder(displayText.text);
        for (var j = builder.Length; j > 0; j--)
        {
            yield return new WaitForSeconds(0.25f);
            builder.Length = j - 1;
            displayText.text = builder.ToString();
        }

        yield return new WaitForSeconds(0.25f);
        displayText.text = text;
        // Cleared here so the next scan can start a new animation.
        changeDisplayText = null;
    }
}
