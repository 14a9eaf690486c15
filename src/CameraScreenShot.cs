/*
 * Renders the camera once into a new offscreen render texture sized by the BASE_WIDTH and
 * BASE_HEIGHT constants, then copies its pixels into a new texture and returns it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraScreenShot
{
	private static Texture2D screenShot;

	private static RenderTexture rt;

	private static RenderTexture prev;

	public static Texture2D Capture(Camera cam)
	{
		CameraScreenShot.screenShot = new Texture2D((int)dornetroUnityPlugin3.BASE_WIDTH, (int)dornetroUnityPlugin3.BASE_HEIGHT, TextureFormat.ARGB32, false);
		CameraScreenShot.rt = new RenderTexture(CameraScreenShot.screenShot.width, CameraScreenShot.screenShot.height, 24);
		CameraScreenShot.prev = cam.targetTexture;
		cam.targetTexture = CameraScreenShot.rt;
		cam.Render();
		// The camera gets its previous target back right after the render, and ReadPixels then
		// copies from RenderTexture.active, which is why the capture target is made active.
		cam.targetTexture = CameraScreenShot.prev;
		RenderTexture.active = CameraScreenShot.rt;
		CameraScreenShot.screenShot.ReadPixels(new Rect(0f, 0f, (float)CameraScreenShot.screenShot.width, (float)CameraScreenShot.screenShot.height), 0, 0);
		CameraScreenShot.screenShot.Apply();
		return CameraScreenShot.screenShot;
	}
}
