/*
 * Moves a rescued character into and out of the player's vehicle, tracked by RescueState.
 * EnterInCar sends the NavMeshAgent to enterPoint. When Update sees it arrive, NowEnterInCar
 * switches to Enter, and MoveAtEnterPoint slides the character onto the point and parents it to
 * the vehicle as InCar. OutFromCar unparents it and sets Exit. ChangeState then runs after a
 * four-second wait and either walks the character away or shows the in-car UI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using UnityEngine.UI;

public class RescueController : MonoBehaviour {

    public enum RescueState
    {
        Default,
        InCar,
        Enter,
        Exit
    };

    public GameObject enterPoint;
    public SkinnedMeshRenderer skinMeshRender;
    public RescueState rescueState;
    public Animator doorAnim;
    private Animator anim;
    private NavMeshAgent agent;
	public bool isRescue;

    private Vector3 startPos, endPos;
    private Quaternion startRotation, endRotation;
    [HideInInspector]
    public float moveTime;

    // vehicle resize effect

    [HideInInspector]
    private bool lerpScale = false;
    [HideInInspector]
    private Vector3 endScale;
    private Vector3 startScale;
    private float timeSecond;

    public float ScaleInCar = 0.7f;

    // Use this for initialization
    void Start () {
        Singleton<GameController>.Instance.myController.rescueController = this;
        anim = gameObject.GetComponent<Animator>();
        agent = gameObject.GetComponent<NavMeshAgent>();

    }
	
	// Update is called once per frame
	void Update () {

        // The arrival branch is skipped during Enter. It fires only once, because isRescue stays
        // true until DeActiveFriend clears it. A remaining distance under 1 counts as arrived.
        if (rescueState.Equals(RescueState.Enter))
        {
            MoveAtEnterPoint();
        }
        else
        if (isRescue == false && agent.enabled && agent.hasPath && !agent.pathPending && agent.remainingDistance < 1f)
        {
            agent.enabled = false;
            NowEnterInCar();
			isRescue = true;
        }

		
		if (Input.GetKey (KeyCode.I))
		{
			EnterInCar ();
		}
		else
		if (Input.GetKey (KeyCode.O))
		{
			OutFromCar();
		}
    }
	void FixedUpdate()
	{

		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the scale blend advances
		// once per physics step.
		if (lerpScale) {
			
			LerpScale ();
		}
	}
    void EnterAnimation()
    {
        anim.SetTrigger("EnterCar");
        print("EnterCar");
    }
    void ExitAnimation()
    {
        anim.SetTrigger("ExitCar");
    }

    void WalkAnimation()
    {
        anim.SetTrigger("Walk");
        print("walking");
    }

    public void EnterInCar()
    {
        agent.enabled = true;
        WalkAnimation();
        agent.SetDestination(enterPoint.transform.position);

    }
    void NowEnterInCar()
    {
        rescueState = RescueState.Enter;
        startPos = gameObject.transform.position;
        endPos = enterPoint.transform.position;
        startRotation = gameObject.transform.rotation;
        endRotation = enterPoint.transform.rotation;
        // The agent is switched off before the direct transform writes in MoveAtEnterPoint, and
        // root motion is enabled for the boarding animation.
        agent.enabled = false;
        anim.applyRootMotion = true;
        moveTime = 0;
    }

    void MoveAtEnterPoint()
    {
        // moveTime grows at twice real time, so the slide lasts about half a second. Lerp clamps t
        // at 1, so the position lands exactly on endPos and passes the 0.01 check.
        moveTime += Time.deltaTime * 2f;
        // The handbrake is held on while the character boards and released once it is seated.
        Singleton<GameController>.Instance.myController.rccController.handbrakeInput = 1;
        gameObject.transform.position = Vector3.Lerp(startPos, endPos, moveTime);
        gameObject.transform.rotation = Quaternion.Lerp(startRotation, endRotation, moveTime);

        if (Vector3.Distance(gameObject.transform.position, endPos) < 0.01f)
        {
            rescueState = RescueState.InCar;
            EnterAnimation();
            Singleton<GameController>.Instance.myController.rccController.handbrakeInput = 0;
            // Parenting makes the character ride with the vehicle. Both coroutines are stopped by
            // name before restarting, so only one door cycle and one state timer are pending.
            transform.parent = Singleton<GameController>.Instance.myController.rccController.transform;

            StopCoroutine("DoorOpenClose");
            StartCoroutine("DoorOpenClose");
            StopCoroutine("ChangeState");
            StartCoroutine("ChangeState", 4f);
            print("enterplayer");
        }
    }

    IEnumerator ChangeState(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // After Exit, the character walks to a random point 10 to 20 units further along both x
        // and z, for example from (0,0,0) to about (15,0,12).
        if (rescueState.Equals(RescueState.Exit))
        {
            rescueState = RescueState.Default;
            agent.enabled = true;
            Vector3 temp = gameObject.transform.position;

            agent.SetDestination(new Vector3(temp.x + Random.Range(10f, 20f), temp.y, temp.z + Random.Range(10f, 20f)));
            anim.applyRootMotion = false;
            WalkAnimation();

            StopCoroutine(DeActiveFriend());
            StartCoroutine(DeActiveFriend());
        }

        if(rescueState.Equals(RescueState.InCar)){
            Singleton<GameController>.Instance._playerController.VehicleUI.SetActive(true);
            Singleton<GameController>.Instance.currentLevelController.missionRescue.parkingController.gameObject.SetActive(false);
            Singleton<GameController>.Instance.myController.gameUiManager.EndingMsg("Drop your firend on safe place","Well Done");
        }
        StopCoroutine("ChangeState");
    }

    IEnumerator DeActiveFriend()
    {
		// NextTask runs at once, but the character is hidden and isRescue cleared only after 12
		// seconds, which re-arms the arrival check in Update.
		Singleton<GameController>.Instance.currentLevelController.NextTask ();
        yield return new WaitForSeconds(12f);
        gameObject.SetActive(false);
        Singleton<GameController>.Instance.currentLevelController.missionRescue.parkingController.gameObject.SetActive(false);
		isRescue = false;
        StopCoroutine(DeActiveFriend());
    }

    public void OutFromCar()
    {
        if (rescueState.Equals(RescueState.InCar))
        {
            gameObject.transform.parent = null;
            StopCoroutine("DoorOpenClose");
            StartCoroutine("DoorOpenClose");
            StopCoroutine("ChangeState");
            StartCoroutine("ChangeState", 4f);
            rescueState = RescueState.Exit;
            ExitAnimation();
        }
    }

    IEnumerator DoorOpenClose()
    {
        
        doorAnim.SetBool("Door", true);
        yield return new WaitForSeconds(0.5f);
        doorAnim.SetBool("Door", false);
        StopCoroutine("DoorOpenClose");

    }

    public void IncreaseScale()
    {
        print(rescueState);
        if (rescueState.Equals(RescueState.Exit))
        {
            endScale = Vector3.one;
            startScale = gameObject.transform.localScale;
            timeSecond = 0;
            lerpScale = true;
        }
    }

    public void DecreaseScale()
    {
        print(rescueState);
        // IncreaseScale acts only in Exit and DecreaseScale only in InCar, where it shrinks the
        // character to ScaleInCar on all three axes.
        if (rescueState.Equals(RescueState.InCar))
        {
            endScale = new Vector3(ScaleInCar, ScaleInCar, ScaleInCar);
            startScale = gameObject.transform.localScale;
            timeSecond = 0;
            lerpScale = true;
        }
    }

    void LerpScale()
    {
        timeSecond += Time.deltaTime;
        // timeSecond reaches 1 after about a second; halfway between 1 and 0.7 the scale is 0.85.
        // Lerp clamps, and Vector3 == compares approximately, so the blend stops at endScale.
        gameObject.transform.localScale = Vector3.Lerp(startScale, endScale, timeSecond);
        if (gameObject.transform.localScale == endScale)
        {
            lerpScale = false;
            print("LerpCompted");
        }
    }
  
}
