using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KickRayManager : MonoBehaviour
{

    int hitableMask;

    public static bool IsKick = false;

    // Use this for initialization
    void Start()
    {
        hitableMask = LayerMask.GetMask("Car");
    }

    // Update is called once per frame
    void Update()
    {
        if (IsKick)
        {
            // The ray starts 0.75 units above the pivot, about body height, and reaches 2 units
            // forward.
            Vector3 tempStartPos = new Vector3(transform.position.x, transform.position.y + 0.75f, transform.position.z);
            Ray ray = new Ray(tempStartPos, transform.forward);
            RaycastHit Hit;

            // Any collider may block the ray, even though a "Car" mask is built in Start.
            if (Physics.Raycast(ray, out Hit, 2f))
            {
                if (IsKick)
                {
                    if (Hit.collider.GetComponentInParent<RCCCarControllerV2>())
                    {
                        Debug.Log("RCC AI founded...");
                        // Closing the kick window makes a hit that repeats over frames give one
                        // pending kick per car.
                        IsKick = false;
                        StartCoroutine(HitsComponent(Hit.collider, ray));
                        return;
                    }
                }
            }
        }
    }

    IEnumerator HitsComponent(Collider col, Ray ray)
    {         //Function 'HitComponent' get ray  when components hited
        // The car controller and navmesh agent are switched off first so they don't fight the push
        // force.
        if (col.GetComponentInParent<RCCCarControllerV2>().enabled)
        {         //If components enabled then only disable
            col.GetComponentInParent<RCCCarControllerV2>().enabled = false;
        }

        if (col.GetComponentInParent<UnityEngine.AI.NavMeshAgent>().enabled)
        {         //If navmeshagent enabled then only Disable
            col.GetComponentInParent<UnityEngine.AI.NavMeshAgent>().enabled = false;
        }

        Rigidbody rBody = col.GetComponentInParent<Rigidbody>();		//If Player hit then Vehicle initial point save to that Rigidbody reference

        // Force is applied one short wait after the controllers are turned off.
        yield return new WaitForSeconds(0.01f);		//After .01 delay we call kick effect

        if (rBody)
        {
            KickEffect(rBody, ray);
        }

        StopCoroutine("HitsComponent");
    }

    void KickEffect(Rigidbody rbody, Ray rayDir)
    {
        // Raising the direction by 0.25 throws the car slightly upward; with a flat forward ray
        // (0,0,1) the velocity change is (0,2.5,10).
        Vector3 ShootPoint = new Vector3(rayDir.direction.x, rayDir.direction.y + 0.25f, rayDir.direction.z);
        rbody.AddForce(ShootPoint * 10f, ForceMode.VelocityChange);		//Add force to rigidbody
        rbody.AddTorque(new Vector3(0f, 1f, -1f) * 20f, ForceMode.VelocityChange);		//Add rotation force
        // One kick per activation; IsKick is static, so it is shared by all instances.
        IsKick = false;
    }

    IEnumerator WaitToExploed(GameObject go)
    {         //Call from Ai cars if is destroyed and wait before explosion effect
        yield return new WaitForSeconds(2f);
        go.GetComponentInParent<Destroyer>().enabled = true;			//After delay we call Explosion effect
    }

    /// <summary>
    /// The kick window lasts 0.5 s, after which IsKickOff clears it even if nothing was hit.
    /// </summary>
    public void SetKickActive()
    {
        IsKick = true;
        StartCoroutine(IsKickOff());
        print("kick active");
    }

    private IEnumerator IsKickOff()
    {
        yield return new WaitForSeconds(0.5f);
        IsKick = false;
        StopCoroutine(IsKickOff());
    }
}
