using UnityEngine;

public class Blinker : MonoBehaviour {
	public Color highlightColor;
	Renderer rend;
	Color original;
	
	
	// Use this for initialization
	void Awake () {
		rend = GetComponent<Renderer>();
		original = rend.material.color;
	}
	
	// called when geometry is detected on this game object
	public void Blink(){
		rend.material.SetColor("_Color",original+highlightColor);
	}

	/// <summary>
	/// Restores the colour every frame, so the highlight lasts only while Blink keeps being called.
	/// </summary>
	void LateUpdate(){
		// reset color:
		rend.material.SetColor("_Color",original);
	}
}
