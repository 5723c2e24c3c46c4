/*
 * Runs a path-following enemy with health. hoMove moves it along path. The Melee animator bool is
 * set when the path starts and cleared when it stops or resumes. Damage lowers health, plays the
 * death animation and reports the kill to the level by role. Start chooses between moving and
 * standing from startMove.
 */
using UnityEngine;
using System.Collections;

public class WalkingEnemyController : MonoBehaviour
{

    private Animator anim;
    private hoMove _hoMove;

    public Role characterRole;
    public Alert alert;
    public bool startMove;
    public bool isStop;

    public PathManager path;
    public bool isDead;

    private EnemyLocator HealthBar;
    public float totalHealth = 100f;

    void Awake()
    {
        _hoMove = gameObject.GetComponent<hoMove>();
        HealthBar = GetComponent<EnemyLocator>();
    }

    // Use this for initialization
    void Start()
    {
        // The Animator is fetched in Start, not in Awake, so PlayOnPath, StopOnPath and
        // ResumeOnPath need Start to have run first.
        anim = gameObject.GetComponent<Animator>();
        if (startMove)
        {
            PlayOnPath();
        }
        else
        {
            StopOnPath();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayOnPath()
    {
        anim.SetBool("Melee", true);
        anim.SetFloat("MeleeType", 0f);
        _hoMove.SetPath(path);
        _hoMove.StartMove();
        isStop = false;
    }
    public void StopOnPath()
    {
        anim.SetBool("Melee", false);
        _hoMove.Pause();
        _hoMove.Stop();
        isStop = true;
    }
    public void ResumeOnPath()
    {
        anim.SetBool("Melee", false);
        _hoMove.Resume();
        isStop = false;
    }


    public void HitPunch()
    {
        // A hit on a moving enemy only stops it. Later hits while it stands replay HitPunch and
        // restart the one-second timer.
        if (isStop)
        {
            StopCoroutine("_PlayAnimation");
            StartCoroutine("_PlayAnimation", "HitPunch");
            print("hitPunch");
        }
        else
        {
            StopOnPath();
        }
    }

    IEnumerator _PlayAnimation(string _anim)
    {
        anim.SetBool(_anim, true);
        yield return new WaitForSeconds(1f);
        anim.SetBool(_anim, false);
        StopCoroutine("_PlayAnimation");
    }

    public void EnmeyDead()
    {
        anim.SetBool("Death", true);
    }
    public void Damage(float dmg)
    {
        // Damage after death returns early, so each enemy reports its kill only once.
        if (!isDead)
        {
            totalHealth -= dmg;
        }
        else
        {
            return;
        }
        if (totalHealth <= 0)
        {
            // Health is clamped to 0 on death. The bar gets totalHealth / 100, so 100 health
            // taking 30 damage leaves 70 and a fill of 0.7.
            totalHealth = 0;
            isDead = true;
            EnmeyDead();
            if (HealthBar)
            {
                HealthBar.DestroyHealthBar();

            }
                if (characterRole.Equals(Role.Civilian))
                {
                    Singleton<GameController>.Instance.currentLevelController.CivilianKillCount();

                }
                else if (characterRole.Equals(Role.Gangster))
                {
                    Singleton<GameController>.Instance.currentLevelController.GangsterKillCount();

                }
                else if (characterRole.Equals(Role.PoliceMan))
                {
                    Singleton<GameController>.Instance.currentLevelController.PoliceManKillCount();
                }
           
        }

        if (HealthBar)
        {
            HealthBar.updateBarValue(totalHealth / 100);
        }
    }

    public enum Alert
    {
        SelfAlert,
        FriendsAlert

    }

    public enum Role
    {
        Civilian,
        PoliceMan,
        Gangster
    }
}
