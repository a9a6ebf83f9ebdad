/*
 * Each frame, places the object on a quadratic Bezier curve from the origin, through the control
 * point (1,1,0), to (2,0,0), at parameter t.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
  public float t;

  void Start()
  {

  }

  void Update()
  {
    transform.position = bezier(Vector3.zero, Vector3.up + Vector3.right, Vector3.right * 2, t);

  }

  /// <summary>
  /// Example: mu 0.5 gives weights 0.25, 0.5 and 0.25, so the point is (1, 0.5, 0).
  /// </summary>
  Vector3 bezier(Vector3 p1, Vector3 p2, Vector3 p3, float mu)
  {
    float mum1, mum12;
    float mu2 = mu * mu;
    mum1 = 1 - mu;
    mum12 = mum1 * mum1;

    Vector3 result = new Vector3();
    result.x = p1.x * mum12 + 2 * p2.x * mum1 * mu + p3.x * mu2;
    result.y = p1.y * mum12 + 2 * p2.y * mum1 * mu + p3.y * mu2;
    result.z = p1.z * mum12 + 2 * p2.z * mum1 * mu + p3.z * mu2;
    return result;
  }

}
