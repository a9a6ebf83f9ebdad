/*
 * Two jaws rotate 90° about z in opposite directions, then back, on a loop that starts after a
 * random delay. While damageAble is set, a separate coroutine checks for the player on every
 * physics step and kills the player on contact.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trap : MonoBehaviour
{

  public Transform[] traps;

  // 데미지 옵션 정하기
  public bool damageAble = false;

  bool needCheck = true;
  void OnEnable()
  {

    // 시작 시 코루틴 함수 호출하기
    StartCoroutine(TrapProcess(Random.Range(0, 3)));

    // The collision check starts right away, but it does nothing until damageAble is set.
    StartCoroutine(CheckCollision());

  }

  /// <summary>
  /// Random.Range(0, 3) is the integer overload here, so the delay is 0, 1 or 2 seconds.
  /// </summary>
  IEnumerator TrapProcess(float rndTime)
  {

    yield return new WaitForSeconds(rndTime);

    StartCoroutine(TrapRotate(traps[0], Vector3.forward * 90));
    StartCoroutine(TrapRotate(traps[1], Vector3.forward * -90));

  }

  IEnumerator TrapRotate(Transform tr, Vector3 targerEulerAngle)
  {

    while (true)
    {

      float deltaTime = 0;
      while (deltaTime < 1)
      {
        // At a rate of 10, the jaws close in about 0.1 s, and damage turns on past 80 % of the
        // swing.
        deltaTime += Time.deltaTime * 10;

        if (deltaTime > 0.8f)
        {
          damageAble = true;
        }

        tr.localEulerAngles = Vector3.Lerp(Vector3.zero, targerEulerAngle, deltaTime);
        yield return new WaitForEndOfFrame();
      }

      tr.localEulerAngles = targerEulerAngle;

      if (SoundManager.instance)
      {
        SoundManager.instance.PlaySFX(SFX.TRAP_TRAP, transform.position);
      }

      yield return new WaitForSeconds(1.0f);

      deltaTime = 0;
      while (deltaTime < 1)
      {
        // At a rate of 5, the jaws open in about 0.2 s, and damage turns off halfway. Both jaw
        // coroutines write the same damageAble flag.
        deltaTime += Time.deltaTime * 5;

        if (deltaTime > 0.5f)
        {
          damageAble = false;
        }

        tr.localEulerAngles = Vector3.Lerp(targerEulerAngle, Vector3.zero, deltaTime);

        yield return new WaitForEndOfFrame();
      }

      tr.localEulerAngles = Vector3.zero;
      // A full cycle takes about 3.3 s: 0.1 closing, 1 held, 0.2 opening and 2 at rest.
      yield return new WaitForSeconds(2.0f);

    }

  }

  IEnumerator CheckCollision()
  {
    while (true)
    {

      if (damageAble && Player.instance.IsCollisionWithPlayer(transform, 0.5f))
      {
        Player.instance.Dead(DEADSTYLE.DESTROY);
      }

      yield return new WaitForFixedUpdate();

    }
  }
}
