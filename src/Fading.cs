/*
 * Draws fadeOutTexture over the whole screen in OnGUI, moving alpha toward 1 or 0 at fadeSpeed per
 * second. BeginFade sets the direction and returns fadeSpeed, and each scene load restarts a fade
 * to clear.
 */
using UnityEngine;

public class Fading : MonoBehaviour
{
	public Texture2D fadeOutTexture;

	public float fadeSpeed = 0.8f;

	private int drawDepth = -1000;

	public float alpha = 1f;

	private int fadeDir = -1;

	private void Start()
	{
	}

	private void OnGUI()
	{
		this.alpha += this.fadeDir * this.fadeSpeed * Time.deltaTime;
		this.alpha = Mathf.Clamp01(this.alpha);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, this.alpha);
		GUI.depth = this.drawDepth;
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.fadeOutTexture);
	}

	public float BeginFade(int direction)
	{
		this.fadeDir = direction;
		return this.fadeSpeed;
	}

	private void OnLevelWasLoaded()
	{
		this.BeginFade(-1);
	}
}
