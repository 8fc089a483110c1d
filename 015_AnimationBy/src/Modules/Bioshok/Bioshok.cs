/*
 * Runs a puzzle in which tiles placed by a tilemap are turned by taps until a connected chain
 * reaches the end tile. Awake registers each tilemap child that carries a Tile under its cell and
 * gives each tile a lookup into that map. StartModule picks a random non-end tile as the source
 * and connects from it. Each later tap turns one tile, rebuilds every tile's joined neighbours,
 * disconnects the previous chain and grows a new one from the start. Once the end tile is lit, the
 * tiles stop and the module completes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using UniRx;
using static Instrument;

namespace Modules.Bioshok
{
    public class Bioshok : GameModeModule
    {
        /// <summary>
        /// How many cell-changing hops GetTile follows before it stops.
        /// </summary>
        private const int MAX_ITERATIONS = 2;

        private Tile StartTile { get; set; }
        private Tile EndTile { get; set; }
        [SerializeField]
        private Tilemap m_tilemap;
        [SerializeField]
        private BioshokConfig m_config;

        private List<Tile> m_otherTiles;
        private Dictionary<Vector3Int, Tile> m_tilesPoses;

        private List<Tile> m_oldGroup;

        public override ModuleType ModuleType => ModuleType.Bioshok;

        public override bool InteractionControlled => false;

        /// <summary>
        /// Each object the tilemap placed becomes a tile of its cell, of the type its tile asset
        /// names.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            m_otherTiles = new List<Tile>();
            m_tilesPoses = new Dictionary<Vector3Int, Tile>();
            foreach (Transform child in m_tilemap.transform)
            {
                if (!child.TryGetComponent(out Tile tile))
                    continue;
                var position = m_tilemap.WorldToCell(child.position);
                m_tilesPoses.Add(position, tile);
                var asset = m_tilemap.GetTile<TileGameObject>(position);
                tile.Init(asset != null ? asset.Type : Tile.PointType.Usual, position, x => m_tilesPoses.ContainsKey(x) ? GetTile(x) : null);
            }
        }

        /// <summary>
        /// Resolves a cell to a tile: while a tile is registered at the current cell, it moves to
        /// that tile's world position rounded to integers, counting only hops that change the cell,
        /// up to MAX_ITERATIONS; it then returns the object the tilemap instantiated at the final
        /// cell. For a tile registered at (1,2,0) that stands at (1,2,0), the loop ends at once and
        /// the object at (1,2,0) is returned.
        /// </summary>
        public Tile GetTile(Vector3Int position)
        {
            var oldPosition = Vector3Int.down;

            var iterations = 0;
            while (iterations < MAX_ITERATIONS)
            {
                if (m_tilesPoses.TryGetValue(position, out var tile))
                {
                    oldPosition = position;
                    position = Vector3Int.RoundToInt(tile.transform.position);

                    if (oldPosition != position) iterations++;
                    else break;
                }
                else break;
            }

            return m_tilemap.GetInstantiatedObject(position).GetComponent<Tile>();
        }

        public override void StartModule()
        {
            base.StartModule();
            StartTiles();
            InteractWithTile(StartTile, true);
        }

        private void StartTiles()
        {
            // This is null when no tile is typed End, and then InteractWithTile never completes
            // the module.
            EndTile = m_tilesPoses.Values.FirstOrDefault(x => x.Type == Tile.PointType.End);

            var connectableTiles = m_tilesPoses.Values.Where(x => x.Type != Tile.PointType.End).ToList();

            // At least one non-end tile is needed; integer Random.Range excludes Count, so the
            // index is always in range.
            var startTileIndex = Random.Range(0, connectableTiles.Count);
            StartTile = connectableTiles[startTileIndex];
            StartTile.StartTile();
            connectableTiles.RemoveAt(startTileIndex);

            m_otherTiles.AddRange(connectableTiles);
        }

        private void StopTiles() => m_tilesPoses.Values.ForEach(x => x.StopTile());

        public override void DeactivateModule()
        {
            m_tilesPoses.Values.ForEach(x => Destroy(x.gameObject));
            m_otherTiles.Clear();
        }

        /// <summary>A tapped tile turns.</summary>
        protected override void Interact(GameObject interactObject)
        {
            if (interactObject != null && interactObject.TryGetComponent(out Tile tile) && m_tilesPoses.ContainsValue(tile))
                InteractWithTile(tile);
        }

        private void CheckAndDisconnectTile(Tile tile)
        {
            // This compares references: every tile the last ConnectFromStart reached shares that
            // one list, while tiles it never reached keep their own.
            if (tile.Group == m_oldGroup)
            {
                tile.ResetConnection();
                return;
            }
        }


        /// <summary>
        /// Turns the tile (the start is only connected), then connects afresh from the start: the
        /// module completes when the current reaches the end.
        /// </summary>
        private void InteractWithTile(Tile targTile, bool isStart = false)
        {
            if (completed || (!isStart && !targTile.TryRotate()))
                return;

            // This is captured before ConnectFromStart swaps in a fresh list, since afterwards the
            // old chain could no longer be recognised.
            m_oldGroup = StartTile.Group;
            foreach (var tile in m_tilesPoses.Values)
            {
                // Every neighbour list is rebuilt before connecting, because a turn changes which
                // ends face each other and ConnectFromStart walks these lists.
                tile.UpdateNeighborhoods();
                CheckAndDisconnectTile(tile);
            }
            StartTile.ConnectFromStart();

            if (EndTile != null && EndTile.IsConnected.Value)
            {
                StopTiles();
                CompletedModule();
            }
        }

        public override void Update()
        {
            base.Update();
            if (IsModuleActive)
                m_config.UpdateMaterialGlow();
        }

        /// <summary>
        /// Returns the first child of parent that lies in the same grid cell as position, or null
        /// when there is none.
        /// </summary>
        private static Transform GetObjectInCell(GridLayout grid, Transform parent, Vector3 position)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                var child = parent.GetChild(i);
                if (grid.WorldToCell(position) == grid.WorldToCell(child.position)) return child;
            }

            return null;
        }
    }
}
