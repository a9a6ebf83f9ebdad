/*
 * Drops a row of spears. Init places the set and resets each spear to local y 0 and hidden.
 * SpawnSpear shows the spears one at a time, 0.1 s apart, and each one slides down to local y
 * -10.35. After the second spear, deadFunc is sent to deadFuncObject as a message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpearSet : MonoBehaviour
{

  public Transform[] spears;
  public GameObject deadFuncObject;
  public string deadFunc;
  float speed = 5;

  public void Init()
  {
    transform.localPosition = new Vector3(0, 11.25f, 0);
    InitEachSpear();
  }

  // 자식들 초기화는 내부에서 하기
  public void InitEachSpear()
  {
    for (int i = 0; i < spears.Length; i++)
    {
      Vector3 pos = spears[i].localPosition;
      pos.y = 0;
      spears[i].localPosition = pos;

      spears[i].gameObject.SetActive(false);
    }
  }

  public void SpawnSpear()
  {
    StartCoroutine(SpawnSpearProcess());

  }

  IEnumerator SpawnSpearProcess()
  {
    for (int i = 0; i < spears.Length; i++)
    {
      spears[i].gameObject.SetActive(true);

      StartCoroutine(SpearDownPcoess(spears[i]));
      yield return new WaitForSeconds(0.1f);

      // This fires once, 0.1 s after spear index 1 starts. With fewer than two spears, the message
      // is never sent.
      if (i == 1 && deadFuncObject != null)
      {
        deadFuncObject.SendMessage(deadFunc, SendMessageOptions.DontRequireReceiver);
      }
    }
  }

  IEnumerator SpearDownPcoess(Transform spearTr)
  {

    spearTr.localPosition = new Vector3(spearTr.localPosition.x, 0f, spearTr.localPosition.z);

    Vector3 firstPos = spearTr.localPosition;
    Vector3 endPos = firstPos;
    endPos.y = -10.35f;

    float deltaTime = 0;

    while (deltaTime < 1)
    {
      // With speed 5, the lerp goes from 0 to 1 in about 0.2 s.
      deltaTime += Time.deltaTime * speed;
      spearTr.localPosition = Vector3.Lerp(firstPos, endPos, deltaTime);

      yield return new WaitForEndOfFrame();
    }

  }

}
