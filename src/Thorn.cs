/*
 * Cycles a spike through three positions: rest at targetPos[2], a warning rise to targetPos[0],
 * then a strike to targetPos[1], with a sound at each stage. During the strike it kills the player
 * on contact. SaveData and LoadData store the timing settings as raw binary.
 */
using System.Collections;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Thorn : MonoBehaviour
{

  public Transform moveTarget;
  public Vector3[] targetPos;

  public float waitTime;
  public bool damageAble;

  public bool randomWaitTime = true;
  public float speed = 10;

  void OnEnable()
  {
    // 코루틴 함수 시작하기
    if (randomWaitTime)
    {
      // The random start offset of 0 to 1 s keeps neighbouring thorns out of step.
      StartCoroutine(ThornProcess(Random.Range(0, 1.0f)));
    }

    else
    {
      StartCoroutine(ThornProcess(waitTime));
    }

  }

  IEnumerator ThornProcess(float rndTime)
  {

    // Starts retracted. targetPos needs at least three entries.
    moveTarget.localPosition = targetPos[2];

    yield return new WaitForSeconds(rndTime);

    // 자식객체 전체 움직이기 0, 1, 2 움직이면서 데미지 옵션 조절
    float deltaTime = 0;

    while (true)
    {

      yield return new WaitForSeconds(1.0f);

      if (SoundManager.instance)
      {
        SoundManager.instance.PlaySFX(SFX.TRAP_TRAP, transform.position);
      }

      deltaTime = 0;
      while (deltaTime < 1)
      {
        deltaTime += Time.deltaTime * 2;
        // Each step lerps from the current position, not from a fixed start, so the motion eases
        // out. Adding deltaTime × 2 ends the move in about 0.5 s.
        moveTarget.localPosition = Vector3.Lerp(moveTarget.localPosition, targetPos[0], deltaTime);

        yield return new WaitForEndOfFrame();
      }

      yield return new WaitForSeconds(0.1f);

      if (SoundManager.instance)
      {
        SoundManager.instance.PlaySFX(SFX.TRAP_SPEAR, transform.position);
      }

      damageAble = true;

      deltaTime = 0;

      while (deltaTime < 1)
      {
        deltaTime += Time.deltaTime * 2.5f;
        // At a rate of 2.5, the strike lasts about 0.4 s, and the player is checked against a 0.5
        // radius on every frame of it.
        moveTarget.localPosition = Vector3.Lerp(moveTarget.localPosition, targetPos[1], deltaTime);

        // 여기서 플레이어 인에 들었는지 체크하기
        if (Player.instance.IsCollisionWithPlayer(transform, 0.5f))
        {
          Player.instance.Dead(DEADSTYLE.DESTROY);
        }

        yield return new WaitForEndOfFrame();
      }

      moveTarget.localPosition = targetPos[1];

      yield return new WaitForSeconds(0.1f);
      // damageAble stays true from the strike's start until 0.1 s after it ends.
      damageAble = false;

      deltaTime = 0;
      while (deltaTime < 1)
      {
        deltaTime += Time.deltaTime * 2.5f;
        moveTarget.localPosition = Vector3.Lerp(moveTarget.localPosition, targetPos[2], deltaTime);

        yield return new WaitForEndOfFrame();
      }

      moveTarget.localPosition = targetPos[2];

    }

  }

  /// <summary>
  /// randomWaitTime, waitTime, then speed; LoadData reads them in this order.
  /// </summary>
  public void SaveData(ref FileStream fs, ref BinaryWriter bw)
  {
    bw.Write(randomWaitTime);
    bw.Write(waitTime);
    bw.Write(speed);
  }

  /// <summary>
  /// This must read the fields in SaveData's order: one bool byte, then two 4-byte floats.
  /// </summary>
  public void LoadData(ref Stream fs, ref BinaryReader br)
  {
    randomWaitTime = br.ReadBoolean();
    waitTime = br.ReadSingle();
    speed = br.ReadSingle();
  }

}
