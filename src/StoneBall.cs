/*
 * Moves one or two stones from startPos through the wayChange points to endPos, then hides each
 * stone for waitTime and runs it again. OnEnable picks the speed and the delays, and each stone
 * runs its own coroutine.
 */
using System.Collections;
using UnityEngine;

public class StoneBall : MonoBehaviour
{

  public Transform[] stone;
  public Transform startPos;
  public Transform endPos;
  public Transform[] wayChange;

  public bool randomWaitTime = false;
  public float waitTime;
  public bool randomPower = true;

  public int movespeed = 5;

  void OnEnable()
  {
    // 랜덤방식 넣어주기
    int power = movespeed;
    int pattern = Random.Range(0, 2);

    int randomTime = Random.Range(1, 4);

    if (randomWaitTime == true)
    {
      // This is the integer overload, so the wait is 1, 2 or 3 seconds.
      waitTime = Random.Range(1, 4);
    }

    if (randomPower == true)
    {
      // The integer overload gives a speed of 3 to 6.
      power = Random.Range(3, 7);
    }

    StartCoroutine(MoveStone(0, power, pattern));

    if (stone.Length > 1)
    {
      StartCoroutine(MoveStone(1, power, pattern));
    }

  }

  IEnumerator MoveStone(int index, int power, int pattern)
  {

    // The stone is parked far off the path while it waits to start.
    stone[index].localPosition = new Vector3(-100, 0, 0);
    yield return new WaitForSeconds(waitTime);

    if (index != 0)
    {
      // The second stone waits waitTime again on top of the first wait, so it starts at 2 ×
      // waitTime.
      yield return new WaitForSeconds(waitTime * index);
    }

    stone[index].localPosition = startPos.localPosition;

    bool changeRot = false;
    int wayIndex = 0;

    while (true)
    {

      if (wayIndex < wayChange.Length)
      {
        Vector3 wayPos = wayChange[wayIndex].position;
        wayPos.y = 0;

        // The waypoint's y is flattened to 0. A squared distance under 0.01 means within 0.1
        // units, which counts as reached. That branch does not yield, so the next waypoint is
        // handled in the same step, and changeRot turns the stone once at the start of the new
        // leg.
        if ((wayPos - stone[index].position).sqrMagnitude < 0.01f)
        {
          wayIndex++;
          changeRot = true;
        }

        else
        {
          Vector3 dir = wayPos - stone[index].position;
          dir.Normalize();

          stone[index].position += dir * Time.deltaTime * power;

          //현재 방향과 예상한 방향이 같으면 ㄴㄴ
          if (changeRot)
          {
            changeRot = false;
            stone[index].rotation = Quaternion.LookRotation(dir);
          }

          yield return new WaitForFixedUpdate();
        }
      }

      else
      {

        Vector3 dir = endPos.position - stone[index].position;
        dir.Normalize();

        stone[index].position += dir * Time.deltaTime * power;
        stone[index].rotation = Quaternion.LookRotation(dir);

        if ((stone[index].localPosition - endPos.localPosition).sqrMagnitude <= 0.01f)
        {

          // Resetting wayIndex makes the next run follow the waypoints again from the first one.
          wayIndex = 0;
          stone[index].localPosition = startPos.localPosition;

          stone[index].gameObject.SetActive(false);

          yield return new WaitForSeconds(waitTime);
          stone[index].gameObject.SetActive(true);

        }

        yield return new WaitForFixedUpdate();
      }

    }

  }

}
