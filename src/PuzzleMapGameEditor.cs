/*
 * Lets the user paint and erase blocks on a grid-based puzzle map with the mouse. Each frame
 * Update projects the pointer through a camera to a world hit point and moves the map's marker to
 * the cell under it. When no popup list is open and the pointer is inside the grid, Update turns
 * the GUI event stored by OnGUI into a Draw or Erase. Both set drawDelayed, which blocks further
 * edits until FixedUpdate has counted down drawDelayTime. Tiles are looked up by their
 * "Tile_col_row" name and count as placed blocks only when parented directly to the map transform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class PuzzleMapGameEditor : MonoBehaviour
{
    /// <summary>
    /// Seconds left on the edit cooldown; FixedUpdate counts it down and puts it back to 0.1 once
    /// it reaches zero.
    /// </summary>
    private float drawDelayTime = 0.1f;
    /// <summary>
    /// World point under the mouse, refreshed by UpdateHitPosition; all tile, bounds and marker
    /// math reads it.
    /// </summary>
    private Vector3 mouseHitPos;
    private int col;
    private int row;
    private Vector3 mousePos;
    private PuzzleMapGame map;
    /// <summary>
    /// Update acts on this only while its type is MouseDown or MouseDrag; Use() marks it used so
    /// the same event cannot trigger a second edit.
    /// </summary>
    private Event _currentEvent;
    private bool drawDelayed = false;
    /// <summary>
    /// Cell of the previous Draw, so a drag that stays inside one cell does not toggle it again and
    /// again.
    /// </summary>
    private Vector2 lastTilePos;
    public static bool ActiveMapEditor { get; set; }
    private Camera _buildPuzzleCamera;

    public void Start()
    {
        // Needs an object named "Puzzle" that carries PuzzleMapGame; without it this line throws.
        map = GameObject.Find("Puzzle").GetComponent<PuzzleMapGame>();
        ActiveMapEditor = true;
    }

    public void OnGUI()
    {
        _currentEvent = Event.current;
    }

    public void Update()
    {
        if (ActiveMapEditor)
        {
            // The hit position must be refreshed first, because the marker and any Draw or Erase
            // this frame read it.
            UpdateHitPosition();
            RecalculateMarkerPosition();

            // Set by PuzzleMenuEvents while a popup list is open and for a short time after, so
            // clicks on a list do not edit the grid behind it.
            if (!PuzzleMenuEvents.listOpen)
            {
                if (IsMouseOnLayer() && !drawDelayed)
                {
                    if (_currentEvent != null)
                    {
                        if (_currentEvent.type == EventType.MouseDown || _currentEvent.type ==EventType.MouseDrag)
                        {
                            if (_currentEvent.button == 1) //RightClick Erase
                            {
                                Erase();
                                _currentEvent.Use();
                            }
                            else if (_currentEvent.button == 0) //LeftClick Draw
                            {
                                Draw();
                                _currentEvent.Use();
                            }
                        }
                    }
                }
            }
        }
    }

    public void FixedUpdate()
    {
        // Time.deltaTime inside FixedUpdate is the fixed step; with a 0.02 s step the 0.1 s
        // cooldown lasts five fixed updates.
        if (drawDelayed)
        {
            drawDelayTime -= Time.deltaTime;
            if (drawDelayTime <= 0)
            {
                drawDelayed = false;
                drawDelayTime = 0.1f;
            }
        }
    }

    public void EraseAllBlocks()
    {
        var erasetiles = new List<GameObject>();
        var erasetilescounter = 0;

        // Probes every name from Tile_0_0 to Tile_Columns_Rows inclusive; a 5 by 5 map makes 36
        // lookups.
        for (int i = 0; i <= map.Columns; i++)
        {
            for (int j = 0; j <= map.Rows; j++)
            {
               
                GameObject tileContainer = GameObject.Find(string.Format("Tile_{0}_{1}", i, j));
                if (tileContainer != null)
                {
                    if (tileContainer.transform.parent == map.transform)
                    {
                        erasetiles.Add(tileContainer);
                        erasetilescounter++;
                    }
                }
            }
        }

        // Destruction runs as a second pass after all lookups have finished.
        var erasetilesIndex = 0;
        while (erasetilesIndex < erasetilescounter)
        {
            DestroyImmediate(erasetiles[erasetilesIndex]);
            erasetilesIndex++;
        }
    }

    /// <summary>
    /// Toggles the cell under the pointer: it creates a block when the cell is empty and erases it
    /// when a tile is already there.
    /// </summary>
    private void Draw()
    {
        drawDelayed = true;
        Vector2 tilePos = GetTilePositionFromMouseLocation();
        // A drag within the same cell returns early, while a fresh MouseDown on that cell still
        // goes on and toggles it.
        if (tilePos == lastTilePos)
        {
            if (_currentEvent.type == EventType.MouseDrag)
            {
                return;
            }
        }

        lastTilePos = tilePos;
        GameObject tileContainer = GameObject.Find(string.Format("Tile_{0}_{1}", tilePos.x, tilePos.y));
        if (tileContainer != null)
        {
            // A tile with this name that is not a child of the map goes to Erase, which destroys
            // only children of the map.
            if (tileContainer.transform.parent != map.transform)
            {
                Erase();
                return;
            }
        }

        if (tileContainer == null)
        {
            // The prefab is picked by casting the static puzzleBlock selection to an index into
            // BlockPrefabs.
            Transform block = Instantiate(map.BlockPrefabs[(int)PuzzleMapGame.puzzleBlock]) as Transform;
            tileContainer = new GameObject();

            block.localScale = new Vector3(1, 1, 1);
            block.localPosition = new Vector3(0, 0);
            block.parent = tileContainer.transform;

            // With TileWidth 2 and column 3, x = 3 * 2 + 1 = 7, the centre of the cell that spans
            // 6 to 8.
            var puzzlePos = new Vector3(tilePos.x * map.TileWidth + map.TileWidth / 2, tilePos.y * map.TileHeight + map.TileHeight / 2); //offset to 0 by 1/2
            tileContainer.transform.position = map.transform.position + puzzlePos;
            tileContainer.transform.localScale = new Vector3(map.TileWidth, map.TileHeight, 1);

            tileContainer.transform.parent = map.transform;
            // This name is the key that Draw, Erase and EraseAllBlocks pass to Find.
            tileContainer.name = string.Format("Tile_{0}_{1}", tilePos.x, tilePos.y);
        }
        else
        {
            Erase();
        }
    }

    private void Erase()
    {
        drawDelayed = true;
        Vector3 tilePosition = GetTilePositionFromMouseLocation();
        GameObject tileContainer = GameObject.Find(string.Format("Tile_{0}_{1}", tilePosition.x, tilePosition.y));
        if (tileContainer != null)
        {
            if (tileContainer.transform.parent == map.transform)
            {
                DestroyImmediate(tileContainer);
            }
        }
    }

    /// <summary>
    /// Get center tile position from X, Y coordinates.
    /// Mouse location is detected from the set Z coordinate of the map transform.
    /// Calculate selected column and row based off of Width and Height set by user.
    /// </summary>
    /// <returns>Vector2 of the current column and row </returns> 
    private Vector2 GetTilePositionFromMouseLocation()
    {
        var pos = new Vector3(mouseHitPos.x / map.TileWidth, mouseHitPos.y / map.TileHeight, map.transform.position.z);
        // Rounding to five decimals absorbs float error before the int cast truncates, so
        // 2.9999999 becomes 3 rather than 2.
        pos = new Vector3((float)Math.Round(pos.x, 5, MidpointRounding.AwayFromZero), (float)Math.Round(pos.y, 5, MidpointRounding.AwayFromZero), 0);
        col = (int)pos.x;
        row = (int)pos.y;


        // Clamped into the grid so the marker always lands on a real cell, even when the pointer
        // is outside.
        if (row < 0) row = 0;
        if (row > (map.Rows - 1)) row = map.Rows - 1;
        if (col < 0) col = 0;
        if (col > (map.Columns - 1)) col = (map.Columns - 1);

        return new Vector2(col, row);
    }

    private bool IsMouseOnLayer()
    {
        // The bounds are strict: with 5 columns of width 2, x must lie strictly between 0 and 10.
        return (mouseHitPos.x > 0
                && mouseHitPos.x < map.Columns * map.TileWidth
                && mouseHitPos.y > 0
                && mouseHitPos.y < map.Rows * map.TileHeight);
    }

    private void RecalculateMarkerPosition()
    {
        Vector3 tilePosition = GetTilePositionFromMouseLocation();
        // Unlike Draw, no half-tile offset is added, so the marker sits on the cell's lower-left
        // corner.
        var markerPos = new Vector3(tilePosition.x * map.TileWidth, tilePosition.y * map.TileHeight, 0);
        map.MarkerPosition = map.transform.position + markerPos;
    }

    private bool UpdateHitPosition()
    {
        Vector3 screenPos = Input.mousePosition;
        // ScreenToWorldPoint uses z as the distance from the camera at which the pointer is
        // projected.
        screenPos.z = 14;

        // The camera is found by name once and cached for later frames.
        if (_buildPuzzleCamera == null)
        {
            _buildPuzzleCamera = GameObject.Find("Build Puzzle Camera").GetComponent<Camera>();
        }

        mousePos = _buildPuzzleCamera.ScreenToWorldPoint(screenPos);
        // Returns whether the projected point moved since the last call.
        if (mousePos != mouseHitPos)
        {
            mouseHitPos = mousePos;
            return true;
        }
        else
        {
            return false;
        }
    }
}
