/*
 * Each frame this converts the mouse's screen position into a world point at z -2. It then pans
 * and zooms the main camera from that point. Once enableToolTip(true) has been called, it also
 * moves the cursor markers and the tooltip panel over the tile under the pointer. Holding the left
 * button over a tile pins that tile: it is stored in a field, and its tooltip stays shown while
 * the pointer moves elsewhere. The pin is dropped when the right button is held over a tile, or
 * when the left or middle button is held off the map. The camera step runs before the cursor step,
 * and both read the same currentFramePosition.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Serve para implementar selecção do mundo com o rato
/// </summary>
public class MouseController : MonoBehaviour
{
    //The 4 cursors
    public GameObject circleCursor;
    /// <summary>
    /// Hover marker, snapped to the tile under the pointer while the left button is up.
    /// </summary>
    public GameObject squareCursorNuetral;
    /// <summary>
    /// Marks the pinned tile; shown while pinning and while a pin is held, hidden during plain
    /// hover.
    /// </summary>
    public GameObject squareCursorPositive;
    /// <summary>
    /// Follows the raw pointer position whenever it is off the map.
    /// </summary>
    public GameObject squareCursorNegative;
    

    /// <summary>
    /// Fills the tooltip texts for a tile, while toolTipPanel is the object that is shown, hidden
    /// and moved.
    /// </summary>
    public ToolTipController toolTipController;
    public GameObject toolTipPanel;
    // To allow you to drag/orbit the map.
    Vector3 lastFramePosition;
    /// <summary>
    /// Pointer position in world space for this frame, written at the start of Update before
    /// anything else reads it.
    /// </summary>
    Vector3 currentFramePosition;

    //The start of a dragging selection.
    Vector3 dragStartPosition;

    /// <summary>
    /// Tile pinned by the last left-button press over the map; UpdateCursors declares a local of
    /// the same name, so there the pinned tile is reached only as this.selectedTile.
    /// </summary>
    WorldTile selectedTile;
    /// <summary>
    /// True while a pin is active; set by a left press over a tile and cleared by a right press
    /// over a tile or a left or middle press off the map.
    /// </summary>
    bool isTileSelected;

    /// <summary>
    /// Stays false until enableToolTip(true); while false, Update never calls UpdateCursors, so no
    /// marker or tooltip moves.
    /// </summary>
    bool tileToolTipEnabled;
    // Use this for initialization
    void Start()
    {
        // Only the three square markers are hidden; the circle cursor keeps the active state it
        // has in the scene.
        squareCursorNegative.SetActive(false);
        squareCursorNuetral.SetActive(false);
        squareCursorPositive.SetActive(false);
        isTileSelected = false;
        tileToolTipEnabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        currentFramePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Fixed depth, the same z as the tile positions built in UpdateCursors, so all markers
        // share one layer.
        currentFramePosition.z = -2;

        UpdateCameraMovement();
        if (tileToolTipEnabled) 
        {
            UpdateCursors();
        }

    }

    /// <summary>
    /// Handles three cases: over a tile with the left button up (hover), over a tile with the left
    /// button held and the pointer not on UI (pin), or off the map.
    /// </summary>
    private void UpdateCursors()
    {
        circleCursor.transform.position = currentFramePosition;

        // A null result is treated as the pointer being off the map.
        WorldTile selectedTile = WorldController.Instance.GetTileAtWorldCoord(currentFramePosition);

        if (selectedTile != null)
        {
            if (!Input.GetMouseButton(0))
            {
                // The right button also pans the camera, so panning while over the map drops any
                // pin.
                if (Input.GetMouseButton(1))
                    isTileSelected = false;

                squareCursorNegative.SetActive(false);
                squareCursorNuetral.SetActive(true);
                Vector3 tilePos = new Vector3(selectedTile.XCoord, selectedTile.YCoord, -2);
                squareCursorNuetral.transform.position = tilePos;

                if (tileToolTipEnabled)
                {
                    if (!isTileSelected)
                    {
                        toolTipPanel.SetActive(true);
                        // The panel sits half a tile right of and below the tile's corner; for
                        // example, tile (10, 20) puts it at (10.5, 19.5).
                        toolTipPanel.transform.position = new Vector3(tilePos.x + .5f, tilePos.y - .5f, -2);
                        // The positive marker follows the hover while hidden, so a later pin
                        // starts from a current position.
                        squareCursorPositive.transform.position = tilePos;
                        toolTipController.LoadTooltip(selectedTile);
                        squareCursorPositive.SetActive(false);
                    }
                    else
                    {
                        toolTipPanel.SetActive(true);
                        // Anchored to the positive marker, which still sits on the pinned tile
                        // because hover doesn't move it while a pin is active.
                        toolTipPanel.transform.position = new Vector3(squareCursorPositive.transform.position.x + .5f, squareCursorPositive.transform.position.y - .5f, -2);
                        // Uses the pinned field, not the hovered local, so the tooltip keeps
                        // showing the pinned tile.
                        toolTipController.LoadTooltip(this.selectedTile);
                        squareCursorPositive.SetActive(true);
                    }
                }
                else
                {
                    toolTipPanel.SetActive(false);
                }


            }
            else
            {
                // Stops a click on a UI widget from pinning the tile underneath it.
                if (!EventSystem.current.IsPointerOverGameObject())
                {
                    squareCursorNegative.SetActive(false);
                    squareCursorNuetral.SetActive(false);
                    squareCursorPositive.SetActive(true);
                    Vector3 tilePos = new Vector3(selectedTile.XCoord, selectedTile.YCoord, -2);
                    squareCursorPositive.transform.position = tilePos;
                    this.selectedTile = selectedTile;
                    isTileSelected = true;
                    toolTipController.LoadTooltip(selectedTile);
                    toolTipPanel.SetActive(true);
                    toolTipPanel.transform.position = new Vector3(tilePos.x + .5f, tilePos.y - .5f, -2);
                }

            }
        }
        else
        {
            // Returns early, leaving the markers and panel as they were last frame.
            if (Input.GetMouseButton(0) || Input.GetMouseButton(2))
            {
                isTileSelected = false;
                return;
            }

            // A pinned tile keeps its panel visible even while the pointer is off the map.
            if (!isTileSelected)
            {
                toolTipPanel.SetActive(false);
            }

            squareCursorNegative.SetActive(true);
            squareCursorNuetral.SetActive(false);
            squareCursorPositive.SetActive(false);
            squareCursorNegative.transform.position = currentFramePosition;
        }
    }

    /// <summary>
    /// On release, floors the start and end points to tile indices and orders each pair low to
    /// high; for example, a drag from (5.7, 2.1) to (1.2, 8.9) gives x 5..1 and y 2..8, swapped to
    /// x 1..5 and y 2..8.
    /// </summary>
    private void UpdateDragging()
    {
        // Start Drag
        if (Input.GetMouseButtonDown(0))
        {
            dragStartPosition = currentFramePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {

            int start_x = Mathf.FloorToInt(dragStartPosition.x);
            int end_x = Mathf.FloorToInt(currentFramePosition.x);
            int start_y = Mathf.FloorToInt(dragStartPosition.y);
            int end_y = Mathf.FloorToInt(currentFramePosition.y);

            if (end_x < start_x)
            {
                int tmp = start_x;
                start_x = end_x;
                end_x = tmp;
            }

            if (end_y < start_y)
            {
                int tmp = start_y;
                start_y = end_y;
                end_y = tmp;
            }

            // Both bounds are inclusive, so a click without movement still visits one tile.
            for (int x = start_x; x <= end_x; x++)
            {
                for (int y = start_y; y <= end_y; y++)
                {
                    WorldController.Instance.World.GetTileAt(x, y);
                }
            }

        }
    }

    /// <summary>
    /// Permite movimentar a camara com o rato e fazer zoom com a roda do ratinho.
    /// </summary>
    private void UpdateCameraMovement()
    {
        // Handle screen dragging
        if (Input.GetMouseButton(1) || Input.GetMouseButton(2))
        {
            // Translating the camera by the pointer's world-space shift keeps the grabbed world
            // point under the cursor.
            Vector3 diff = lastFramePosition - currentFramePosition;
            Camera.main.transform.Translate(diff);
        }

        // Recomputed after the translate, so next frame's difference measures only pointer motion
        // and not the camera shift just applied.
        lastFramePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        lastFramePosition.z = -2;

        // Handle Zooming
        Camera.main.orthographicSize -= Camera.main.orthographicSize * Input.GetAxis("Mouse ScrollWheel") * 2;
        // The zoom step is proportional to the current size; for example, a scroll of 0.1 at size
        // 20 subtracts 4, giving 16, and the result is then clamped to 5..100.
        Camera.main.orthographicSize = Mathf.Clamp(Camera.main.orthographicSize, 5f, 100);
    }

    /// <summary>
    /// Called by SimpleWorldGenController once the world is generated; this switches on the whole
    /// per-frame cursor logic.
    /// </summary>
    public void enableToolTip(bool isEnabled)
    {
        tileToolTipEnabled = isEnabled;
    }
}
