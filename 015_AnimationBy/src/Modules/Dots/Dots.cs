/*
 * Runs a grid puzzle: pressing a coloured generator tile and dragging lays a path from cell to
 * cell. The module completes when every colour's generators are joined by visible paths. Awake
 * indexes the tilemap's tile children by cell, groups generators by colour and sets each tile's
 * finger callbacks. A press picks the start and launches a per-frame walk that follows the finger
 * into allowed neighbours, opening the side each step leaves through. A release takes back any
 * unfinished path, clears the cables on plain tiles and checks for a win. CheckWin reads paths
 * only from those open sides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lean.Touch;
using LevelsApi.Utilities;
using Module.Dots;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;
using Object = UnityEngine.Object;

namespace Modules.Dots
{
    public class Dots : GameModeModule
    {
        [SerializeField] private UnityEngine.Tilemaps.Tilemap m_tilemap;

        /// <summary>
        /// Maps each cell to its tile. It is the only lookup used to step between neighbouring
        /// tiles, and it is filled once, in Awake.
        /// </summary>
        private Dictionary<Vector3Int, Tile> m_tilesPoses;
        /// <summary>
        /// Maps each colour to the tiles that CheckWin starts walks from. Awake seeds it with
        /// generators, and presses and walks append more, so one tile can appear several times.
        /// </summary>
        private Dictionary<Color, List<Tile>> m_colorMap;
        /// <summary>
        /// The generator pressed last, or null when the press missed one. While it is null, Towards
        /// refuses every step.
        /// </summary>
        private Tile m_startObject;

        public override ModuleType ModuleType => ModuleType.Dots;
        public override bool InteractionControlled => false;

        protected override void Awake()
        {
            base.Awake();

            // The capacity is only a size hint. Two tile children in the same cell make Add throw.
            m_tilesPoses = new Dictionary<Vector3Int, Tile>(m_tilemap.size.x * m_tilemap.size.y);
            m_colorMap = new Dictionary<Color, List<Tile>>();
            foreach (Transform child in m_tilemap.transform)
            {
                if (child.TryGetComponent(out Tile tile))
                {
                    // The key comes from the tile's world position, so a tile must lie inside the
                    // bounds of the cell it stands for.
                    Vector3Int pos = m_tilemap.WorldToCell(child.position);
                    m_tilesPoses.Add(pos, tile);
                    tile.ModulePosition = pos;
                    // The callbacks are assigned rather than added, so each tile reports its
                    // presses to this module alone.
                    tile.OnFingerDown = OnFingerDown;
                    tile.OnFingerUp = OnFingerUp;

                    // Only generator colours other than white seed the colour map.
                    if (tile.Generator.Color != Color.white)
                    {
                        if (!m_colorMap.TryGetValue(tile.Generator.Color, out var tiles))
                        {
                            tiles = new List<Tile>();
                            m_colorMap.Add(tile.Generator.Color, tiles);
                        }

                        tiles.Add(tile);
                    }
                }
            }
        }

        public override void StartModule()
        {
            base.StartModule();

            gameObject.SetActive(true);
        }

        public override void DeactivateModule()
        {
            base.DeactivateModule();

            gameObject.SetActive(false);
        }

        private void OnFingerUp(LeanFinger finger)
        {
            if (m_startObject != null)
            {
                // The released tile is found by matching child positions, not through the cell
                // map.
                Transform tileObject = GetObjectInCell(m_tilemap.layoutGrid, m_tilemap.transform, finger.SnapshotScreenPosition.FromScreenToWorldPosition());
                if (tileObject != null)
                {
                    Tile finishTile = tileObject.GetComponent<Tile>();
                    // Releasing over a generator of the start's colour runs one more walk, which
                    // stops once it stands on that tile.
                    if (finishTile != null && finishTile.Generator.Color == m_startObject.Generator.Color)
                    {
                        StartCoroutine(DrawLines(finger, finishTile));
                    }
                }
            }

            // A path that the release leaves short of a generator of its colour is taken back, so that
            // no open path stays to block the cells it leads into.
            var walked = new List<Tile>();
            // Example: start S opens right into A, and A has no open side. The walk lists S and A
            // and stops on A, and because A is not a generator, both are closed.
            Tile end = m_startObject;
            // The visited list ends the walk if the sides lead back into a tile already passed.
            while (end != null && (end == m_startObject || !end.ContainsGenerator) && end.Collider.IsOpen && !walked.Contains(end))
            {
                walked.Add(end);
                // Way is added as the cell offset of the open side. A failed lookup sets end to
                // null, which ends the walk.
                m_tilesPoses.TryGetValue(end.ModulePosition + (Vector3Int) end.Collider.Way, out end);
            }
            // A null end means the path ran off the grid, and an end on the start means it
            // returned there; both count as unfinished.
            if (end == null || end == m_startObject || !end.ContainsGenerator)
                walked.ForEach(tile => tile.Collider.Close());

            // Every release wipes the cable points of all tiles with the default generator colour,
            // whichever path they were on.
            foreach (var tile in m_tilesPoses.Values)
            {
                if (tile.Generator.Color == default)
                {
                    tile.Cable.RemoveAllPoints();
                }
            }

            // The win check runs after every release, even when no path was started.
            CheckWin();
        }

        private void OnFingerDown(LeanFinger finger)
        {
            // A path starts only on a pressed generator.
            m_startObject = null;
            Transform tileObject = GetObjectInCell(m_tilemap.layoutGrid, m_tilemap.transform, finger.SnapshotScreenPosition.FromScreenToWorldPosition());
            if (tileObject != null && tileObject.TryGetComponent(out Tile targTile) && targTile.ContainsGenerator)
            {
                // Each press appends the generator to its colour list again, so CheckWin walks
                // from it once for each entry.
                if (!m_colorMap.TryGetValue(targTile.Generator.Color, out var tiles))
                {
                    tiles = new List<Tile>();
                    m_colorMap.Add(targTile.Generator.Color, tiles);
                }

                tiles.Add(targTile);
                m_startObject = targTile;
            }
            
            // The walk starts even when the press missed a generator, but then lays no path.
            StartCoroutine(DrawLines(finger, null));
        }

        private IEnumerator DrawLines(LeanFinger finger, Tile targTile)
        {
            // Direction of the next step as Towards returns it: 0 up, 1 right, 2 down, 3 left. -1
            // means stay.
            int neighbour = 0;
            // The cell the walk stands on. The steps below happen only while it equals the current
            // tile's cell, which is set by the near-centre check or by the reset after a refused
            // step.
            Vector2Int nextTilePos = default;
            // The walk begins at the tile in the finger's cell. If there is no tile there, it ends
            // on the first pass.
            m_tilesPoses.TryGetValue(m_tilemap.WorldToCell(finger.SnapshotScreenPosition.FromScreenToWorldPosition()), out var nextTile);
            // With targTile null, the loop runs until release; with a finish tile, it also stops
            // on reaching that tile.
            while (targTile != nextTile &&
                   !finger.Up)
            {
                if (nextTile == null)
                {
                    break;
                }

                // Near means within half the cell's diagonal; for 1 by 1 cells that is about 0.707
                // units from the tile's centre.
                if (Vector3.Distance(nextTile.transform.position, finger.SnapshotScreenPosition.FromScreenToWorldPosition()) < m_tilemap.cellSize.magnitude / 2)
                {
                    if (!nextTile.ContainsGenerator && nextTile.Path.Parent.gameObject.activeInHierarchy && !nextTile.Path.AreAllWaysLocked())
                    {
                        Vector2Int pos;
                        switch (neighbour)
                        {
                            case 0:
                                pos = nextTilePos + Vector2Int.up;
                                if ((Vector3Int) pos == nextTile.ModulePosition - Vector3Int.up)
                                {
                                    neighbour = 2;
                                }

                                break;
                            case 1:
                                pos = nextTilePos + Vector2Int.right;
                                if ((Vector3Int) pos == nextTile.ModulePosition - Vector3Int.right)
                                {
                                    neighbour = 3;
                                }

                                break;
                            case 2:
                                pos = nextTilePos + Vector2Int.down;
                                if ((Vector3Int) pos == nextTile.ModulePosition - Vector3Int.down)
                                {
                                    neighbour = 0;
                                }

                                break;
                            case 3:
                                pos = nextTilePos + Vector2Int.left;
                                if ((Vector3Int) pos == nextTile.ModulePosition - Vector3Int.left)
                                {
                                    neighbour = 1;
                                }

                                break;
                        }
                    }
                    {
                        // Every tile the finger comes near is appended to the list for its own
                        // generator colour, so CheckWin also walks from tiles the path passed
                        // over.
                        if (!m_colorMap.TryGetValue(nextTile.Generator.Color, out var tiles))
                        {
                            tiles = new List<Tile>();
                            m_colorMap.Add(nextTile.Generator.Color, tiles);
                        }

                        tiles.Add(nextTile);
                    }

                    nextTilePos = (Vector2Int) nextTile.ModulePosition;
                }

                // The walk heads for the finger's cell while it is a neighbour the path may go on into.
                neighbour = Towards(nextTile, m_tilemap.WorldToCell(finger.SnapshotScreenPosition.FromScreenToWorldPosition()));

                bool nullCollider = true;
                switch (neighbour)
                {
                    case 0:
                        // nextTilePos + d equals ModulePosition + d only when nextTilePos equals
                        // the tile's own cell.
                        if ((Vector3Int) (nextTilePos + Vector2Int.up) == nextTile.ModulePosition + Vector3Int.up)
                        {
                            // Moving in a direction opens the side of the tile that the path
                            // leaves it through.
                            nextTile.Collider.Up = true;
                            nextTilePos += Vector2Int.up;
                            nullCollider = false;
                        }
                        break;
                    case 1:
                        // Example: a tile at (2,3) with the finger in (3,3). Towards returns 1,
                        // Right opens, and the walk moves to (3,3).
                        if ((Vector3Int) (nextTilePos + Vector2Int.right) == nextTile.ModulePosition + Vector3Int.right)
                        {
                            nextTile.Collider.Right = true;
                            nextTilePos += Vector2Int.right;
                            nullCollider = false;
                        }
                        break;
                    case 2:
                        if ((Vector3Int) (nextTilePos + Vector2Int.down) == nextTile.ModulePosition + Vector3Int.down)
                        {
                            nextTile.Collider.Down = true;
                            nextTilePos += Vector2Int.down;
                            nullCollider = false;
                        }
                        break;
                    case 3:
                        if ((Vector3Int) (nextTilePos + Vector2Int.left) == nextTile.ModulePosition + Vector3Int.left)
                        {
                            nextTile.Collider.Left = true;
                            nextTilePos += Vector2Int.left;
                            nullCollider = false;
                        }
                        break;
                }

                // A refused step leaves the walk on the same tile and sets nextTilePos to that
                // tile's cell for the next frame.
                if (nullCollider)
                {
                    nextTilePos = (Vector2Int) nextTile.ModulePosition;
                }

                // After a step this lookup finds the neighbour Towards already checked, so
                // nextTile stays non-null.
                m_tilesPoses.TryGetValue((Vector3Int) nextTilePos, out nextTile);

                // Yielding once per frame lets the walk follow the finger as it moves.
                yield return null;
            }
        }

        /// <summary>
        /// Walks each colour's tiles along their open sides and requires every visited tile's path
        /// to be visible, and every generator to be joined to another of its colour.
        /// </summary>
        private void CheckWin()
        {
            // The first colour that fails ends the check, so the module completes only when every
            // colour passes.
            foreach (var colorPaths in m_colorMap.Values)
            {
                // Collected per colour, so only the cells on this colour's walks must be visible.
                HashSet<Vector2Int> collectedTilePositions = new HashSet<Vector2Int>();
                HashSet<Tile> joinedGenerators = new HashSet<Tile>();
                foreach (var colorPath in colorPaths)
                {
                    Tile path = colorPath;
                    Vector2Int pos = (Vector2Int) path.ModulePosition;
                    // ReferenceEquals tests for the real null that a failed lookup leaves. The
                    // walk passes its starting tile and plain tiles, and stops on any other
                    // generator.
                    while (!UnityEngine.Object.ReferenceEquals(path, null) && (path == colorPath || !path.ContainsGenerator))
                    {
                        collectedTilePositions.Add(pos);
                        // Sides are tried in the order Left, Right, Down, Up, so a tile with more
                        // than one open side is followed through the first of them only.
                        bool hit = false;
                        // The path leaves a tile through one side, which the walk follows to the
                        // next tile.
                        if (path.Collider.Left)
                        {
                            pos += Vector2Int.left;
                            m_tilesPoses.TryGetValue((Vector3Int) pos, out path);
                            hit = true;
                        }

                        else if (path.Collider.Right)
                        {
                            pos += Vector2Int.right;
                            m_tilesPoses.TryGetValue((Vector3Int) pos, out path);
                            hit = true;
                        }

                        else if (path.Collider.Down)
                        {
                            pos += Vector2Int.down;
                            m_tilesPoses.TryGetValue((Vector3Int) pos, out path);
                            hit = true;
                        }

                        else if (path.Collider.Up)
                        {
                            pos += Vector2Int.up;
                            m_tilesPoses.TryGetValue((Vector3Int) pos, out path);
                            hit = true;
                        }
                        // A tile with no open side ends the walk on that tile.
                        if (!hit)
                        {
                            break;
                        }
                    }
                    // A walk that runs off the grid fails the whole check at once.
                    if (ReferenceEquals(path, null))
                    {
                        return;
                    }

                    // A walk from a generator that ends on another generator of its colour joins the two.
                    if (path != colorPath && path.ContainsGenerator && path.Generator.Color == colorPath.Generator.Color)
                    {
                        // Both ends are marked, so a generator with no open side is still joined
                        // by a walk that arrives at it. A colour with a single generator can never
                        // pass.
                        joinedGenerators.Add(colorPath);
                        joinedGenerators.Add(path);
                    }

                    // The end tile's cell counts as well, so the tile a path ends on must also be
                    // visible.
                    collectedTilePositions.Add(pos);
                }

                foreach (var positions in collectedTilePositions)
                {
                    var tilePos = (Vector3Int) positions;
                    // Each collected cell is in the map, because a walk that leaves the map has
                    // already returned.
                    if (!m_tilesPoses[tilePos].Path.Parent.gameObject.activeInHierarchy)
                    {
                        return;
                    }
                }

                // Every generator of the colour must be joined.
                if (colorPaths.Exists(tile => tile.ContainsGenerator && !joinedGenerators.Contains(tile)))
                {
                    return;
                }
            }

            Debug.Log("Win");
            Debug.Log("Win");

            TryCompleteModule();
        }

        /// <summary>
        /// The direction (0 up, 1 right, 2 down, 3 left) from the tile to the cell when the path may go on into it:
        /// the cell is a neighbour whose tile is open and no path leaves or enters yet, plain or a generator of the
        /// start's colour, and the path has not ended on a generator; -1 otherwise.
        /// </summary>
        private int Towards(Tile tile, Vector3Int cell)
        {
            // Only the four direct neighbours match; a diagonal cell or one two away gives -1.
            // Example: tile (2,3) and cell (2,4) give 0, up.
            int direction = Array.IndexOf(new[] { Vector3Int.up, Vector3Int.right, Vector3Int.down, Vector3Int.left }, cell - tile.ModulePosition);
            // Stepping back into the start is refused by next == m_startObject, and stepping back
            // into any earlier tile by LeadsInto, since the tile before it leads into it.
            if (direction < 0 || m_startObject == null || (tile.ContainsGenerator && tile != m_startObject)
                || !m_tilesPoses.TryGetValue(cell, out Tile next) || next == m_startObject
                || !next.Path.Parent.gameObject.activeInHierarchy || next.Path.AreAllWaysLocked() || LeadsInto(cell)
                || (next.ContainsGenerator && next.Generator.Color != m_startObject.Generator.Color))
            {
                return -1;
            }

            return direction;
        }

        /// <summary>Whether the path of a neighbour of the cell leads into it, so that a path ends there.</summary>
        private bool LeadsInto(Vector3Int cell) =>
            (m_tilesPoses.TryGetValue(cell + Vector3Int.down, out Tile below) && below.Collider.Up)
            || (m_tilesPoses.TryGetValue(cell + Vector3Int.up, out Tile above) && above.Collider.Down)
            || (m_tilesPoses.TryGetValue(cell + Vector3Int.left, out Tile left) && left.Collider.Right)
            || (m_tilesPoses.TryGetValue(cell + Vector3Int.right, out Tile right) && right.Collider.Left);

        private static Transform GetObjectInCell(UnityEngine.GridLayout grid, Transform parent, Vector3 position)
        {
            int childCount = parent.childCount;
            Vector3Int cell = grid.layoutGrid.WorldToCell(position);
            Vector3 localPlace = grid.layoutGrid.GetCellCenterWorld(cell) - grid.transform.position;
            for (int i = 0; i < childCount; i++)
            {
                Transform child = parent.GetChild(i);
                Vector3 childLocalPlace = child.transform.localPosition;
                // A child counts as in the cell when its local position lies within 0.5 units of
                // the cell centre's offset from the grid position. The Vector2 conversion drops z.
                if (Vector2.Distance(childLocalPlace, localPlace) < .5f)
                {
                    return child;
                }
            }

            // With no child near the centre, null is returned: the press then has no start and the
            // release has no finish.
            return null;
        }
    }
}
