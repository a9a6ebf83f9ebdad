using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SideBlock : MonoBehaviour
{

  // 플레이어 트랜스폼 
  Transform playerTransform;

  void OnEnable()
  {
    StartCoroutine(UpdatePos());
  }

  // z축이 같을 떈 평소 방식대로. 각기 다르면 플레이어 z축과 같게
  IEnumerator UpdatePos()
  {
    // 1.플레이어가 존재할 때까지 대기
    while (playerTransform == null)
    {
      // Looks for a Player-tagged object every 0.2 s. There is no timeout, so without a player
      // this loop never ends.
      if (GameObject.FindGameObjectWithTag("Player") != null)
      {
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
      }

      yield return new WaitForSeconds(0.2f);
    }

    // 2. 플레이어 z축이 변경되었을 때 SideBlock z축 위치 동기화하기
    while (true)
    {
      // Only z follows the player. x and y keep this block's own values.
      if (playerTransform.position.z != transform.position.z)
      {
        Vector3 playerPos = playerTransform.position;
        Vector3 myPos = transform.position;
        myPos.z = playerPos.z;
        transform.position = myPos;
      }

      yield return new WaitForEndOfFrame();
    }

  }
}
