/*
 * Drives two LockNumber displays, current and next, as a counter that wraps within inclusive
 * bounds. Init must run before anything else: it stores the bounds, angle, scale and color, builds
 * the rotation step, records the next display's distance from its parent, and seeds both numbers.
 * Each Next call moves the current display to where the next one is, turns the next display one
 * step about the up axis, places it at its recorded distance, then advances the counter.
 * UpdateNumbers writes _lastSpawnNumber and its successor to the two displays.
 */
using UnityEngine;

namespace CylinderLocks
{
    public partial class NumberGenerator : MonoBehaviour
    {
        public int CurrentNumber => _currentLockNumber.Number;

        [SerializeField]
        private LockNumber _currentLockNumber;

        [SerializeField]
        private LockNumber _nextLockNumber;

        [Header("Scale number depends on Z position")]
        private float _numberMultipleScale;

        private Color _color;

        [Header("Numbers")]
        private Vector2Int _numberBounds;

        private int _lastSpawnNumber;

        private float _rotationAngle;
        private float _currentRotationAngle;

        private Quaternion _nextNumberRotation;
        private float _nextNumberPositionMagnitude;

        public void Init(Vector2Int numberBounds, float rotationAngle, float multipleScale, Color color)
        {
            _numberBounds = numberBounds;

            _rotationAngle = rotationAngle;
            _numberMultipleScale = multipleScale;
            _color = color;

            _nextNumberRotation = Quaternion.AngleAxis(_rotationAngle, Vector3.up);
            // Read once here so that every later step keeps the next display at this same
            // distance.
            _nextNumberPositionMagnitude = _nextLockNumber.Transform.localPosition.magnitude;
            SetStartNumbers();
        }

        public void Next()
        {
            _currentLockNumber.Transform.position = _nextLockNumber.Transform.position;

            _nextLockNumber.Transform.localRotation *= _nextNumberRotation;
            // The new forward already includes the rotation just applied, so the display swings
            // around its parent at a fixed distance.
            _nextLockNumber.Transform.localPosition = _nextLockNumber.Transform.forward * _nextNumberPositionMagnitude;
            
            IncreaseNumber();
        }

        /// <summary>
        /// Does the same as SetStartNumbers except that it does not reapply the text color.
        /// </summary>
        public void Reset()
        {
            _lastSpawnNumber = _numberBounds.x;
            _currentLockNumber.Number = _numberBounds.x;
            _nextLockNumber.Number = _numberBounds.x + 1;
            UpdateNumbers();
        }
        
        private void SetStartNumbers()
        {
            _lastSpawnNumber = _numberBounds.x;

            InitNumber(_currentLockNumber, _numberBounds.x);
            InitNumber(_nextLockNumber, _numberBounds.x + 1);

            UpdateNumbers();
        }

        private void IncreaseNumber()
        {
            SetNumberRotation(_currentLockNumber.Transform);
            // Advances the counter with wrap-around. With bounds (0, 9), a value of 9 becomes 0.
            IncreaseAndClampValue(ref _lastSpawnNumber, _numberBounds);
            
            _currentLockNumber.Number = _nextLockNumber.Number;
            // Passing this by ref requires Number to be a field of LockNumber, not a property.
            IncreaseAndClampValue(ref _nextLockNumber.Number, _numberBounds);
            // The displays are rewritten from _lastSpawnNumber, which overrides the values
            // assigned just above.
            UpdateNumbers();
        }

        private void ResetNumber()
        {
            _lastSpawnNumber = _numberBounds.x;
            
            InitNumber(_currentLockNumber, _numberBounds.x);
            InitNumber(_nextLockNumber, _numberBounds.x + 1);
            UpdateNumbers();
        }

        private void UpdateNumbers()
        {
            int current;

            // The accumulated angle starts again from zero whenever the counter reaches 1.
            if (_lastSpawnNumber == 1)
                _currentRotationAngle = 0;

            current = _lastSpawnNumber;
            _currentLockNumber.SetNumber(current);

            // The loop runs exactly once, so next shows the value after current. With bounds (1,
            // 3) and current 3, next shows 1.
            for (var i = 0; i < 1; i++)
            {
                IncreaseAndClampValue(ref current, _numberBounds);
                _nextLockNumber.SetNumber(current);
            }
        }

        /// <summary>One up, back to the lower bound past the upper one.</summary>
        private static void IncreaseAndClampValue(ref int value, Vector2Int bounds)
        {
            // With bounds (1, 3), a value of 2 becomes 3 and a value of 3 becomes 1.
            value = value + 1 > bounds.y ? bounds.x : value + 1;
        }

        private void InitNumber(LockNumber lockNumber, int number)
        {
            lockNumber.TextColor = _color;
            lockNumber.Number = number;
        }
        
        private void SetNumberRotation(Transform numberTransform)
        {
            // The scale grows by _numberMultipleScale for each 10 units of world distance from the
            // origin. It adds to the existing scale, so it compounds over calls. For example, with
            // scale 1, a multiple of 0.5 and a distance of 20, the new scale is 1 + 0.5 × 2 = 2.
            var positionMagnitude = numberTransform.position.magnitude;
            var multiple = positionMagnitude / 10.0f;
            var scale = numberTransform.localScale.x + _numberMultipleScale * multiple;
            numberTransform.localScale = new Vector3(scale, scale, scale);

            _currentRotationAngle += _rotationAngle;

            // This is rebuilt from the same angle, so it equals the rotation made in Init.
            _nextNumberRotation = Quaternion.AngleAxis
                (_rotationAngle, Vector3.up);
        }
    }
}
