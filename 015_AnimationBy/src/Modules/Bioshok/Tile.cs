using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using UnityEngine.AddressableAssets;
using UnityEngine.Tilemaps;
using Instrument;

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

        public bool IsModuleActive => false;
        public bool IsInteractable => false;

        bool IInteractable.brx => false;

        public PointType Type { get; private set; }
        public Vector3Int Position { get; private set; }
        public BoolReactiveProperty IsConnected { get; private set; }
        public List<Tile> Neighborhoods { get; private set; }
        public List<Tile> Group { get; set; }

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
        private Tile m_connectionFrom;

        public void Init(PointType pointType, Vector3Int position, Func<Vector3Int, Tile> tileGetter)
        {
   
        }

        public void StartTile()
        {

        }

        public void StopTile()
        {

        }

        private void OnConnectionChanged(bool value)
        {

        }

        public void UpdateNeighborhoods()
        {

        }

        /// <summary>
        /// Orders x after y when some configured direction steps from x onto y, and before y when a
        /// direction steps from y onto x; unrelated pairs also give -1, so the order is not
        /// symmetric.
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
            return true;
        }

        public bool IsCanRotate()
        {
            return true;
        }


        [ContextMenu(nameof(RandomRotate))]
        private void RandomRotate()
        {

        }

        [ContextMenu(nameof(Rotate))]
        void Rotate()
        {

        }

        public void ResetConnection()
        {
            m_connectionFrom = null;

            IsConnected.Value = false;
        }

        public void UpdateConnectedGroup()
        {
            // Points every member at this tile's list, so all members share one list instance and
            // later edits to it are seen by all.
            foreach(var otherTile in Group)
            {
                otherTile.Group = Group;
            }
        }

        private void AddTileToConnectedGroup(List<Tile> group)
        {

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
            // The loop runs only while IsModuleActive is true and checks it again after the wait,
            // so an effect never plays once the module has stopped.
            while (IsModuleActive)
            {
                // Float Range, so the wait lies between x and y inclusive; x and y are seconds.
                var breakTime = UnityEngine.Random.Range(m_periodicEffectsPlayBreak.x, m_periodicEffectsPlayBreak.y);

                yield return new WaitForSeconds(breakTime);

                if (IsModuleActive)
                {
                    periodicEffect.Play();
                }
            }
        }
    }
}
