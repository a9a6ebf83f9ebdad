/*
 * Init returns a random car count from 1 to trains.Length and activates the first car.
 */
using UnityEngine;

public class TrainSet : MonoBehaviour {

  public Transform[] trains;
  
  public int Init()
  {
    int rnd = Random.Range(0, trains.Length) + 1;
    trains[0].gameObject.SetActive(true);
    return rnd;
  }

  public Transform GetTransform(int trainCount)
  {
    return trains[trainCount];
  }

}
