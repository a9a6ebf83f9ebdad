/*
 * On enable, gives each mesh filter a random train mesh, and kills the player on any trigger
 * entry.
 */
using UnityEngine;

public class Train : MonoBehaviour
{

  public MeshFilter[] myMesh;
  public Mesh[] trains;

  void OnEnable()
  {

    for (int i = 0; i < myMesh.Length; i++)
    {
      myMesh[i].mesh = trains[Random.Range(0, trains.Length)];
    }

  }

  void OnTriggerEnter(Collider other)
  {
    Player.instance.Dead(DEADSTYLE.DESTROY);
  }
}
