// Stand-in for the Unity engine (UnityEngine): textures, materials, renderers, sprites, the camera
// and the resources. Pixels and positions are kept; nothing is drawn. Nothing here is the
// engine's own code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }

    public enum TextureWrapMode { Repeat, Clamp }

    public enum SpriteSortPoint { Center, Pivot }

    public class Texture2D : Object
    {
        private readonly Color[] pixels;

        public int width { get; }
        public int height { get; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>Rows from the bottom: pixel (x, y) is colors[y * width + x].</summary>
        public void SetPixels(Color[] colors)
        {
            SetPixels(0, 0, width, height, colors);
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            // Any other length throws here, a longer array included, while Unity accepts an array
            // at least this long.
            if (colors.Length != blockWidth * blockHeight)
                throw new ArgumentException("Array size must be at least width*height");
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(colors, j * blockWidth, pixels, (y + j) * width + x, blockWidth);
        }

        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        /// <summary>
        /// Empty in this stub; in Unity this uploads the set pixels to the GPU, and until then they
        /// are not drawn.
        /// </summary>
        public void Apply()
        {
        }
    }

    public class Material : Object
    {
        public Texture2D mainTexture { get; set; }
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public Material sharedMaterial { get; set; } = new Material();
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public SpriteSortPoint spriteSortPoint { get; set; }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[0];

        public float startWidth { get; set; }
        public float endWidth { get; set; }
        public bool loop { get; set; }

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        /// <summary>Sets the first positionCount points from the array.</summary>
        public void SetPositions(Vector3[] newPositions)
        {
            Array.Copy(newPositions, positions, Math.Min(newPositions.Length, positions.Length));
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    /// <summary>The game's art is not here: every sprite is a blank placeholder named by its path.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            // Never null in this stub, while Unity gives null for a path with no matching asset.
            return new T { name = path };
        }
    }

    public static class SortingLayer
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        /// <summary>One stable id per layer name.</summary>
        public static int NameToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
            {
                id = ids.Count + 1;
                ids[name] = id;
            }
            return id;
        }
    }

    /// <summary>An orthographic camera on a 1920×1080 screen.</summary>
    public class Camera : Behaviour
    {
        public const float pixelWidth = 1920f;
        public const float pixelHeight = 1080f;

        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The enabled camera of the loaded scene tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                // Neither active state nor enabled is checked here, unlike Unity, which returns
                // only an enabled camera on an active object.
                return PlayerLoop.sceneObjects.Where(o => o.tag == "MainCamera")
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            return new Vector3(transform.position.x + (screen.x - pixelWidth / 2) * unitsPerPixel,
                               transform.position.y + (screen.y - pixelHeight / 2) * unitsPerPixel, transform.position.z + screen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            float pixelsPerUnit = pixelHeight / (2 * orthographicSize);
            return new Vector3((world.x - transform.position.x) * pixelsPerUnit + pixelWidth / 2,
                               (world.y - transform.position.y) * pixelsPerUnit + pixelHeight / 2, world.z - transform.position.z);
        }
    }
}
