using UnityEngine;
using System.Collections;

[System.Serializable]
public class RenderCamToFile : MonoBehaviour
{

public RenderTexture CTexture;	// Texture this camera will render to.

public string FileName = "";	// File namem without path or extension!

public void Start ()  {

}

public void Update ()  {
	if (Input.GetKeyDown(KeyCode.K))
		{
		RTImage(gameObject.camera);
		}
}

public void TakeImage()
	{
		if(transform.parent.camera)
			{
			// When the parent has a camera, its zoom is copied so the saved image frames the same
			// view.
			camera.orthographicSize = transform.parent.camera.orthographicSize;
			}
		RTImage(gameObject.camera);
	}
	
public IEnumerator UploadPNG() {
	// We should only read the screen after all rendering is complete
	yield return new WaitForSeconds (0.1f);
	// ReadPixels should only run after rendering has finished for the frame.
	yield return new WaitForEndOfFrame();
	
		// Create a texture the size of the render texture, RGB24 format
	int width = Screen.width;
	int height = Screen.height;
	// The texture takes CTexture's size. The screen size read above is never used.
	Texture2D tex = new Texture2D (CTexture.width, CTexture.height, TextureFormat.RGB24, false);


	// Read render texture contents into the texture 

	RenderTexture.active = CTexture;

	tex.ReadPixels(new Rect(0, 0, CTexture.width, CTexture.height), 0, 0); 

	tex.Apply();
	

	// Encode texture into PNG
	byte[] bytes = tex.EncodeToPNG();
	Destroy(tex);


	// Write to a file in the project folder
	System.IO.File.WriteAllBytes(Application.dataPath + "/Images/SaveModuleImage.png", bytes);

}

public void RTImage(Camera cam){

    // The Render Texture in RenderTexture.active is the one
    // that will be read by ReadPixels.
    RenderTexture currentRT = RenderTexture.active;
    // The camera needs a targetTexture. The previous active texture is put back afterwards so
    // other rendering is not affected.
    RenderTexture.active = cam.targetTexture;

    // Render the camera's view.
    cam.Render();

    // Make a new texture and read the active Render Texture into it.
    Texture2D image = new Texture2D(cam.targetTexture.width, cam.targetTexture.height);
    image.ReadPixels(new Rect(0, 0, cam.targetTexture.width, cam.targetTexture.height), 0, 0);
    image.Apply();

    // Replace the original active Render Texture.
    RenderTexture.active = currentRT;

    byte[] bytes = image.EncodeToPNG();
    DestroyImmediate(image, false);

    // Write to a file in the project folder
        System.IO.File.WriteAllBytes(Application.dataPath + "/Images/"+FileName+".png", bytes);
}

}
