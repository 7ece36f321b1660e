/*
 * TakeSnapshot grabs one frame from the side camera's render texture and shows it as a sprite in
 * snapShotImage. It then kills the sheep, passing isFallout through to Kill.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CaptureScreen : MonoBehaviour {
	
	public Image snapShotImage;
	public GameObject sideCamera;
	
	private Camera sideView;
	private GameObject sheep;
	
	private int width;
	private int height;
	
	void Start () {
		sheep = GameObject.FindGameObjectWithTag("sheep");
		sideView = sideCamera.GetComponent<Camera>();	
		width = sideView.targetTexture.width;
		height = sideView.targetTexture.height;
	}
	
	public void TakeSnapShot(bool isFallout)
	{
		StartCoroutine(CaptureImage(sideView, isFallout));
	}
	
	IEnumerator CaptureImage(Camera camera, bool isFallout)
	{
		int startX = 0;
		int startY = 0;
		
		Texture2D snapShot = new Texture2D (width, height);
		sideCamera.SetActive(true);
		// Waits for the end of the frame so the just-enabled camera has rendered into its target
		// texture.
		yield return new WaitForEndOfFrame();
		
		RenderTexture.active = camera.targetTexture;
		// ReadPixels copies from the active render texture. That is why the camera's texture is
		// made active first and reset to null afterward.
		snapShot.ReadPixels(new Rect(startX, startY, width, height), 0, 0);
		snapShot.Apply();
		RenderTexture.active = null;
		sideCamera.SetActive(false);
		
		ShowSnapShot (snapShot, startX, startY);
		sheep.GetComponent<Sheep>().Kill(isFallout);
	}
	
	void ShowSnapShot(Texture2D snapShot, int startX, int startY) {
	// The pivot is the bottom-left corner at 0.1 pixels per unit. With startX and startY at 0, the
	// rect covers the whole texture.
	snapShotImage.sprite = Sprite.Create (snapShot, new Rect (startX, startY, width-startX, height-startY), new Vector2 (0, 0), 0.1f);
	}
	
	public void ShareScreenShot()
	{
		
	}
}
