/*
 * Keeps a per-renderer mask texture that starts fully opaque and clears square patches of it along
 * the path of a drag across the mesh. Init builds the mask and material copy, SetStartPosition
 * sets where a stroke begins, and CleanSprite clears from there toward each new hit while cleaning
 * is enabled. Clearing also lowers a count of opaque pixels, which
 * CurrentWaterVisiblePixelsPercent turns into a percentage. PaintOver destroys the mask, after
 * which further cleaning does nothing.
 */
using System;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace SpriteCleaner
{
    public class SpriteCleaner : MonoBehaviour
    {
        private static readonly int MaskTex = Shader.PropertyToID("_MaskTex");

        [Header("Refs")]
        [SerializeField] private MeshRenderer _meshRenderer;
        
        [Header("Settings")]
        [SerializeField]
        private int _cleanRadius;

        private Texture2D _maskTexture;
        private Material _material;
        private Color[] _textureColors;
        private Color _drawColorMask;
        private Color _startColorMask;

        private Vector2Int _lastPosition;
        private bool _isDrawing;

        private float _currentWaterVisiblePixels;
        private float _pixelPerPercent;
        private int _maskWidth;
        private int _maskHeight;

        public float CurrentWaterVisiblePixelsPercent
        {
            // _pixelPerPercent is 100 divided by the total pixel count; e.g. on a 256x256 mask,
            // 58982 pixels left give about 90.
            get => _currentWaterVisiblePixels * _pixelPerPercent;
        }

        public void Init(DrawState drawState)
        {
            CreateTexture();
            // The mesh is shown only when the state is WaterVisible.
            _meshRenderer.enabled = drawState == DrawState.WaterVisible;
            _meshRenderer.material.SetColor("_Color", _startColorMask);
        }

        public void SetStartPosition(RaycastHit hit)
        {
            // Texture coordinates are scaled to mask pixels; e.g. UV (0.5, 0.25) on a 512x256 mask
            // gives (256, 64). Calling this before a stroke makes it start at the touch point
            // rather than where the last stroke ended.
            _lastPosition = new Vector2Int((int)(hit.textureCoord.x * _maskWidth),
                (int)(hit.textureCoord.y * _maskHeight));
        }

        public void PaintOver()
        {
            Destroy(_material);
            Destroy(_maskTexture);

            _meshRenderer.material.SetColor("_Color", _drawColorMask);
            _meshRenderer.enabled = false;
        }

        public void CleanSprite(RaycastHit hit)
        {
            // Hits are ignored until SetCleanerEnable(true).
            if (!_isDrawing)
                return;
            
            UpdateTexture(hit);
        }

        public void SetCleanerEnable(bool isEnable)
        {
            _isDrawing = isEnable;
        }
        
        public void SetWaterVisible(bool isVisible)
        {
            _meshRenderer.enabled = isVisible;
        }

        private void CreateTexture()
        {
            // A copy of the shared material is made so that this renderer's mask does not change
            // other objects that use the same material.
            var newMaterial = new Material(_meshRenderer.sharedMaterial);
            _meshRenderer.material = newMaterial;
            _material = _meshRenderer.material;

            _maskWidth = _material.mainTexture.width;
            _maskHeight = _material.mainTexture.height;

            _currentWaterVisiblePixels = _maskWidth * _maskHeight;
            _pixelPerPercent = 100 / _currentWaterVisiblePixels;

            _maskTexture = new Texture2D(_maskWidth, _maskHeight, TextureFormat.ARGB32, false);

            var colors = _maskTexture.GetPixels();
            // Every mask pixel gets alpha 1, so the whole mask starts opaque and the visible count
            // starts at the full pixel total.
            _textureColors = colors.Select(pixel => new Color(pixel.r, pixel.g, pixel.b, 1)).ToArray();

            _maskTexture.SetPixels(_textureColors);
            _maskTexture.Apply();
            _material.SetTexture(MaskTex, _maskTexture);
        }

        private void UpdateTexture(RaycastHit hit)
        {
            // Unity's == returns true for a destroyed texture, so after PaintOver no more cleaning
            // happens.
            if (_maskTexture == null)
                return;
            
            var currentPosition = new Vector2Int((int)(hit.textureCoord.x * _maskWidth),
                (int)(hit.textureCoord.y * _maskHeight));

            do
            {
                // The square spans 2*radius on each side, so a radius of 5 covers 10x10 pixels.
                // By the mask's edges only its part on the mask is taken.
                var blockX = Mathf.Max(_lastPosition.x - _cleanRadius, 0);
                // E.g. with radius 5 and a last x of 2, blockX is 0 and the width is 7 - 0 = 7.
                var blockY = Mathf.Max(_lastPosition.y - _cleanRadius, 0);
                var blockWidth = Mathf.Min(_lastPosition.x + _cleanRadius, _maskWidth) - blockX;
                var blockHeight = Mathf.Min(_lastPosition.y + _cleanRadius, _maskHeight) - blockY;
                var pixels = _maskTexture.GetPixels(blockX, blockY,
                    blockWidth, blockHeight);

                // The count is taken before clearing, so pixels already cleared by an overlapping
                // square are not subtracted twice.
                var counter = pixels.Count(pixel => pixel.a == 1);

                for (var i = 0; i < pixels.Length; i++)
                {
                    var pixel = pixels[i];
                    if (!(pixel.a > 0f)) continue;
                    pixel = Color.clear;
                    pixels[i] = pixel;
                }

                _currentWaterVisiblePixels -= counter;

                _maskTexture.SetPixels(blockX, blockY,
                    blockWidth, blockHeight, pixels);

                // The point moves one pixel per pass on each axis toward the hit, diagonally first
                // and then straight; e.g. from (10,10) to (13,11) squares are cleared at (10,10),
                // (11,11) and (12,11). The square at the hit itself is cleared as the start of the
                // next call. A hit equal to the last point clears one square.
                var xStep = Math.Sign(currentPosition.x - _lastPosition.x);
                var yStep = Math.Sign(currentPosition.y - _lastPosition.y);

                _lastPosition = new Vector2Int(_lastPosition.x + xStep, _lastPosition.y + yStep);
            } while (_lastPosition.x != currentPosition.x || _lastPosition.y != currentPosition.y);

            // Apply is called once after the whole path rather than for each square.
            _maskTexture.Apply();
        }
    }
}
