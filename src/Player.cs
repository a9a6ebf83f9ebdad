/*
 * Turns taps and swipes into queued hops across a grid and resolves each hop's landing and the
 * player's death. Update sorts each release into a world yaw and enqueues it in queueMove. It
 * starts one queued hop at a time, only while moveNo is clear. MoveTo faces that way and raycasts
 * for walls, the ground and moving floors, then starts a MoveProcess overload that flies a
 * quadratic Bezier arc. That overload ends in OnComplete, which sets the landing height, rides
 * moving floors by parenting to them, and may set moveLock. Dead plays an effect chosen by the
 * death style and moves the game to WAITFORDEAD.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player : MonoBehaviour 
{
	public static Player instance
	{ get; private set; }

	public GameObject[] playerMeshs;
	/// <summary>
	/// Set at the start of MoveTo and cleared in OnComplete, so gestures made mid-hop wait in the
	/// queue instead of starting a second hop.
	/// </summary>
	bool moveNo;
	public float time = 0.3f;
	/// <summary>
	/// Set by any move that is not a back move; nothing here clears it, so after the first such hop
	/// OnComplete recenters the camera after every landing.
	/// </summary>
	bool moveCamera;
	Queue<Vector3> queueMove = new Queue<Vector3>();
	public float reInputTime = 0.1f;

	float firstTouchTime;

	bool touchDown;

	Queue<float> yValue = new Queue<float>();

	float deltaTime = 10f;

	public Vector3 firstTouchPos = Vector3.zero;

	/// <summary>
	/// Screen width over 720, used to scale the horizontal swipe threshold; for example a 1440-wide
	/// screen gives 2, so a sideways swipe must exceed wideGap * 2 pixels.
	/// </summary>
	float wideDelta = 1f;
	float verticalDelta = 1f;	

	public float wideGap = 1f;
	public float verticalGap = 2f;

	public float touchAngle = 30f;

	/// <summary>
	/// Squash pose that ScaleProcess blends toward while the button is held.
	/// </summary>
	public Vector3 targetScale = new Vector3(1.2f,0.6f,1.2f);
	public float touchScaleSpeed = 1f;

	public SpeareDown sd;

	bool isNotReachability;

	void Awake()
	{
		instance = this;
		// For example a 1080x1920 screen gives wideDelta 1.5 and verticalDelta 1.5.
		wideDelta = Screen.width / 720f;
		verticalDelta = Screen.height / 1280f;

		// When offline, CheckInternet polls every 10 seconds and logs in once the network is
		// reachable.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{ // 인증 여부 확인
			if(!GameServiceManager.instance.IsAuthenticated())
			{
				GameServiceManager.instance.Login();
			}
		}
		else StartCoroutine(CheckInternet());
	}

	IEnumerator CheckInternet()
	{
		while(Application.internetReachability == NetworkReachability.NotReachable)
		{
			yield return new WaitForSeconds(10f);
		}

		if(!GameServiceManager.instance.IsAuthenticated())
		{
			GameServiceManager.instance.Login();
		}
	}

	void Start ()
	{
	}

	/// <summary>
	/// Resets for a new run; playerIndex must be a valid index into playerMeshs because only that
	/// mesh is switched back on.
	/// </summary>
	public void Init(int playerIndex, Vector3 startPos)
	{
		sd.Init();
		// Drops gestures left over from the previous run so they do not hop the new player.
		queueMove.Clear();

		// Detaches from any moving floor that OnComplete parented it to.
		transform.parent = null;
		transform.gameObject.SetActive(true);
		dead = false;
		body.SetActive(true);
		for (int i=0; i<playerMeshs.Length; i++) {
			playerMeshs[i].SetActive(false);
		}
		playerMeshs[playerIndex].SetActive(true);

		transform.position = startPos;
		body.transform.localScale = Vector3.one;
		body.transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;

		CameraManager.instance.SetTarget(transform);
		PlayerDeadParticle.instance.Init();
	}
    
	/// <summary>
	/// Runs after every classified gesture: it ends the squash started on press and restores the
	/// normal scale.
	/// </summary>
	void InitPlayerState()
	{
		touchScaleTime = 0f;
		touchDown = false;
		deltaTime = 0f;
		transform.localScale = Vector3.one;
	}

	void Update () 
	{
		// Input and movement run only while playing, unpaused, alive, off the UI and not
		// move-locked.
		if (GameManager.instance.state != GAMESTATE.PLAYGAME) return;
		if (GameManager.instance.pauseState != PAUSESTATE.PLAY) return;
		if(dead) return;

		if(UICamera.isOverUI)
		{
			return;
		}

		// OnComplete sets moveLock after a low landing; FixedUpdate clears it at the next physics
		// step, so input is skipped until then.
		if(moveLock) return;

		// Leaving the x range [-0.5, 6.9] kills the player, after first detaching it from any
		// moving floor.
		if(transform.position.x < -0.5f)
		{
			transform.parent = null;
			Dead(DEADSTYLE.DESTROY, null);
		}
		else if(transform.position.x > 6.9f)
		{
			transform.parent = null;
			Dead(DEADSTYLE.DESTROY, null);
		}

		deltaTime += Time.deltaTime;

		if(Input.GetButtonDown("Fire1"))
		{
			firstTouchPos = Input.mousePosition;
			firstTouchTime = Time.time;
			touchDown = true;
		}
		bool nextMove = false;
		// On release, a mostly sideways drag longer than wideGap * wideDelta is left or right. A
		// downward drag longer than 2.5% of screen height is back, for example more than 32 pixels
		// on a 1280-high screen. Any upward drag, a plain tap or a short downward drag is front.
		if(Input.GetButtonUp("Fire1"))
		{
			Vector3 secondPos = Input.mousePosition;

			float difX = Mathf.Abs(secondPos.x - firstTouchPos.x);
			float difY = Mathf.Abs(secondPos.y - firstTouchPos.y);

			Vector3 checkDir = Input.mousePosition - firstTouchPos;

			if(difX > difY)
			{
				if(Mathf.Abs(Input.mousePosition.x - firstTouchPos.x) > wideGap * wideDelta) 
				{
					if(Mathf.Abs(checkDir.x) > Mathf.Abs(checkDir.y))
					{
						float deltaX = Input.mousePosition.x - firstTouchPos.x;

						if(deltaX > 0)
						{ // 우

							RightMove();
							nextMove = true;
						}
						else if(deltaX < 0)
						{ // 좌

							LeftMove();
							nextMove = true;
						}
					}
				}
			}

			if(!nextMove)
			{ // 상하
                if (checkDir.y < -(Screen.height * 0.025f))
                {
                    BackMove();
                    nextMove = true;
                }
                else 
                    if (checkDir.y > 0)
                {
                    FrontMove();
                    nextMove = true;
                }
			}

			if(!nextMove)
			{ // 상하
				FrontMove();
			}
		}

		if(touchDown)
		{
			
			ScaleProcess();
		}

		// At most one hop starts per frame; MoveTo sets moveNo at once, so the next dequeue waits
		// for OnComplete.
		if(queueMove.Count > 0 && !moveNo)
		{
			StartCoroutine(MoveTo(queueMove.Dequeue()));
		}
    }


	void FixedUpdate()
	{
		if(moveLock)
		{
			moveLock = false;
		}
	}

	/// <summary>
	/// Angles are absolute world yaws that MoveTo assigns to eulerAngles: -90 left, 90 right, 180
	/// back, 0 front.
	/// </summary>
	void LeftMove()
	{
		queueMove.Enqueue(new Vector3(0f,-90f,0f));
		InitPlayerState();
	}

	void RightMove()
	{
		queueMove.Enqueue(new Vector3(0f,90f,0f));
		InitPlayerState();
	}

	/// <summary>
	/// Read and cleared by MoveTo so back moves do not set moveCamera.
	/// </summary>
	bool backMove;
	void BackMove()
	{
		backMove = true;
		queueMove.Enqueue(new Vector3(0f,180f,0f));
		InitPlayerState();
	}

	void FrontMove()
	{
		queueMove.Enqueue(new Vector3(0f,0f,0f));
		InitPlayerState();
	}

	public float height = 1.2f;

	bool moveLock;

	public GameObject body;

	float touchScaleTime;
	/// <summary>
	/// touchScaleTime grows by deltaTime * touchScaleSpeed, and Lerp clamps at 1; with speed 1,
	/// half a second gives scale (1.1, 0.8, 1.1).
	/// </summary>
	void ScaleProcess()
	{
		touchScaleTime += Time.deltaTime * touchScaleSpeed;
		transform.localScale = Vector3.Lerp(Vector3.one, targetScale, touchScaleTime);
	}

	/// <summary>
	/// Moving floor chosen by MoveTo as the hop target, or null for a grid cell; the Transform
	/// overload of MoveProcess parents the player to it.
	/// </summary>
	Transform targetTransform;
	Vector3 targetHitPosition;
	/// <summary>
	/// Faces the queued yaw, then casts one unit forward from one unit up against StaticObstacle; a
	/// hit turns the hop into a jump in place. With no wall, a downward ray above the next cell
	/// checks for Line ground. If that ray hits, MoveFloor is searched straight ahead and then
	/// offset 0.2 to the right and 0.2 to the left.
	/// </summary>
	IEnumerator MoveTo(Vector3 rotateAngle)
	{
		transform.parent = null;
		moveNo = true;

		transform.eulerAngles = rotateAngle;
		if(backMove)
		{

		}
		else
		{
			moveCamera = true;
		}
		backMove = false;

		Ray ray = new Ray(transform.position + Vector3.up, transform.forward);

		Vector3 moveVector = transform.forward;
		Vector3 targetPos = transform.position + moveVector;
		// NameToLayer gives a layer index, and shifting 1 by it builds the single-layer mask
		// Raycast expects.
		LayerMask checkLayer = 1 << LayerMask.NameToLayer("StaticObstacle");
		RaycastHit hit;
		if(Physics.Raycast(ray,out hit,1f,checkLayer))
		{
			moveVector = Vector3.zero;
			targetPos = transform.position + moveVector;
		}
		else
		{				
			Transform maybeFloor = null;

			ray = new Ray(transform.position + moveVector + Vector3.up * 3f, -transform.up);
			LayerMask lineCheckLayer = 1 << LayerMask.NameToLayer("Line");
			if(Physics.Raycast(ray,out hit,100f,lineCheckLayer))
			{ // next pos == floor?

				targetTransform = null;

				// 정면, 오른쪽, 왼쪽 체크
				maybeFloor = FindMoveFloor(transform.position, transform.forward);
				if(maybeFloor == null)
				{
					maybeFloor = FindMoveFloor(transform.position + transform.right * 0.2f, transform.forward);
				}
				if(maybeFloor == null)
				{
					maybeFloor = FindMoveFloor(transform.position - transform.right * 0.2f, transform.forward);
				}
				if(maybeFloor)
				{
					targetTransform = maybeFloor;
				}
			}
		}
		
		Vector3[] path = new Vector3[3];
		path[0] = transform.position;

		if(SoundManager.instance)
		{
			SoundManager.instance.PlaySFX2DJump((SFXJUMP)(int)RecordManager.instance.characterIndex);
		}

		// Rounding x and z keeps the player on whole grid cells; for example 2.98 lands on 3.
		if(targetTransform == null)
		{
			targetPos.x = Mathf.Round(targetPos.x);
			targetPos.z = Mathf.Round(targetPos.z);
			StartCoroutine(MoveProcess(path[0], targetPos, time));
		}
		else
		{
			StartCoroutine(MoveProcess(path[0], targetTransform, time));
		}
        
		// This coroutine ends after one frame, while the started MoveProcess carries the hop on to
		// OnComplete.
		yield return null;

	}

	/// <summary>
	/// Casts 1.5 units along dir against MoveFloor and, on a hit, also stores the hit point in
	/// targetHitPosition.
	/// </summary>
	Transform FindMoveFloor(Vector3 origin,Vector3 dir)
	{
		Ray ray = new Ray(origin, dir);
		RaycastHit hit;
		LayerMask checkLayer = 1 << LayerMask.NameToLayer("MoveFloor");
		if(Physics.Raycast(ray,out hit,1.5f,checkLayer))
		{
			targetHitPosition = hit.point;
			return hit.transform;
		}
		
		return null;
	}

	/// <summary>
	/// Follows a moving target: each frame the end point is the target's current position at y
	/// -0.25, and the control point sits halfway along the line and height above. The 0.01 added to
	/// time keeps the divisor above zero.
	/// </summary>
	IEnumerator MoveProcess(Vector3 pathStart, Transform target, float time)
	{
		transform.parent = targetTransform;
		time = time + 0.01f;

		Vector3 dir = target.position - pathStart;
		dir.Normalize();

		float deltaTime = 0f;
		Vector3 secondPos = Vector3.zero;
		Vector3 currentTargetPos = Vector3.zero;
		while(deltaTime / time < 1f)
		{
			currentTargetPos = target.position;
			currentTargetPos.y = -0.25f;

			deltaTime += Time.deltaTime;
			secondPos = pathStart + dir * (target.position - pathStart).magnitude * 0.5f + transform.up * height;
			
			float curValue = Mathf.Clamp(deltaTime / time,0f,1f);
			transform.position = bezier(pathStart ,secondPos, currentTargetPos, curValue);				
			yield return new WaitForEndOfFrame();
		}

		currentTargetPos = target.position;
		currentTargetPos.y = -0.25f;

		
		// At parameter 1 the Bezier equals its end point, so this different control point does not
		// change the final position.
		secondPos = pathStart + dir * 0.5f + transform.up * 1f;
		transform.position = bezier(pathStart ,secondPos, currentTargetPos, 1f);		
		OnComplete();
	}

    /// <summary>
    /// Hops to a fixed point, with the control point 0.5 units along the path and 1 unit up. If
    /// time is 0, 0/0 is NaN, the loop test is false and the player snaps straight to targetPos.
    /// </summary>
    IEnumerator MoveProcess(Vector3 pathStart, Vector3 targetPos, float time)
    {
		Vector3 dir = targetPos - pathStart;
		dir.Normalize();

		float deltaTime = 0f;
		Vector3 secondPos = Vector3.zero;
		while(deltaTime / time < 1f)
		{
			deltaTime += Time.deltaTime;
			secondPos = pathStart + dir * 0.5f + transform.up * 1f;
			
			float curValue = Mathf.Clamp(deltaTime / time,0f,1f);
			transform.position = bezier(pathStart ,secondPos, targetPos, curValue);				
			yield return new WaitForEndOfFrame();
		}

		secondPos = pathStart + dir * 0.5f + transform.up * 1f;
		transform.position = bezier(pathStart ,secondPos, targetPos, 1f);		
		OnComplete();
    }
    
	/// <summary>
	/// Quadratic Bezier with weights (1-mu)^2, 2(1-mu)mu and mu^2. For example, at mu 0.5 the
	/// weights are 0.25, 0.5 and 0.25, so end heights of 0 and a control height of 1 give 0.5.
	/// </summary>
	Vector3 bezier(Vector3 p1, Vector3 p2, Vector3 p3, float mu)
	{
		
		
		float c, d2, d;
		
		c = mu * mu;
		
		d = 1 - mu;
		d2 = d * d;
		
		Vector3 mypos;
		
		mypos.x = p1.x*d2 + 2*p2.x*d*mu + p3.x*c;
		mypos.y = p1.y*d2 + 2*p2.y*d*mu + p3.y*c;
		mypos.z = p1.z*d2 + 2*p2.z*d*mu + p3.z*c;
		return mypos;
		
	}
	
    /// <summary>
    /// Clearing moveNo lets Update start the next queued hop. Landing height defaults to -0.25,
    /// takes the Line hit height, and is raised to any higher Bridge height. A MoveFloor below
    /// becomes the parent. Without a parent, a height under -0.4 is forced to -0.5 and moveLock is
    /// set; for example Line at -0.5 with no bridge or floor lands at -0.5 locked.
    /// </summary>
    void OnComplete()
	{
		moveNo = false;
		float yValue = -0.25f;
		RaycastHit hit;
		Ray ray = new Ray(transform.position + Vector3.up * 3f, -transform.up);
		LayerMask lineCheckLayer = 1 << LayerMask.NameToLayer("Line");
		if(Physics.Raycast(ray,out hit,100f,lineCheckLayer))
		{
			yValue = hit.point.y;

			if(yValue < -0.49f)
			{
				moveLock = true;
			}
		}

		LayerMask bridgeCheckLayer = 1 << LayerMask.NameToLayer("Bridge");
		if(Physics.Raycast(ray,out hit,100f,bridgeCheckLayer))
		{
			if(yValue < hit.point.y)
			{
				yValue = hit.point.y;
			}
		}
		
		LayerMask floorCheckLayer = 1 << LayerMask.NameToLayer("MoveFloor");
		if(Physics.Raycast(ray,out hit,100f,floorCheckLayer))
		{
			transform.parent = hit.transform;
		}
		
		if(yValue < -0.4f)
			if(transform.parent == null)
		{
			yValue = -0.50f;
			moveLock = true;
		}

		Vector3 returnPos = transform.position;
		returnPos.y = yValue;
		transform.position = returnPos;

		if(moveCamera)
		{
			CameraManager.instance.SetCameraPos();
		}
    }

	public bool canDead = true;

	/// <summary>
	/// Runs at most once per run, because dead is only reset by Init, and never while canDead is
	/// false. Every style that gets past the guards ends by switching the game to WAITFORDEAD;
	/// styles without a branch do only that.
	/// </summary>
	public void Dead(DEADSTYLE deadStyle, Transform parent = null)
	{
		if(canDead == false)
		{
			return;
		}
		
		if(dead) return;
		dead = true;

		if(deadStyle == DEADSTYLE.DESTROY)
		{
			if(SoundManager.instance) SoundManager.instance.PlaySFX2DDead(SFXDEAD.DEATH_NORMAL);
			PlayerDeadParticle.instance.PlayDeadParticle(transform.position);
			body.SetActive(false);
		}
		else if(deadStyle == DEADSTYLE.WATER || deadStyle == DEADSTYLE.MAGMA || deadStyle == DEADSTYLE.DESTROYLIKEWATER)
		{
			if(SoundManager.instance)
			{
				if(deadStyle == DEADSTYLE.MAGMA)
				{
					SoundManager.instance.PlaySFX2DDead(SFXDEAD.DEATH_MAGMA);
				}
				else
				{
					SoundManager.instance.PlaySFX2DDead(SFXDEAD.DEATH_WATER);
				}
			}

			// make drowning effect

			if(deadStyle == DEADSTYLE.WATER)
			{
				// Invoke calls the effect method by name 0.1 seconds later, at the player's
				// position at that moment.
				Invoke("ActiveWaterParticle",0.1f);
			}
			else if(deadStyle == DEADSTYLE.MAGMA)
			{
				Invoke("ActiveMagmaParticle",0.1f);
			}
			else if(deadStyle == DEADSTYLE.DESTROYLIKEWATER)
			{
				Invoke("ActiveDestroyParticle",0.1f);
			}

			// Stops earlier sink and shrink tweens, found by name, before starting new ones.
			iTween.StopByName("DownTo");
			iTween.StopByName("ScaleZero");

			// The shared hash is cleared before each use so keys from one tween do not carry into
			// the next. The body sinks to y -1.3 over 0.3 seconds and shrinks to zero over 0.4
			// seconds.
			hash.Clear();
			hash.Add("name","DownTo");
			hash.Add("y",-1.3f);
			hash.Add("time",0.3f);
			hash.Add("easetype",iTween.EaseType.linear);
			iTween.MoveTo(body,hash);

			hash.Clear();
			hash.Add("name","ScaleZero");
			hash.Add("scale",Vector3.zero);
			hash.Add("time",0.4f);
			hash.Add("easetype",iTween.EaseType.easeOutExpo);
			iTween.ScaleTo(body,hash);

			
		}
		else if(deadStyle == DEADSTYLE.TIMEDEAD)
		{
			if(SoundManager.instance)
			{
				SoundManager.instance.PlaySFX2D(SFX.TRAP_10T);
			}

			sd.DownSpeare();
		}
		else if(deadStyle == DEADSTYLE.BURN)
		{
			if(SoundManager.instance) SoundManager.instance.PlaySFX2DDead(SFXDEAD.DEATH_NORMAL);
			ActiveBurnParticle();
			body.SetActive(false);
		}



		GameManager.instance.state = GAMESTATE.WAITFORDEAD;
	}

	void ActiveWaterParticle()
	{
		PlayerDeadParticle.instance.PlayDeadParticleWater(transform.position);
	}
	
	void ActiveMagmaParticle()
	{
		PlayerDeadParticle.instance.PlayDeadParticleMagma(transform.position);
	}

	void ActiveDestroyParticle()
	{
		PlayerDeadParticle.instance.PlayDeadParticle(transform.position);
	}

	void ActiveBurnParticle()
	{
		PlayerDeadParticle.instance.PlayDeadParticleBurn(transform.position);
	}

	Hashtable hash = new Hashtable();

	public bool dead;
	public bool IsDead()
	{
		return dead;
	}

	/// <summary>
	/// Vector3.Angle gives 0 to 180 degrees; when the turn is clockwise around +z it becomes 360
	/// minus that. For example, fwd (1,0,0) and target (0,-1,0) give 90, the cross is (0,0,-1), and
	/// the result is 270.
	/// </summary>
	public float ContAngle(Vector3 fwd, Vector3 targetDir)
	{
		float angle = Vector3.Angle(fwd, targetDir);
		if (AngleDir(fwd, targetDir, new Vector3(0, 0, 1)) == -1)
		{
			angle = 360f - angle;
			if (angle > 359.9999f)
			{
				angle -= 360f;
			}
			return angle;
		}
		return angle;
	}
	
	
	/// <summary>
	/// Sign of the cross product along up: 1 or -1, and 0 when the vectors are parallel or their
	/// cross is perpendicular to up.
	/// </summary>
	public int AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
	{
		Vector3 cross = Vector3.Cross(fwd, targetDir);
		float f = Vector3.Dot(cross, up);
		if (f > 0.0)
			return 1;
		if (f < 0.0)
			return -1;
		else
			return 0;
	}
    
	/// <summary>
	/// Box test on x and z only, ignoring height, with strict bounds.
	/// </summary>
	public bool IsCollisionWithPlayer(Transform checkTransform, float xRange, float zRange)
	{
		if(Mathf.Abs(checkTransform.position.x - transform.position.x) < xRange)
		if(Mathf.Abs(checkTransform.position.z - transform.position.z) < zRange)
		{
			return true;
		}
		return false;
	}

	public bool IsCollisionWithPlayer(Transform checkTransform, float range)
	{
		return IsCollisionWithPlayer(checkTransform,range,range);
	}
}
