/*
 * Models one tile whose ends are cell offsets that turn with it; it joins any neighbour whose own
 * end points back. The module calls UpdateNeighborhoods on every tile and then ConnectFromStart on
 * the source. That walks the joined neighbours depth first, giving every reached tile the same
 * group list and a connected state. Changes to IsConnected swap materials and play effects, and
 * the source also plays periodic effects until stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using UnityEngine.Tilemaps;
using static Instrument;

namespace Modules.Bioshok
{
    public class Tile : MonoBehaviour, IInteractable
    {
        public enum PointType
        {
            Start = 1,
            End = 2,
            Usual = 3
        }

        /// <summary>
        /// Both follow m_isStarted, which only StartTile sets and StopTile clears.
        /// </summary>
        public bool IsModuleActive => m_isStarted;
        public bool IsInteractable => m_isStarted;
        public bool IsForceInteractable => false;

        public PointType Type { get; private set; }
        public Vector3Int Position { get; private set; }
        public BoolReactiveProperty IsConnected { get; private set; }
        public List<Tile> Neighborhoods { get; private set; }
        public List<Tile> Group { get; set; }

        /// <summary>
        /// These are offsets from Position to the cells this tile's ends face, and Rotate turns
        /// them in place.
        /// </summary>
        [SerializeField]
        private Vector3Int[] m_connectNeighborhoods;
        [SerializeField]
        private Renderer[] m_targetRendereres;
        [SerializeField]
        private BioshokConfig m_config;
        [SerializeField]
        private ParticleSystem[] m_connectedEffects;
        [SerializeField]
        private ParticleSystem[] m_periodicEffects;
        [SerializeField]
        private Vector2 m_periodicEffectsPlayBreak;


        private Func<Vector3Int, Tile> m_tileGetter;
        /// <summary>
        /// The tile this one was reached from in the last connection walk; it stays null for the
        /// start and is cleared on reset.
        /// </summary>
        private Tile m_connectionFrom;
        private bool m_isStarted;

        public void Init(PointType pointType, Vector3Int position, Func<Vector3Int, Tile> tileGetter)
        {
            Type = pointType;
            Position = position;
            m_tileGetter = tileGetter;
            Neighborhoods = new List<Tile>();
            // Alone in its own list, a tile no walk has reached never equals the start's group, so
            // the module does not reset it.
            Group = new List<Tile> { this };
            IsConnected = new BoolReactiveProperty(false);
            // UniRx replays the current false on subscribing, so the tile takes the off material
            // at once.
            IsConnected.Subscribe(OnConnectionChanged);
        }

        /// <summary>The tile the current flows from: it is connected and its effects play.</summary>
        public void StartTile()
        {
            Type = PointType.Start;
            m_isStarted = true;
            IsConnected.Value = true;
            foreach (var effect in m_periodicEffects)
                StartCoroutine(PlayPeriodicEffects(effect));
        }

        public void StopTile()
        {
            m_isStarted = false;
            StopAllCoroutines();
        }

        /// <summary>A connected tile glows and plays its connected effect; a cut one goes dark.</summary>
        private void OnConnectionChanged(bool value)
        {
            foreach (var renderer in m_targetRendereres)
                renderer.material = value ? m_config.OnMaterialGlow : m_config.OffMaterial;
            if (value)
                PlayConnectedEffect();
        }

        /// <summary>
        /// The neighbours joined to this tile: those its ends point at whose own ends point back.
        /// </summary>
        public void UpdateNeighborhoods()
        {
            Neighborhoods = new List<Tile>();
            foreach (var direction in m_connectNeighborhoods)
            {
                var neighbour = m_tileGetter(Position + direction);
                // Both sides must agree, so the neighbour needs an end at the opposite offset: for
                // direction (1,0,0) it needs (-1,0,0).
                if (neighbour != null && Array.IndexOf(neighbour.m_connectNeighborhoods, -direction) >= 0)
                    Neighborhoods.Add(neighbour);
            }
            // This order decides which neighbour the connection walk visits first.
            Neighborhoods.Sort(TileComparer);
        }

        /// <summary>
        /// Checks the config directions in order: at the first d where y = x + d, x sorts after y,
        /// and where x = y + d, before it; tiles that are not one step apart along any listed
        /// direction give -1.
        /// </summary>
        private int TileComparer(Tile x, Tile y)
        {
            foreach (var direction in m_config.Directions)
            {
                var targPosX = x.Position + direction;
                var targPosY = y.Position + direction;

                if (targPosX == y.Position) return 1;
                if (targPosY == x.Position) return -1;
            }

            return -1;
        }

        public bool TryRotate()
        {
            if (!IsCanRotate())
                return false;
            Rotate();
            return true;
        }

        public bool IsCanRotate()
        {
            // No condition blocks a turn, so TryRotate always turns and returns true.
            return true;
        }


        [ContextMenu(nameof(RandomRotate))]
        private void RandomRotate()
        {
            // Integer Random.Range excludes 4, giving zero to three quarter turns.
            for (var i = UnityEngine.Random.Range(0, 4); i > 0; i--)
                Rotate();
        }

        /// <summary>A quarter turn clockwise: the tile and the directions of its ends.</summary>
        [ContextMenu(nameof(Rotate))]
        void Rotate()
        {
            transform.Rotate(new Vector3(0f, 0f, -90f));
            for (var i = 0; i < m_connectNeighborhoods.Length; i++)
                m_connectNeighborhoods[i] = new Vector3Int(m_connectNeighborhoods[i].y, -m_connectNeighborhoods[i].x, m_connectNeighborhoods[i].z);
        }

        public void ResetConnection()
        {
            m_connectionFrom = null;

            IsConnected.Value = false;
        }

        public void UpdateConnectedGroup()
        {
            // Points every member at this tile's list so they all share one reference, which is
            // the equality the module's disconnect check relies on.
            foreach(var otherTile in Group)
            {
                otherTile.Group = Group;
            }
        }

        /// <summary>Joins the group and connects, with every neighbour not in it yet, from this tile.</summary>
        private void AddTileToConnectedGroup(List<Tile> group)
        {
            group.Add(this);
            Group = group;
            IsConnected.Value = true;
            foreach (var neighbour in Neighborhoods)
            {
                // This is checked for each neighbour because deeper calls may already have added
                // it, so each tile joins once and the walk ends.
                if (group.Contains(neighbour))
                    continue;
                neighbour.m_connectionFrom = this;
                neighbour.AddTileToConnectedGroup(group);
            }
        }

        /// <summary>The start tile's group: every tile the current reaches from it.</summary>
        public void ConnectFromStart()
        {
            // A new list is made on each call, so tiles of the previous chain keep the old list
            // and can be told apart.
            AddTileToConnectedGroup(new List<Tile>());
        }

        public void PlayConnectedEffect()
        {
            foreach(var effect in m_connectedEffects)
            {
                effect.Play();
            }
        }

        private IEnumerator PlayPeriodicEffects(ParticleSystem periodicEffect)
        {
            while (IsModuleActive)
            {
                var breakTime = UnityEngine.Random.Range(m_periodicEffectsPlayBreak.x, m_periodicEffectsPlayBreak.y);

                yield return new WaitForSeconds(breakTime);

                // Checked again after the pause so that a tile stopped in the meantime does not
                // play.
                if (IsModuleActive)
                {
                    periodicEffect.Play();
                }
            }
        }
    }
}
