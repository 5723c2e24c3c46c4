/*
 * Walks a character along PathManager waypoints with a NavMeshAgent, either forward or backward
 * with wrap-around. Hits or alerts stop it and schedule a resume after 10–20 seconds. Damage
 * lowers health and updates an EnemyLocator bar. At zero health it plays the death animation,
 * disables the agent, reports the kill for its role and deactivates the object 4 seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
public class CivilianAIController : MonoBehaviour {

	private Animator anim;
	private NavMeshAgent agent;
	public PathManager path;
	public int wayPointsLenght;
	public int currentIndex;

	public enum Role{Civilian,PoliceMan,Gangster};
	public Role characterRole;
	public enum Alert{SelfAlert,FriendsAlert};
	public Alert alert;
	public bool startMove;
	public bool isStop;
	public enum Path{FrontPath,BackPath}
	public Path followPath;

	public bool isDead;

	private EnemyLocator HealthBar;
    public float totalHealth = 100f;

	void Awake () {
		agent = gameObject.GetComponent<NavMeshAgent> ();
		HealthBar = GetComponent<EnemyLocator> ();
		wayPointsLenght = path.waypoints.Length;
		// Starting at the length lets both directions begin cleanly. With 5 waypoints, FrontPath
		// wraps 5 to 0 and targets waypoint 0, and BackPath decrements 5 to 4 and targets the last
		// waypoint.
		currentIndex = wayPointsLenght;
	}
	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator> ();
		if (startMove) {
			PlayOnPath ();
		} else {
				//attacker on stop when scene loaded otherwise move
		}
	}

	void Update () {
		// A new waypoint is requested whenever the agent is within 2 units of its target.
		if(agent.enabled && agent.remainingDistance < 2){
			AgentSetDestination ();
		}
	}

	public void AgentSetDestination(){
		if (followPath.Equals(Path.FrontPath)) {
			if (currentIndex >= wayPointsLenght) {
				currentIndex = 0;
			}
			agent.SetDestination(path.waypoints[currentIndex].position);
			currentIndex++;
		} else if (followPath.Equals (Path.BackPath)) {
			// The decrement happens before the read, so the index stays between 0 and length minus
			// 1.
			if (currentIndex <= 0) {
				currentIndex = wayPointsLenght;
			}
			currentIndex--;
			agent.SetDestination(path.waypoints[currentIndex].position);
		}
	}
	public void PlayOnPath () {
		anim.SetBool ("Melee", true);
		anim.SetFloat ("Melee", 0);
		AgentSetDestination ();
	}

	/// <summary>
	/// Stops walking and schedules the resume coroutine with a wait of 10 to 20 seconds.
	/// </summary>
	public void StopOnPath () {
		anim.SetBool ("Melee", false);
		agent.Stop ();
		isStop = true;
		StopCoroutine ("ResumeOnPath");
		StartCoroutine (ResumeOnPath (UnityEngine.Random.Range (10f, 20f)));
	}
	IEnumerator ResumeOnPath (float waitTime) {
		yield return new WaitForSeconds (waitTime);
		// Walking resumes only if the character is still stopped, alive and set to SelfAlert, so a
		// FriendsAlert character stays put.
		if (isStop && !isDead && alert.Equals(Alert.SelfAlert)) {
			anim.SetBool ("Melee", true);
			anim.SetFloat ("Melee", 0);
			agent.Resume ();
			isStop = false;
		}
		StopCoroutine ("ResumeOnPath");
		
	}
	public void HitPunch () {
		// The first hit only stops the character; later hits while stopped play HitPunch for one
		// second.
		if (isStop) {
			StopCoroutine ("_PlayAnimation");
			StartCoroutine (_PlayAnimation ("HitPunch"));
			print ("hitPunch");
		} else {
			StopOnPath ();
		}
	}
	IEnumerator _PlayAnimation (string _anim) {
		anim.SetBool (_anim, true);
		yield return new WaitForSeconds (1);
		anim.SetBool (_anim, false);
		StopCoroutine ("_PlayAnimation");
	}

	public void EnmeyDead () {
		anim.SetBool ("Death", true);
		agent.enabled = false;
		Invoke ("DeActive", 4.0f);

	}
	void DeActive () {
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Takes the damage.
	/// </summary>
	public void Damage (float dmg) {
		// Once dead, further damage is ignored, so the kill is reported once.
		if(!isDead){
			  totalHealth -= dmg;
		} else {
			return;
		}
       
        if (totalHealth <= 0)
        {
			// Health is clamped at 0 so the bar never shows a negative fraction.
			totalHealth = 0;
			isDead = true;
            EnmeyDead();
			if(HealthBar) {
				HealthBar.DestroyHealthBar();
			}
			if (characterRole.Equals (Role.Civilian)) {
				Singleton<GameController>.Instance.currentLevelController.CivilianKillCount();
			} else if (characterRole.Equals (Role.Gangster)) {
				Singleton<GameController>.Instance.currentLevelController.GangsterKillCount();
			} else if (characterRole.Equals (Role.PoliceMan)) {
				Singleton<GameController>.Instance.currentLevelController.PoliceManKillCount();
			}
        }
        // The bar fraction assumes 100 maximum health; 100 health taking 30 damage leaves 70 and
        // shows 0.7.
        float hpper = totalHealth / 100f;
        if(HealthBar) {
			HealthBar.updateBarValue(hpper);
		}
	}
}
