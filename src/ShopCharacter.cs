using UnityEngine;

public class ShopCharacter : MonoBehaviour
{
    [SerializeField]
    private Transform _center;

    private Vector3 _originPosition;
    [SerializeField]
    private float _scaleOffset = 75f;
    [SerializeField]
    private float _frontOffset = 100f;

    void Start()
    {
        _originPosition = transform.localPosition;
    }
    void Update()
    {
        if (_center != null)
        {
            // Distance from _center on x divided by _scaleOffset: 0 at the centre, 1 at 75 units.
            float positionValue = Mathf.Abs(_center.InverseTransformPoint(transform.position).x - _center.localPosition.x) / _scaleOffset;
            // Inside [0, 1) the character moves toward the viewer and grows up to 2x. For example,
            // 0.25 gives scale 1.75 and z offset -75. 1 and beyond resets to the rest pose.
            if (positionValue >= 0f && positionValue < 1f)
            {
                transform.localPosition = _originPosition + new Vector3(0f, 0f, -Mathf.Lerp(0f, _frontOffset, 1f - positionValue));
                transform.localScale = Vector3.one * Mathf.Lerp(1f, 2f, 1f - positionValue);
            }
            else
            {
                transform.localPosition = _originPosition;
                transform.localScale = Vector3.one;
            }
        }
    }
}
