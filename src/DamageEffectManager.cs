/*
 * Turns a physical hit from this object into damage on the object struck, with a hit effect and a
 * random hit sound. OnCollisionEnter picks the response by the other object's tag: enemies,
 * police, civilians and both player tags each take damage. Each such hit spawns Effect at the
 * first contact point for 2 seconds and plays a clip through the AudioSource that Start found on
 * this object's root.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DamageEffectManager : MonoBehaviour
{
    public GameObject Effect;
    private AudioSource aSource;
    public AudioClip[] HitSounds;
    public float damageValue=25f;
    void Start()
    {
        // The AudioSource is taken from the hierarchy root, not from this object; without one,
        // aSource stays null.
        if (transform.root.GetComponent<AudioSource>())
        {
            aSource = transform.root.GetComponent<AudioSource>();
        }
    }
    void Update()
    {
      
    }
    /// <summary>
    /// Sets the rigidbody's mass to 45 for the given seconds, then to 1500, whatever it was before.
    /// </summary>
    IEnumerator ChangeMass(Rigidbody rigdb, float second)
    {
        rigdb.mass = 45;
        yield return new WaitForSeconds(second);
        rigdb.mass = 1500;
    }
    void OnCollisionEnter(Collision Other)
    {
        ContactPoint contact = Other.contacts[0];
        // The Enemy branch is skipped when this object is itself tagged Enemy; the other branches
        // have no such check.
        if (Other.gameObject.tag=="Enemy"  && !gameObject.tag.Equals("Enemy"))
        {
            Other.gameObject.GetComponent<Gangster>().Damage(20);
            // After taking damage, the gangster is made to attack the player.
            Other.gameObject.GetComponent<Gangster>().AttackOnPlayer();
            GameObject eff = Instantiate(Effect, contact.point, Quaternion.identity);
            // Random.Range with integer bounds excludes the upper one, so the index runs from 0 to
            // HitSounds.Length - 1.
            aSource.PlayOneShot(HitSounds[Random.Range(0, HitSounds.Length)]);
            Destroy(eff, 2);
        }
        if(Other.gameObject.tag == "FighterPlayer")
        {
            Other.gameObject.GetComponent<PlayerCtrl>().Damage(5);
            GameObject eff = Instantiate(Effect, contact.point, Quaternion.identity);
            aSource.PlayOneShot(HitSounds[Random.Range(0, HitSounds.Length)]);
            Destroy(eff, 2);
        }
        if(Other.gameObject.tag=="Player")
        {
            Other.gameObject.GetComponent<PlayerCtrl>().Damage(5);
            GameObject eff = Instantiate(Effect, contact.point, Quaternion.identity);
            aSource.PlayOneShot(HitSounds[Random.Range(0, HitSounds.Length)]);
            Destroy(eff, 2);
        }
        // Civilian and PoliceMan form one if-else pair, separate from the earlier ifs.
        if(Other.gameObject.tag=="Civilian")
        {
            CivilianAIController civ = Other.gameObject.GetComponent<CivilianAIController>();
            if (civ )
            {
                civ.HitPunch();
                civ.Damage(20);
                print("Civillian :" + Other.gameObject.name);
                if (Other.gameObject.GetComponent<CivilianAIController>().alert.Equals(CivilianAIController.Alert.FriendsAlert))
                {
                    Singleton<GameController>.Instance.currentLevelController.missionCivilianKill.civilianController.AlertAllCivilian();
                }
            }

            // The effect and sound play on a civilian hit even when no CivilianAIController is
            // found.
            GameObject eff = Instantiate(Effect, contact.point, Quaternion.identity);
            aSource.PlayOneShot(HitSounds[Random.Range(0, HitSounds.Length)]);
            Destroy(eff, 2);
        }
        else if(Other.gameObject.tag=="PoliceMan" )
        {
            // Police officers are damaged through their Gangster component.
            Other.gameObject.GetComponent<Gangster>().Damage(20);
            GameObject eff = Instantiate(Effect, contact.point, Quaternion.identity);
            aSource.PlayOneShot(HitSounds[Random.Range(0, HitSounds.Length)]);
            Destroy(eff, 2);
        }
    }
}
