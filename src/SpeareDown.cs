/*
 * Shows the trap 20 units up and starts the spear drop. Init hides it and resets the spears, and
 * DeadParticle hides the body and plays the player's death particle.
 */
using System.Collections;
using UnityEngine;

public class SpeareDown : MonoBehaviour
{

  // 참조변수
  public SpearSet spearSet;
  public GameObject body;

  Hashtable hash = new Hashtable();

  public void DownSpeare()
  {
    gameObject.SetActive(true);
    transform.localPosition = Vector3.up * 20;

    spearSet.SpawnSpear();
  }

  public void Init()
  {
    transform.localPosition = Vector3.up * 20;
    gameObject.SetActive(false);
    spearSet.InitEachSpear();
  }

  void DeadParticle()
  {
    // 죽는 파티클 실행하기
    body.SetActive(false);
    PlayerDeadParticle.instance.PlayDeadParticle(Player.instance.transform.position);
  }

}
