/*
 * Enabling the car starts its chase: it marks itself as in mission, turns its NavMeshAgent on and
 * takes the player from the GameController. Each frame it then sends the agent to the player's
 * current position while the agent is enabled.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Waits inactive until PoliceControlRoom dispatches it, then chases the player.
/// </summary>
public class PoliceCar : MonoBehaviour
{
    public bool inMission;

    private NavMeshAgent agent;
    private GameObject player;

    void OnEnable()
    {
        inMission = true;
        agent = GetComponent<NavMeshAgent>();
        agent.enabled = true;
        player = Singleton<GameController>.Instance.myController.player;
        print("Police in mission :" + gameObject.name);
    }

    void Update()
    {
        if (agent.enabled)
        {
            agent.SetDestination(player.transform.position);
        }
    }
}
