using UnityEngine;
using UnityEngine.UI;

/// <summary>The rank bar's progress; it starts again from empty after a loss.</summary>
public class ProgressBarController : MonoBehaviour
{
    public void ResetValues()
    {
        GetComponent<Slider>().value = 0f;
    }
}
