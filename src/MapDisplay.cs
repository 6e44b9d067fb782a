using UnityEngine;

public class MapDisplay : MonoBehaviour {
    public Renderer textureRenderer;
    public GameObject MapPreview;

	//sets the map texture for the MapDisplay to show
	public void DrawTexture(Texture2D texture) {
		// Changes the shared material, so every renderer using it shows this texture.
		textureRenderer.sharedMaterial.mainTexture = texture;

		//divide by 10 because plane is 10x native size, size of region
        textureRenderer.transform.localScale = new Vector3(texture.width/10f, 1, texture.height/10f);
        // The half-unit shift centres pixel (0,0) on the origin.
        textureRenderer.transform.position = new Vector3(texture.width / 2f - 0.5f, texture.height / 2f - 0.5f, -1);
	}
}
