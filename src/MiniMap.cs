using UnityEngine;

public class MiniMap : MonoBehaviour
{
    private Transform player;

    public void setPlayer(Transform target)
    {
        player = target;
    }

    void LateUpdate()
    {
        // Follows the player over the map, keeping its own height.
        if (player)
        {
            transform.position = new Vector3(player.position.x, transform.position.y, player.position.z);
        }
    }
}
