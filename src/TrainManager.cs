using System.Collections;
using UnityEngine;

/// <summary>
/// Repeats a crossing cycle: green signal for 1.5–2 s, red for 0.5 s, then a train of random length
/// passes.
/// </summary>
public class TrainManager : MonoBehaviour
{

  public TrainSet trainSet;
  // MeshFilterdp Mesh 넣어주기
  public Mesh[] trainMesh;
  MeshFilter[] myMesh;

  BoxCollider boxCollider;
  public TRAINWAY trainWay;

  public Renderer[] sigRenderer;
  public Light myLight;
  public Material greenMaterial;
  public Material redMaterial;

  public int minspeed = 3;
  public int maxspeed = 9;

  void Awake()
  {
    boxCollider = trainSet.GetComponent<BoxCollider>();

    if (myLight)
    {
      myLight.color = Color.green;
    }

    // myMesh gets its size here. OnEnable refills it and relies on Awake having already run.
    myMesh = new MeshFilter[trainSet.trains.Length];

    for (int i = 0; i < trainSet.trains.Length; i++)
    {
      myMesh[i] = trainSet.trains[i].GetComponent<MeshFilter>();
      trainSet.trains[i].gameObject.SetActive(false);
    }

  }

  void OnEnable()
  {
    // 메쉬 필터 배열 초기화
    for (int i = 0; i < trainSet.trains.Length; i++)
    {
      myMesh[i] = trainSet.trains[i].GetComponent<MeshFilter>();
      trainSet.trains[i].gameObject.SetActive(false);
    }

    StartCoroutine(TrainProcess());
  }

  IEnumerator TrainProcess()
  {
    // A start delay of 0–2 s keeps crossings from starting together.
    yield return new WaitForSeconds(Random.Range(0, 2.0f));

    while (true)
    {
      {
        for (int i = 0; i < sigRenderer.Length; i++)
        {
          sigRenderer[i].material = greenMaterial;
        }
      }

      if (myLight)
      {
        myLight.color = Color.green;
      }

      yield return new WaitForSeconds(Random.Range(1.5f, 2.0f));

      {
        for (int i = 0; i < sigRenderer.Length; i++)
        {
          sigRenderer[i].material = redMaterial;
        }
      }

      if (myLight)
      {
        myLight.color = Color.red;
      }

      yield return new WaitForSeconds(0.5f);

      // 자식들 초기화하기(랜덤 수만큼 활성화 비활성화 시키고, 랜덤한 메쉬필터 적용하기)
      int randomCount = trainSet.Init();   //  랜덤한 개수가 할당됨 

      // The collider is one unit wide per car. E.g. 3 cars give size.x 3 and center.x -1, which
      // covers x from -2.5 to 0.5.
      Vector3 temp = boxCollider.size;
      temp.x = randomCount;
      boxCollider.size = temp;

      temp = boxCollider.center;
      temp.x = 0.5f + randomCount * -0.5f;
      boxCollider.center = temp;

      // 기차 출발시키기
      yield return StartCoroutine(TrainProcess(randomCount));

    }

  }

  // 카메라에 잡혔을 때 회중 전등 활성화 시키기
  void OnBecameVisible()
  {
    if (myLight)
    {
      myLight.enabled = true;
    }
  }

  // 카메라에 안 잡혀 회중전등 비활성화 시키기
  void OnBecameInvisible()
  {
    if (myLight)
    {
      myLight.enabled = false;
    }
  }


  IEnumerator TrainProcess(int trainCount)
  {

    if (SoundManager.instance)
    {
      SoundManager.instance.PlaySFX(SFX.TRAP_TRAIN, transform.position);
    }

    TRAINWAY newWay;

    if (trainWay == TRAINWAY.BEZIER)
    {
      // The integer max is excluded, so this picks the enum value 1 or 2.
      newWay = (TRAINWAY)Random.Range(1, 3);
    }

    else
    {
      newWay = trainWay;
    }

    // 스폰 되는 위치에 따른 기차 방향, 시작위치 설정하기
    float speed = Random.Range(7, 12);

    // 왼쪽 초대화 
    if (newWay == TRAINWAY.RIGHT)
    {
      trainSet.transform.localPosition = Vector3.left;
    }
    else if (newWay == TRAINWAY.LEFT)
    {
      trainSet.transform.localPosition = new Vector3(8, 0, 0);
    }

    // 기차 방향대로 움직이고, 화면 밖으로 나가면 비활성 하기

    int i = 0;

    Transform lastTr = null;
    Transform currentTr = trainSet.GetTransform(i);

    // lastTr is the car that leaves last: the final car when moving right, and car 0 when moving
    // left.
    if (newWay == TRAINWAY.RIGHT)
    {
      lastTr = trainSet.GetTransform(trainCount - 1);
      currentTr = trainSet.GetTransform(0);
    }

    else
    {
      lastTr = trainSet.GetTransform(0);
      currentTr = trainSet.GetTransform(trainCount - 1);

      // Moving left, the start point is further right for longer trains, e.g. 3 cars start at x
      // 10.
      trainSet.transform.localPosition = new Vector3(7 + trainCount, 0, 0);
    }

    while (true)
    {
      Vector3 dir = Vector3.zero;

      // 화면밖으로 나가면 루프를 탈출해 다시 첫 번쨰로 초기화 시키기
      if (newWay == TRAINWAY.RIGHT)
      {
        dir = Vector3.right;

        // The pass ends once the last car is past the far edge: x above 7 moving right, x below -1
        // moving left.
        if (lastTr.position.x > 7)
        {
          break;
        }
      }

      else if (newWay == TRAINWAY.LEFT)
      {
        dir = Vector3.left;

        if (lastTr.position.x < -1)
        {
          break;
        }
      }

      trainSet.transform.position += dir * speed * Time.deltaTime;

      // 트레인 트랜스폼 배열 확인해면서 x 값 해당되면 자식 활성화 화면 밖으로 나가면 비활성화 하기
      for (int i2 = 0; i2 < trainCount; i2++)
      {
        // Cars show only between world x -1 and 7. Cars from trainCount onward are not touched
        // here.
        if (trainSet.trains[i2].position.x > -1f && trainSet.trains[i2].position.x < 7f)
        {
          trainSet.trains[i2].gameObject.SetActive(true);
        }
        else
        {
          trainSet.trains[i2].gameObject.SetActive(false);
        }
      }

      yield return new WaitForEndOfFrame();

    }

    // 마지막 탈출 시, 기차 세트 원위치 시키기
    trainSet.transform.localPosition = Vector3.left;
  }

  /// <summary>
  /// This runs on every physics step while any collider stays inside, so Dead is called repeatedly.
  /// </summary>
  void OnTriggerStay(Collider other)
  {
    // 여기서 플레이어에게 데미지 주기, 죽었을 때 특수효과는 파멸로 주기
    Player.instance.Dead(DEADSTYLE.DESTROY);
  }
}
