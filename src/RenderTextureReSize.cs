/*
 * Keeps one static render texture the size of the screen as the game camera's target. A new
 * texture is made when the camera wakes and whenever the screen's size changes.
 */
using UnityEngine;

public class RenderTextureReSize : MonoBehaviour 
{
	public static RenderTexture gameTexture;

	private void Awake()
	{
		ReSize();
	}

	private void Update()
	{
		if (gameTexture.width != Screen.width || gameTexture.height != Screen.height)
		{
			ReSize();
		}
	}

	private void ReSize()
	{
		gameTexture = new RenderTexture(Screen.width, Screen.height, 24);
		gameObject.GetComponent<Camera>().targetTexture = gameTexture;
	}
}
