/*
 * Kills the player with TIMEDEAD when any collider enters the trigger.
 */
using UnityEngine;

public class TimeDead : MonoBehaviour
{
  void OnTriggerEnter(Collider other)
  {
    Player.instance.Dead(DEADSTYLE.TIMEDEAD);
  }
}
