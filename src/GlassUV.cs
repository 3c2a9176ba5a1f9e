/*
 * Each frame, maps the screen area covered by this object's RectTransform onto its RawImage's
 * uvRect, so the part of the background texture it shows lines up with where the element sits.
 * Start caches the image, the rect and the UI camera, and can swap in the shared game texture.
 * LateUpdate then rebuilds the rectangle from the rect's corners.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class GlassUV : MonoBehaviour 
{
    private Camera cam;

    public float bgWidth;
	public float bgHeight;
    public float offsetX;
    public float offsetY;
    public bool gameTexture;

	private RawImage Background;
    private RectTransform Trf;

    public float zoom = 0.95f;


    private void Start() 
	{
		Background = gameObject.GetComponent<RawImage>();

        if (gameTexture)
        {
            Background.texture = RenderTextureReSize.gameTexture;
        }
        
        Trf = gameObject.GetComponent<RectTransform>();

        cam = Game.mGame.mUICamera.GetComponent<Camera>();
    }
    
    private void LateUpdate()
    {
        Vector3[] v = new Vector3[4];

        Trf.GetWorldCorners(v);

        Vector3 lowLeft = RectTransformUtility.WorldToScreenPoint(cam, v[0]);
        Vector3 upRight = RectTransformUtility.WorldToScreenPoint(cam, v[2]);

        float zeroX = lowLeft.x / Screen.width;
        float oneX = upRight.x / Screen.width;

        // The background is scaled to fill the screen width. For a 1920x1080 background on a
        // 1920x800 screen, scale is 1 and 280 pixels overflow, so 140 (about 0.13) are trimmed top
        // and bottom, leaving zeroY at about 0.74.
        float scale = Screen.width / bgWidth;

        float offScrY = bgHeight * scale;
        float offBgY = (offScrY - Screen.height) / 2;
        float offBgYPer = offBgY / offScrY;
        float zeroY = 1 - 2 * offBgYPer;
        float y0 = offBgYPer + zeroY * (lowLeft.y / Screen.height);
        float y1 = zeroY * (upRight.y - lowLeft.y) / Screen.height;
        float x0 = -offsetX * (oneX - zeroX) * 2;
        float y01 = offsetY * y1 * 2;

        Background.uvRect = new Rect(new Vector2(zeroX - x0, y0 - y01), new Vector2((oneX - zeroX) - x0, y1 - y01) * zoom);
    }
}
