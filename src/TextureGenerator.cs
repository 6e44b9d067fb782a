/*
 * Turns per-cell values into point-filtered, clamped Texture2D objects for display. The four map
 * methods walk a float[,] indexed [x, y] and blend two fixed colors by each cell's value with
 * Color.Lerp. Each hands its flat array to TextureFromColorMap, which fills and uploads the
 * texture. BuildWorldMap tiles textures that are already made into one larger texture.
 */
using UnityEngine;

public static class TextureGenerator
{
	//generation worthy Texture2D's from pertinent info
	public static Texture2D TextureFromColorMap(Color[] colorMap, int width, int height) {
		// colorMap has to hold width*height colors, laid out row by row from the bottom-left.
		Texture2D texture = new Texture2D(width, height);

		//proper rendering methods
		texture.filterMode = FilterMode.Point;
		texture.wrapMode = TextureWrapMode.Clamp;

		//sets it to turn the colormap info into a 2d texture with the width & height
		//making sure its usable
		texture.SetPixels(colorMap);
		// Apply uploads the pixels set by SetPixels to the GPU; until then a renderer would not
		// show them.
		texture.Apply();

		return texture;
	}

    public static Texture2D TextureFromHeightMap(float[,] heightMap) {
        int width = heightMap.GetLength(0);
        int height = heightMap.GetLength(1);

        Color[] colorMap = new Color[width * height];

        // Index y*width+x makes x vary fastest, which matches the row order SetPixels expects.
        // Color.Lerp clamps its factor to 0..1, so a value of 0.5 gives mid-grey and a value of
        // 1.3 gives white.
        for(int y = 0; y < height; y++) {
            for(int x = 0; x < width; x++) {
                //convert from unknown to grayscale
                colorMap[y * width + x] = Color.Lerp(Color.black, Color.white, heightMap[x, y]);
            }
        }

        return TextureFromColorMap(colorMap, width, height);
    }

    public static Texture2D TextureFromTempMap(float[,] heightMap) {
        int width = heightMap.GetLength(0);
        int height = heightMap.GetLength(1);

        Color[] colorMap = new Color[width * height];

        for (int y = 0; y < height; y++) {
            for (int x = 0; x < width; x++) {
                // Same layout as the height map, but low values come out blue and high values red.
                colorMap[y * width + x] = Color.Lerp(Color.blue, Color.red, heightMap[x, y]);
            }
        }

        return TextureFromColorMap(colorMap, width, height);
    }

    public static Texture2D TextureFromPrecipMap(float[,] precipitationNoiseMap) {
        int width = precipitationNoiseMap.GetLength(0);
        int height = precipitationNoiseMap.GetLength(1);

        Color[] colorMap = new Color[width * height];

        for (int y = 0; y < height; y++) {
            for (int x = 0; x < width; x++) {
                colorMap[y * width + x] = Color.Lerp(Color.black, Color.cyan, precipitationNoiseMap[x, y]);
            }
        }

        return TextureFromColorMap(colorMap, width, height);
    }

    public static Texture2D TextureFromMagicMap(float[,] magicNoiseMap) {
        int width = magicNoiseMap.GetLength(0);
        int height = magicNoiseMap.GetLength(1);

        Color[] colorMap = new Color[width * height];

        for (int y = 0; y < height; y++) {
            for (int x = 0; x < width; x++) {
                colorMap[y * width + x] = Color.Lerp(Color.red, Color.cyan, magicNoiseMap[x, y]);
            }
        }

        return TextureFromColorMap(colorMap, width, height);
    }

    public static Texture2D BuildWorldMap(Texture2D[,] worldTextures)
    {
        // Each grid slot is given 256x256 pixels. A 2x3 grid gives a 512x768 texture.
        Texture2D worldMap = new Texture2D(worldTextures.GetLength(0)*256, worldTextures.GetLength(1)*256);

        for(int i = 0; i < worldTextures.GetLength(0); i++)
        {
            for(int j = 0; j < worldTextures.GetLength(1); j++)
            {
                // Tile [i, j] is placed at (i·width, j·height) of its own size, so with 256-pixel
                // tiles tile [1, 2] starts at pixel (256, 512).
                worldMap.SetPixels(i * worldTextures[i, j].width, j * (worldTextures[i, j].height), worldTextures[i, j].width, worldTextures[i, j].height, worldTextures[i, j].GetPixels());
            }
        }

        return worldMap;
    }
}
